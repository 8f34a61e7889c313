/*
 * Starts the Windows Forms application on an STA thread, turning on visual styles before showing
 * Form1 until it closes.
 */
using System;
using System.Windows.Forms;

namespace IISBak
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }
    }
}
