/*
 * Holds the shared Logger, which writes to a fixed ProgramData folder. Log is null until Init
 * runs, and each Init replaces it.
 */
using System.Windows.Forms;

using LoggerLib;

namespace SinsuiTool.Utility
{
    public class LogWriter
    {
        /// <summary>
        /// ログ保存フォルダ
        /// </summary>
        private const string LogFolder = @"C:\ProgramData\SinsuiTool\log";

        public static Logger Log = null;

        /// <summary>
        /// 初期化
        /// </summary>
        public static void Init(LogLevel level)
        {
            Log = new Logger(LogFolder, level);
        }
    }
}
