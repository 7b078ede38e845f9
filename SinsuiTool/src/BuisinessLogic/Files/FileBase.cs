/*
 * CheckFormat is the entry point for checking a file. A missing path yields a single NG result;
 * otherwise the virtual CheckFormatFile produces the results, and an OK result is appended when
 * none of them failed. Every result is then stamped with the file path.
 */
using SinsuiTool.BuisinessLogic.Result;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SinsuiTool.BuisinessLogic.Files
{
    class FileBase
    {
        protected string currentFilePath = string.Empty;

        public FileBase(string filePath)
        {
            this.currentFilePath = filePath;
        }

        public virtual List<FormatCheckResult> CheckFormat()
        {
            var results = new List<FormatCheckResult>();
            if (!File.Exists(currentFilePath))
            {
                results.Add(new FormatCheckResult(ResultCode.NG, "ファイルが存在しません。"));
            }
            else
            {
                // Must return a list, since IsOk and ForEach run on it; the base version returns
                // null.
                results = CheckFormatFile(currentFilePath);
                // An empty list counts as OK, so a file with no findings still gets the OK entry.
                if (IsOk(results))
                {
                    results.Add(new FormatCheckResult(ResultCode.OK, "正常"));
                }
            }

            results.ForEach(r => { r.FilePath = currentFilePath; });
            return results;
        }

        public virtual List<FormatCheckResult> CheckFormatFile(string filePath)
        {
            return null;
        }

        /// <summary>
        /// フォーマットチェック結果がすべて成功あるか
        /// </summary>
        /// <param name="results"></param>
        /// <returns></returns>
        protected bool IsOk(List<FormatCheckResult> results)
        {
            if (results.Any(r => r.Result != ResultCode.OK))
            {
                return false;
            }
            return true;
        }
    }
}
