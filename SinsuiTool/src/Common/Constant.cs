/*
 * Holds fixed strings shared across the tool: the data folder, the application name and regular
 * expressions for BP folder names and for signed integer and decimal text.
 */
using System.Windows.Forms;

using SinsuiTool.Utility;

namespace SinsuiTool.Common
{
    public class Constant
    {
		/// <summary>
		/// データフォルダ
		/// </summary>
		public const string DataFolder = @"C:\ProgramData\SinsuiTool";
		
        /// <summary>
		/// アプリケーション名
		/// </summary>
		public const string ApplicationName = "浸水想定区域図電子化ツール";

        public const string BpFormat = @"^BP[0-9]{3}$";

        /// <summary>
        /// 整数の数値書式
        /// </summary>
        public const string IntNumberFormat = @"^-?[0-9]+$";

        /// <summary>
        /// 小数の数値書式
        /// </summary>
        public const string RealNumberFormat = @"^-?[0-9]+\.[0-9]+$";


    }
}
