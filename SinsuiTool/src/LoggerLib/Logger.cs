/*
 * Each Write drops entries below the configured level, formats one timestamped entry and appends
 * it under a per-instance lock. The folder is created on demand before each write.
 */
using System;
using System.IO;
using System.Text;

namespace LoggerLib
{
    /// <summary>
    /// ログ出力レベル
    /// </summary>
    public enum LogLevel
    {
        /// <summary>
        /// Declaration order sets severity. Write compares levels by this order, with Debug lowest.
        /// </summary>
        Debug, Info, Warn, Error
    }

    /// <summary>
    /// Writes one log file a day into the given folder; messages below the logger's level are
    /// dropped.
    /// </summary>
    public class Logger
    {
        /// <summary>
        /// 全ログレベル（低い順）
        /// </summary>
        public static readonly LogLevel[] LogLevels = (LogLevel[])Enum.GetValues(typeof(LogLevel));

        private readonly string folder;
        private readonly LogLevel level;
        private readonly object lockObject = new object();

        public Logger(string folder, LogLevel level)
        {
            this.folder = folder;
            this.level = level;
        }

        public void Write(LogLevel level, string msg)
        {
            this.Write(level, msg, null);
        }

        public void Write(LogLevel level, string msg, Exception ex)
        {
            // For example, with the level set to Warn, Debug and Info entries return here
            // unwritten.
            if (level < this.level)
            {
                return;
            }

            // The exception text goes on the line after the message. When there is no exception,
            // nothing follows the message.
            string text = string.Format("{0:yyyy/MM/dd HH:mm:ss.fff} [{1}] {2}{3}{4}",
                DateTime.Now, level, msg, ex == null ? string.Empty : Environment.NewLine, ex);
            // The lock is per instance, so two Logger objects writing to the same folder do not
            // wait for each other.
            lock (this.lockObject)
            {
                Directory.CreateDirectory(this.folder);
                // The date is read again here, so an entry made just at midnight can carry the
                // previous day's timestamp but go into the next day's file.
                string path = Path.Combine(this.folder, string.Format("SinsuiTool_{0:yyyyMMdd}.log", DateTime.Now));
                File.AppendAllText(path, text + Environment.NewLine, Encoding.UTF8);
            }
        }
    }
}
