/*
 * Runs the tool as a single instance: it tries a named mutex without waiting, and only if the
 * mutex is free does it load the config from the startup folder and show the main form.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using SinsuiTool.Config;
using SinsuiTool.View;

namespace SinsuiTool
{
    internal static class Program
    {
        private static Mutex _mutex;

        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        private static void Main()
        {
            try
            {
                //多重起動を防止
                if (IsDuplicate())
                {
                    MessageBox.Show("浸水想定区域図電子化ツール は既に起動しています。",
                     "浸水想定区域図電子化ツール");
                    return; // 起動しない
                }

                SinsuiToolConfig.Load(Application.StartupPath);
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new frmMain());
            }
            catch (Exception e)
            {
                // Failures in loading the config or running the form are shown as full text.
                MessageBox.Show(e.ToString());
            }
        }

        private static bool IsDuplicate()
        {
            _mutex = new Mutex(false, "SinsuiTool_Mutex"); //名前付きMutex
            // A zero timeout returns at once, and false means another process already holds the
            // named mutex.
            return (_mutex.WaitOne(0, false) == false);
        }
    }
}
