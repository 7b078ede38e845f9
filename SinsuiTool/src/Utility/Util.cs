/*
 * Static helpers: the caller's method name, BP folder name matching, narrow or wide character
 * checks with code page 932, a check that a file can be opened for writing, and a recursive file
 * search by extension. IsWritable logs through LogWriter, so LogWriter.Init must have run first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Text;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;


using LoggerLib;

namespace SinsuiTool.Utility
{
    internal class Util
    {
        private static readonly Encoding WideNarrowEnc = Encoding.GetEncoding(932);
        public static string GetCurrentMethodFullName()
        {
            var stackTrace = new StackTrace();
            // Frame 0 is this method, so frame 1 is the caller, whose type and method name are
            // returned.
            var stackFrame = stackTrace.GetFrame(1);
            var methodBase = stackFrame.GetMethod();

            return $"{methodBase.DeclaringType}.{methodBase.Name}";
        }
        public static bool IsBpFolderName(string value)
        {
            return Regex.IsMatch(value, @"^BP[0-9]{3}$");
        }

        public static bool IsNarrow(string value)
        {
            // Null or empty counts as narrow, and IsWide returns true for it too.
            if (string.IsNullOrEmpty(value)) return true;

            int resultLength = value.Length;
            // Under code page 932 each single-byte character is one byte, so the counts match only
            // when every character is one byte: abc gives 3 and 3, but aあ gives 2 characters and 3
            // bytes.
            int resultLengthEnc = WideNarrowEnc.GetByteCount(value);

            if (resultLength == resultLengthEnc) return true;

            return false;
        }
        public static bool IsWide(string value)
        {
            if (string.IsNullOrEmpty(value)) return true;

            int resultLength = value.Length;
            int resultLengthEnc = WideNarrowEnc.GetByteCount(value);

            // True only when every character takes two bytes; mixed text fails both this and
            // IsNarrow.
            if ((resultLength * 2) == resultLengthEnc) return true;

            return false;
        }

        /// <summary>
        /// ファイルが書き込み可能かどうか
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static bool IsWritable(string filePath)
        {
            //ファイルが存在しているか
            if (File.Exists(filePath))
            {
                //ファイルが書き込みできない状態か
                try
                {
                    // Opening for write with FileShare.None fails if another handle holds the
                    // file; an existing file is opened without truncation, and a missing file
                    // counts as writable.
                    using (FileStream fs = new FileStream(
                        filePath, FileMode.Open, FileAccess.Write, FileShare.None))
                    { }
                }
                catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                {
                    LogWriter.Log.Write(LogLevel.Error, $"file is locked. [{filePath}]", ex);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 拡張子一致を上げてファイルパスを取得する
        /// 大文字小文字は区別しない
        /// </summary>
        /// <param name="folderPath"></param>
        /// <param name="extensions">拡張子を、大文字小文字区別しない状態で、&apos;.tif&apos; の形式で。</param>
        /// <returns></returns>
        public static List<string> GetTargetFiles(string folderPath, List<string> extensions)
        {
            //拡張子を小文字にしたリスト
            var exts = extensions.Select(e => e.ToLower()).ToList();

            // Searches every subdirectory and compares extensions without regard to case, with the
            // dot included, so .TIF matches a.tif and a file with no extension matches only an
            // empty entry.
            return Directory.GetFiles(folderPath, "*", SearchOption.AllDirectories)
                .Where(file => exts.Contains( Path.GetExtension(file).ToLower() ))
                .ToList(); //リストにして返す
        }
    }
}
