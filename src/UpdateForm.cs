/*
 * Downloads each URL given on the command line into the updater's own directory, one file after
 * another on a background thread, and shows the progress in the form. The constructor collects the
 * URLs and starts the worker. The worker sends every label and progress change back to the UI
 * thread through BeginInvoke or Invoke. The shared isDownLoading flag keeps the form from closing
 * while a download runs. When all files finish or one fails, the Complete button is enabled;
 * clicking it launches a fixed executable beside the updater and closes the form.
 */
using System;
using System.Windows.Forms;
using System.Net;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using System.Threading;
using System.Collections.Generic;

namespace Update
{
    public partial class UpdateForm : Form
    {
        #region 字段
        string downloadArgUrl = string.Empty;//下载参数地址文件
        List<string> fileUrlList = new List<string>();
        long contentLength;//下载文件总长度
        long currentLength;//当前下载文件长度
        /// <summary>
        /// This is the scale for percentages and the top progress bar value, and 100 matches the
        /// ProgressBar default Maximum.
        /// </summary>
        long fullPercent = 100;//用于计算百分比
        bool isDownLoading;
        /// <summary>
        /// This is the full path of the program that the Complete button starts, in the same
        /// directory as this executable.
        /// </summary>
        string startPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().ManifestModule.FullyQualifiedName) + "\\RalvodorPDA.exe";
        string directory = string.Empty; //文件目录
        #endregion

        public UpdateForm(string[] args)
        {
            InitializeComponent();
            // Each argument is taken as one download URL; with no arguments, the process ends
            // itself before the form is ever shown.
            if (args.Length > 0)
            {
                for (int i = 0; i < args.Length; i++)
                {
                    fileUrlList.Add(args[i]);
                }
                goToUpdate();
            }
            else
            {
                Process.GetCurrentProcess().Kill();
            }
        }

        /// <summary>
        /// 开始执行更新
        /// </summary>
        void goToUpdate()
        {
            // The trailing separator lets file names be appended directly when target paths are
            // built.
            directory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().ManifestModule.FullyQualifiedName) + "\\";
            CreateHandle();//下载线程用 BeginInvoke 更新界面，须先有窗口句柄

