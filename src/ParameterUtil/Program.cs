using System;
using System.IO;
using System.Windows.Forms;

namespace ParameterUtil
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Both calls must come before any window is created. The second throws otherwise.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // The project folder is the first argument, else the current folder.
            WorkData.Config.ProjectPath = Path.GetFullPath(args.Length > 0 ? args[0] : Environment.CurrentDirectory);
            Application.Run(new MainForm());
        }
    }
}
