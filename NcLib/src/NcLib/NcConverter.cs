/*
 * Wraps NetCDF work behind managed calls: NetCDF status codes and missing dimension or variable
 * names become NcException, strings are encoded as NUL-terminated UTF-8 for native calls, and
 * native buffers are allocated and freed through NativeMethods. Compress moves the output file
 * aside, runs an external nccopy command to write a deflated copy back to the original path, and
 * restores the original if that command fails. Global attribute reads reuse the variable-attribute
 * path with the NetCDF global id.
 */
using System;
using System.Collections.Generic;
using System.Text;
using msclr.interop;
using System.IO;
using System.Diagnostics;

namespace NcLib
{
    /// <summary>
    /// NetCDFファイルを処理するクラスです。
    /// </summary>
    public partial class NcConverter
    {
        /// <summary>
        /// Handle of the open NetCDF dataset; the constructor sets it to 0.
        /// </summary>
        private int ncid;
        private string ncpath;
        /// <summary>
        /// Name-to-id maps read by GetId; a name that is not present makes GetId throw rather than
        /// return a default.
        /// </summary>
        private Dictionary<string, int> dimension_ids;
        private Dictionary<string, int> variable_ids;

        public static readonly string NcGlobal = "GlobalAttribute";

        public string NcCopyPath;
        public string DeflationLevel;

        public enum NcType
        {
            /// <summary>
            /// Values match the NetCDF type codes NC_SHORT (3) and NC_INT (4).
            /// </summary>
            SHORT = 3,
            INT = 4,
        }

        /// <summary>
        /// NetCDF APIのエラーが発生したことを契機に、例外情報のインスタンスを生成します。
        /// </summary>
        unsafe private void check_err(int stat, sbyte* file, sbyte* func, int line, string msg)
        {
            // A status of 0 means success and returns quietly; any other value becomes an
            // NcException tagged NC_ERR that carries the caller's file, function and line.
            if (stat != 0)
            {
                NcException e = new NcException();
                e.Result = NcException.NcCode.NC_ERR;
                e.NcStatus = stat;
                // The library's text for the status comes first, then msg on a new tab-indented
                // line.
                e.NcMessage = string.Format("{0}\r\n\t\t{1}", new string(NativeMethods.nc_strerror(stat)), msg);
                e.File = new string(file);
                e.Func = new string(func);
                e.Line = line;
                throw e;
            }
        }

        /// <summary>
        /// Same as the overload above, but the message is only the library text for the status.
        /// </summary>
        unsafe private void check_err(int stat, sbyte* file, sbyte* func, int line)
        {
            if (stat != 0)
            {
                NcException e = new NcException();
                e.Result = NcException.NcCode.NC_ERR;
                e.NcStatus = stat;
                e.NcMessage = new string(NativeMethods.nc_strerror(stat));
                e.File = new string(file);
                e.Func = new string(func);
                e.Line = line;
                throw e;
            }
        }

        /// <summary>
        /// Null is skipped, so callers can release buffers that may never have been allocated.
        /// </summary>
        unsafe private void freeif(void* p)
        {
            if (p != null)
            {
                NativeMethods.free(p);
            }
        }

        private int GetId(string name, Dictionary<string, int> ids)
        {
            if (ids.ContainsKey(name))
            {
                return ids[name];
            }
            else
            {
                // A missing name throws NATIVE_ERR with NcStatus 0, since no NetCDF call was made.
                throw new NcException(NcException.NcCode.NATIVE_ERR
                    , string.Format("\"{0}\" does not exist.", name)
                    , "NcLib.cpp", "NcLib::NcConverter::GetId", 974);
            }
        }

        static private readonly Encoding enc = Encoding.UTF8;

        unsafe private sbyte* ToUtf8(string value)
        {
            // The appended NUL is encoded too, so the bytes end in the terminator C string
            // functions expect; non-ASCII characters take more than one byte each.
            byte[] bytes = enc.GetBytes(value + "\0");
            return ToUnmanagedCharArray(bytes);
        }

        private void Execute(string cmd)
        {
            // Runs the command through the shell named by ComSpec with /c, so cmd may use shell
            // syntax; cmd itself is kept for the error message.
            Execute(System.Environment.GetEnvironmentVariable("ComSpec"), "/c " + cmd, cmd);
        }