            new Thread(updateEachFile){ IsBackground = true, Name = "Update" }.Start();
        }

        /// <summary>
        /// 更新每个文件
        /// </summary>
        void updateEachFile()
        {
            Stream stream = null;//失败时在 catch 中关闭
            FileStream fs = null;
            try
            {
                for (int i = 0; i < fileUrlList.Count; i++)
                {
                    // The counters are per file, so progress starts again from zero for each URL.
                    currentLength = 0;//已下载的文件大小
                    string url = fileUrlList[i];
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                    WebResponse response = request.GetResponse();
                    // A missing header gives null, which Convert.ToInt64 turns into 0.
                    contentLength = Convert.ToInt64(response.Headers["Content-Length"]);//文件大小
                    string size = string.Empty;
                    // Integer division truncates: 1,572,864 bytes shows as 1MB, and exactly
                    // 1,048,576 bytes is not above the limit, so it shows as 1024KB.
                    if (contentLength > 1024 * 1024)
                    {
                        size = (contentLength / 1024 / 1024) + "MB";
                    }
                    else if (contentLength > 1024)
                    {
                        size = (contentLength / 1024) + "KB";
                    }
                    else
                    {
                        size = contentLength + "B";
                    }
                    string fileName = url.Substring(url.LastIndexOf('/') + 1, url.Length - url.LastIndexOf('/') - 1);
                    this.BeginInvoke((ThreadStart)delegate
                    {
                        file_name.Text = fileName;
                        lbl_Percent.Text = "0%";
                        lbl_Size.Text = size;
                        isDownLoading = true;
                        lbl_Status.Visible = true;
                        lbl_Status.Text = "正在下载...请稍等";
                    });

                    stream = response.GetResponseStream();

                    // The delete is retried every three seconds for as long as it throws, for
                    // example while the target file is held open, and this wait has no limit.
                    while (true)
                    {
                        try
                        {
                            File.Delete(directory + fileName);
                            break;
                        }
                        catch (Exception)
                        {
                            Thread.Sleep(3000);
                        }
                    }

                    // The old file was removed above, so OpenOrCreate makes a fresh file here and
                    // writing from offset 0 leaves no old bytes behind.
                    fs = new FileStream(directory + fileName, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                    byte[] buffer = new byte[25600];
                    // The first chunk is read before the loop, so an empty body writes nothing and
                    // sends no progress updates.
                    int count = stream.Read(buffer, 0, buffer.Length);
                    currentLength += count;
                    fs.Seek(0, SeekOrigin.Begin);
                    while (count > 0)
                    {
                        fs.Write(buffer, 0, count);
                        count = stream.Read(buffer, 0, buffer.Length);
                        currentLength += count;
                        // Invoke blocks the worker until the UI shows this chunk's progress. For
                        // example, 51,200 of 102,400 bytes gives 100 * 51200 / 102400 = 50. The
                        // loop is entered only after a non-empty first read, so the divisor is
                        // never 0.
                        this.Invoke((ThreadStart)delegate
                        {
                            UpdateStatus(fullPercent * currentLength / Math.Max(contentLength, currentLength));//无 Content-Length 时 contentLength 为 0
                        });
                    }
                    // A body shorter than the announced length makes the whole update fail through
                    // the catch below.
                    if (currentLength < contentLength)
                    {
                        throw new IOException("连接已断开，文件未下载完整");
                    }
                    stream.Close();
                    fs.Close();
                }
                // Clearing the flag lets the form close once the user clicks Complete.
                isDownLoading = false;
                this.BeginInvoke((ThreadStart)delegate
                {
                    lbl_Status.Text = "完成更新";
                    btn_Complete.Enabled = true;
                });
            }
            catch (Exception ex)
            {
                // Either stream can still be null if the failure came before it was opened.
                fs?.Close();
                stream?.Close();
                // This must be cleared before Close below, or the Closing handler would cancel the
                // close.
                isDownLoading = false;
                this.BeginInvoke((ThreadStart)delegate
                {
                    lbl_Status.Text = "更新失败";
                    btn_Complete.Enabled = true;
                });
                MessageBox.Show(ex.Message, "提示信息");
                try
                {
                    // If closing the form throws, the process is killed instead.
                    this.Close();
                }
                catch (Exception)
                {
                    Process.GetCurrentProcess().Kill();
                }
            }
        }

        /// <summary>
        /// 更新状态变化
        /// </summary>
        void UpdateStatus(long percent)
        {
            // The value is clamped so the bar never gets more than 100, while the label shows the
            // raw percent.
            progressBar1.Value = Convert.ToInt32(Math.Min(percent, fullPercent));
            lbl_Percent.Text = percent + "%";
            string size = string.Empty;
            // These are the same truncating B, KB and MB thresholds that format the file size at
            // the start of each download.
            if (currentLength > 1024 * 1024)
            {
                size = (currentLength / 1024 / 1024) + "MB";
            }
            else if (currentLength > 1024)
            {
                size = (currentLength / 1024) + "KB";
            }
            else
            {
                size = currentLength + "B";
            }
            lbl_CurrentSize.Text = size;
        }

        /// <summary>
        /// 点击完成时
        /// </summary>
        void btn_Complete_Click(object sender, EventArgs e)
        {
            // The button is enabled only after the worker has finished or failed, so this launch
            // always follows a completed or abandoned update.
            if (!string.IsNullOrEmpty(startPath))
            {
                // 开启关联程序
                Process myProcess = new Process();
                myProcess.StartInfo.FileName = startPath;
                myProcess.Start();
            }
            this.Close();
        }

        private void UpdateForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Closing is refused while a download is in progress; the control box is also hidden
            // in the designer.
            e.Cancel = isDownLoading;
        }
    }

    /// <summary>
    /// A plain data holder with a force-update value and a version as strings, plus a list of
    /// UpdateUrl entries.
    /// </summary>
    class UpdateInfo
    {
        public string forceUpdate;
        public string version;
        public List<UpdateUrl> fileUrlList;
    }

    /// <summary>
    /// Wraps a single file URL for the list in UpdateInfo.
    /// </summary>
    class UpdateUrl
    {
        public string url;
    }
}
