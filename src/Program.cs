/*
 * Starts the Windows Forms app with visual styles. It runs the Main form only where the taskbar
 * API is supported and otherwise shows a warning and exits.
 */
using System;
using System.Windows.Forms;
using Microsoft.WindowsAPICodePack.Taskbar;

namespace WeatherBar2
{
    static class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment UI thread.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            if (TaskbarManager.IsPlatformSupported)
                Application.Run(new Main());
            else
                MessageBox.Show("You need Microsoft Windows 7 to run this application.", "WeatherBar 2", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}
