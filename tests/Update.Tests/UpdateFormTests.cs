/*
 * Tests drive UpdateForm against an in-process HTTP server on loopback, pumping the Windows Forms
 * message loop until a label text or control state shows the download has reached its end. Each
 * test gets a fresh FileServer from the field initializer. Dispose stops that server and deletes
 * the files downloaded or written beside the test assembly. FileServer writes one byte of every
 * response first, so a test can stall a download midway or cut it off. The last test runs the
 * assembly under mono with no arguments and expects it to exit within ten seconds.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Update.Tests
{
    public class UpdateFormTests : IDisposable
    {
        static readonly string directory = Path.GetDirectoryName(typeof(UpdateForm).Assembly.Location);
        /// <summary>
        /// The cast to byte wraps, so 256 becomes 0 and the 3000 bytes repeat the pattern 0 to 255.
        /// </summary>
        static readonly byte[] big = Enumerable.Range(0, 3000).Select(i => (byte)i).ToArray();
        static readonly byte[] small = Encoding.ASCII.GetBytes("hello\n");
        readonly FileServer server = new FileServer(new Dictionary<string, byte[]> { { "big.bin", big }, { "small.txt", small } });

        public void Dispose()
        {
            server.Dispose();
            foreach (string name in new[] { "big.bin", "small.txt", "started.txt" })
                File.Delete(Path.Combine(directory, name));
        }

        static UpdateForm Start(params string[] urls)
        {
            UpdateForm form = new UpdateForm(urls);
            form.Show();
            return form;
        }

        static string Text(Form form, string name)
        {
            return form.Controls[name].Text;
        }

        /// <summary>
        /// DoEvents lets the form's queued updates run on this thread between checks. The assertion
        /// fails the test once 20 seconds pass without the condition turning true.
        /// </summary>
        static void PumpUntil(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(20), "timed out");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        [Fact]
        public void DownloadsEachFileIntoItsFolderAndShowsTheLast()
        {
            UpdateForm form = Start(server.Url + "big.bin", server.Url + "small.txt");
            PumpUntil(() => Text(form, "lbl_Status") == "完成更新");

            Assert.Equal(big, File.ReadAllBytes(Path.Combine(directory, "big.bin")));
            Assert.Equal(small, File.ReadAllBytes(Path.Combine(directory, "small.txt")));
            Assert.Equal("small.txt", Text(form, "file_name"));
            // Both size labels read 6B because small holds the six ASCII bytes of "hello" plus a
            // newline.
            Assert.Equal("6B", Text(form, "lbl_Size"));
            Assert.Equal("6B", Text(form, "lbl_CurrentSize"));
            Assert.Equal("100%", Text(form, "lbl_Percent"));
            Assert.True(form.Controls["btn_Complete"].Enabled);
            form.Close();
        }

        [Fact]
        public void CompleteStartsTheProgramBesideItAndCloses()
        {
            UpdateForm form = Start(server.Url + "small.txt");
            PumpUntil(() => form.Controls["btn_Complete"].Enabled);

            ((Button)form.Controls["btn_Complete"]).PerformClick();
            // started.txt is written by the program the button starts, so its presence shows the
            // launch happened, while IsDisposed shows the form closed.
            PumpUntil(() => form.IsDisposed && File.Exists(Path.Combine(directory, "started.txt")));
        }

        [Theory]
        [InlineData("missing.bin")]
        [InlineData("cut/big.bin")]
        public void FailedDownloadShowsTheErrorThenCloses(string path)
        {
            UpdateForm form = Start(server.Url + path);
            bool enabledOnClosing = false;
            form.Closing += (sender, e) => enabledOnClosing = form.Controls["btn_Complete"].Enabled;
            PumpUntil(() => Text(form, "lbl_Status") == "更新失败");

            Form box = null;
            PumpUntil(() =>
            {
                try
                {
                    return (box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "提示信息")) != null;
                }
                catch (InvalidOperationException)
                {
                    return false; // the box adds itself to OpenForms from the download thread
                }
            });
            // The box belongs to the download thread, so it is closed through Invoke on that
            // thread.
            box.Invoke((MethodInvoker)box.Close);
            PumpUntil(() => form.IsDisposed);
            // read on closing: while the message box is open, Mono disables the form and so the button
            Assert.True(enabledOnClosing);
        }

        [Fact]
        public void CannotBeClosedWhileDownloading()
        {
            // With Hold reset, the server sends one byte and then blocks, keeping the download in
            // progress while the test tries to close the form.
            server.Hold.Reset();
            UpdateForm form = Start(server.Url + "big.bin");
            PumpUntil(() => Text(form, "lbl_Status") == "正在下载...请稍等");

            form.Close();
            // The form refuses to close mid-download, so it is still not disposed.
            Assert.False(form.IsDisposed);
            server.Hold.Set();
            PumpUntil(() => Text(form, "lbl_Status") == "完成更新");
            form.Close();
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void WithoutArgumentsEndsAtOnce()
        {
            using (Process process = Process.Start(new ProcessStartInfo("mono", "\"" + typeof(UpdateForm).Assembly.Location + "\"") { UseShellExecute = false }))
            {
                // Waits up to 10000 ms. A process still running after that is killed so it does
                // not outlive the test.
                bool ended = process.WaitForExit(10000);
                if (!ended)
                    process.Kill();
                Assert.True(ended);
            }
        }
    }

    /// <summary>
    /// Serves the given files on 127.0.0.1 and answers 404 for any other path; while Hold is reset it stops after the first byte.
    /// Under cut/ it drops the connection after the first byte.
    /// </summary>
    sealed class FileServer : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly Dictionary<string, byte[]> files;
        public readonly ManualResetEvent Hold = new ManualResetEvent(true);
        public readonly string Url;

        public FileServer(Dictionary<string, byte[]> files)
        {
            this.files = files;
            // Port 0 lets the system pick a free port. The probe is stopped so HttpListener can
            // bind that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            listener.Prefixes.Add(Url);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    // GetContext throws once Dispose closes the listener, which ends this
                    // background thread.
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                byte[] bytes;
                string path = context.Request.Url.AbsolutePath.TrimStart('/');
                bool cut = path.StartsWith("cut/");
                // For "cut/big.bin", Substring(4) gives "big.bin", so the cut path serves the same
                // file.
                if (files.TryGetValue(cut ? path.Substring(4) : path, out bytes))
                {
                    // The declared length is the full size, so aborting after one byte leaves the
                    // client 2999 bytes short of 3000.
                    context.Response.ContentLength64 = bytes.Length;
                    context.Response.OutputStream.Write(bytes, 0, 1);
                    context.Response.OutputStream.Flush();
                    // Hold starts set, so this blocks only while a test has reset it. Dispose sets
                    // it again to free this thread.
                    Hold.WaitOne();
                    if (cut)
                    {
                        context.Response.Abort();
                        continue;
                    }
                    context.Response.OutputStream.Write(bytes, 1, bytes.Length - 1);
                }
                else
                {
                    // Any path that is not a key, such as missing.bin, gets a 404 with an empty
                    // body.
                    context.Response.StatusCode = 404;
                }
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            Hold.Set();
            listener.Close();
        }
    }
}