        private void Execute(string fileName, string arguments, string cmd)
        {
            // The process is closed in finally whether the run succeeds or throws.
            Process p = new Process();
            try
            {
                p.StartInfo.FileName = fileName;
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.RedirectStandardError = true;
                p.StartInfo.RedirectStandardOutput = true;
                p.StartInfo.RedirectStandardInput = false;
                p.StartInfo.CreateNoWindow = true;
                p.StartInfo.Arguments = arguments;
                p.Start();
                // stdout is drained in the background and stderr is read before the wait, so a
                // full pipe cannot block the child.
                p.BeginOutputReadLine();
                string result = p.StandardError.ReadToEnd();
                p.WaitForExit();
                int code = p.ExitCode;
                // A nonzero exit code or any text on stderr counts as failure.
                if (code != 0 || !string.IsNullOrEmpty(result))
                {
                    NcException e = new NcException();
                    e.Result = NcException.NcCode.MANAGE_ERR;
                    // The message joins exit code, stderr text and command, e.g. "execute
                    // error(1:some text).[nccopy ...]".
                    e.NcMessage = string.Format("execute error({0}:{1}).[{2}]", code, result, cmd);
                    e.File = "NcLib.cpp";
                    e.Func = "NcLib::NcConverter::Execute";
                    e.Line = 1073;
                    throw e;
                }
            }
            finally
            {
                p.Close();
            }
        }

        private int CalcCount(int[] countset)
        {
            // Multiplies all extents, e.g. {2, 3, 4} gives 24; an empty array gives 1.
            int i = 0;
            int count = 1;
            while (i < countset.Length)
            {
                count = count * countset[i];
                i++;
            }
            return count;
        }

        unsafe private void* Malloc(int typeSize, int count)
        {
            // Byte size is element size times count, e.g. 4 * 24 = 96; a null result from malloc
            // becomes NATIVE_ERR naming that size.
            int size = typeSize * count;
            void* p = NativeMethods.malloc((ulong)size);
            if (p == null)
            {
                throw new NcException(NcException.NcCode.NATIVE_ERR
                    , string.Format("can not malloc {0}.", size)
                    , "NcLib.cpp", "NcLib::NcConverter::Malloc", 1100);
            }
            return p;
        }

        public void Compress()
        {
            // For ncpath C:\data\a.nc the temporary path is C:\data\a_TMP.nc in the same folder.
            string dir = System.IO.Path.GetDirectoryName(ncpath);
            string backpath = System.IO.Path.GetFileNameWithoutExtension(ncpath) + "_TMP" + System.IO.Path.GetExtension(ncpath);
            string tmppath = System.IO.Path.Combine(dir, backpath);
            try
            {
                // 圧縮用一時ファイル存在チェック
                if (System.IO.File.Exists(tmppath))
                {
                    // A leftover temporary file would make the following Move fail, so it is
                    // removed first.
                    System.IO.File.Delete(tmppath);
                }

                // 出力ファイルを圧縮用一時ファイルへ移動する
                System.IO.File.Move(ncpath, tmppath);

                // 出力ファイルを圧縮用一時ファイルから生成する
                // e.g. ${NcCopyPath} -${DeflationLevel} ""${tmppath}"" ""${ncpath}""
                string args = string.Format("-{0} \"{1}\" \"{2}\"", DeflationLevel, tmppath, ncpath);
                // With the defaults this gives nccopy -d9 "C:\data\a_TMP.nc" "C:\data\a.nc", so
                // nccopy reads the moved file and writes the deflated copy back to ncpath.
                string cmd = string.Format("{0} {1}", NcCopyPath, args);
                try
                {
                    this.Execute(NcCopyPath, args, cmd);
                }
                catch
                {
                    // 失敗時は圧縮用一時ファイルを出力ファイルへ戻す
                    System.IO.File.Delete(ncpath);
                    // Any partial output is deleted first so the original can be moved back; the
                    // exception is then rethrown unchanged.
                    System.IO.File.Move(tmppath, ncpath);
                    throw;
                }
            }
            finally
            {
                // 圧縮用一時ファイルを削除する
                if (System.IO.File.Exists(tmppath))
                {
                    // On success this removes the uncompressed source; after a restored failure
                    // the file is gone and nothing is deleted.
                    System.IO.File.Delete(tmppath);
                }
            }
        }

        unsafe public int InqGlobalAttType(string name)
        {
            // -1 is the NetCDF id NC_GLOBAL, so the variable-attribute lookup reads a global
            // attribute instead.
            return InqVarAttType(-1, name);
        }

        unsafe public string GetGlobalAttString(string name)
        {
            return GetVarAttString(-1, name);
        }

        public NcConverter()
        {
            ncid = 0;
            NcCopyPath = "nccopy";
            // By default nccopy is found on the search path and run with -d9; both public fields
            // can be changed before Compress.
            DeflationLevel = "d9";
        }
    }
}
