/*
 * Exception that records where a failure arose: a result code telling NetCDF API errors apart from
 * this library's own native or managed errors, the NetCDF status, a message, and the source file,
 * function and location. Callers either fill the properties after the empty constructor or pass
 * everything to the five-argument one, and ToString lists every field.
 */
using System;

namespace NcLib
{
    /// <summary>
    /// 処理中にキャッチした例外情報を保持するクラスです。
    /// </summary>
    public class NcException : Exception
    {
        /// <summary>
        /// Negative codes that tell whether the failure came from the NetCDF API or from this
        /// library's own checks.
        /// </summary>
        public enum NcCode
        {
            /// <summary>
            /// NetCDF APIのエラー
            /// </summary>
            NC_ERR = -1,
            /// <summary>
            /// NcLib (native) 処理中のエラー
            /// </summary>
            NATIVE_ERR = -2,
            /// <summary>
            /// NcLib (managed) 処理中のエラー
            /// </summary>
            MANAGE_ERR = -3,
        }

        /// <summary>
        /// 処理結果のステータスを保持します。
        /// </summary>
        private Enum result;

        /// <summary>
        /// Typed as Enum so any enum value can be stored; the code here stores NcCode values.
        /// </summary>
        public Enum Result
        {
            get
            {
                return this.result;
            }
            set
            {
                this.result = value;
            }
        }

        /// <summary>
        /// NetCDFのステータス情報を保持します。
        /// </summary>
        private int ncStatus;

        /// <summary>
        /// Holds the nonzero NetCDF status when Result is NC_ERR; the five-argument constructor
        /// sets 0.
        /// </summary>
        public int NcStatus
        {
            get
            {
                return this.ncStatus;
            }
            set
            {
                this.ncStatus = value;
            }
        }

        /// <summary>
        /// エラーメッセージを保持します。
        /// </summary>
        private string ncMessage;

        /// <summary>
        /// Carries the error text; neither constructor passes it to the base Exception, so Message
        /// keeps its default text.
        /// </summary>
        public string NcMessage
        {
            get
            {
                return this.ncMessage;
            }
            set
            {
                this.ncMessage = value;
            }
        }

        /// <summary>
        /// エラーが発生したソースのファイル名を保持します。
        /// </summary>
        private string file;

        public string File
        {
            get
            {
                return this.file;
            }
            set
            {
                this.file = value;
            }
        }

        /// <summary>
        /// エラーが発生した関数名を保持します。
        /// </summary>
        private string func;

        public string Func
        {
            get
            {
                return this.func;
            }
            set
            {
                this.func = value;
            }
        }

        /// <summary>
        /// エラーが発生した行番号を保持します。
        /// </summary>
        private int line;

        public int Line
        {
            get
            {
                return this.line;
            }
            set
            {
                this.line = value;
            }
        }

        public NcException(Enum result, string msg, string file, string func, int line)
        {
            Result = result;
            // No NetCDF call is involved on this path, so the status is fixed at 0.
            NcStatus = 0;
            NcMessage = msg;
            File = file;
            Func = func;
            Line = line;
        }

        /// <summary>
        /// Leaves every field at its default; callers fill the properties before throwing, as
        /// check_err and Execute do.
        /// </summary>
        public NcException()
        {

        }

        public override string ToString()
        {
            // Adds one labelled line per field after the base text, e.g. "Result NATIVE_ERR" then
            // "Status 0", then the message, file, function and location.
            return string.Format("{0}\r\nResult {1}\r\nStatus {2}\r\nMessage {3}\r\nFile {4}\r\nFunc {5}\r\nLine {6}"
                , base.ToString(), Result, NcStatus, NcMessage, File, Func, Line);
        }
    }
}
