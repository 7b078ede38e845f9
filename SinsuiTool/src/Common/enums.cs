/*
 * Defines a plain holder for a contour output request and a set of fixed user-facing messages for
 * errors and folder checks. The holder bundles an output path, the meshes to contour and the
 * legend bands. FolderNotExist and FileNotExist carry a {0} placeholder that string.Format fills
 * with the path.
 */
using System.Collections.Generic;

using SinsuiTool.Extensions;
using SinsuiTool.Utility;
using SinsuiTool.BuisinessLogic.Entities;
using SinsuiTool.BuisinessLogic.Entities.Contour;
using SinsuiTool.Config;

namespace SinsuiTool.Common
{
    /// <summary>
    /// Has no checks or defaults, so every property stays null until a caller sets it.
    /// </summary>
    public class MakeContourInfo
    {
        /// <summary>
        /// 出力先ファイル名（フルパス推奨）
        /// </summary>
        public string OutputFilePath { get; set; }

        /// <summary>
        /// Contour対象のメッシュ情報
        /// </summary>
        public List<ContourMeshEntity> Meshs { get; set; }

        /// <summary>
        /// 凡例データ
        /// </summary>
        public List<Legend> Legends { get; set; }
    }

    internal class Messages
    {
        /// <summary>
        /// エラー発生
        /// </summary>
        public const string ErrorOccurred = "エラーが発生しました。";

        /// <summary>
        /// フォルダチェック結果OK
        /// </summary>
        public const string FolderOk = "対応しているファイル／フォルダ構成です。";


        /// <summary>
        /// フォルダチェック結果NG
        /// </summary>
        public const string FolderNg = "対応していないファイル／フォルダ構成です。";

        /// <summary>
        /// フォルダが見つからない
        /// </summary>
        public const string FolderNotExist = "フォルダが存在しません。[{0}]";

        /// <summary>
        /// ファイルが見つからない
        /// </summary>
        public const string FileNotExist = "ファイルが存在しません。[{0}]";
    }
}
