/*
 * Starts the updater, with an UpdateForm built from the command-line arguments as its main window.
 */
using System;
using System.Windows.Forms;

namespace Update
{
    static class Program
    {
        /// <summary>
        /// 程序的主入口点。
        /// </summary>
        [MTAThread]
        static void Main(string[] args)
        {
            Application.Run(new UpdateForm(args));
        }
    }
}
