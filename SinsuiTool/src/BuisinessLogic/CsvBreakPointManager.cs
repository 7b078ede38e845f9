/*
 * Handles one break-point folder. It recognises the folder when BREAK_POINT.CSV exists alongside
 * the CSV folder that DataManager.GetCsvFolderPath derives from it. It validates that every data
 * CSV listed in BREAK_POINT.CSV exists, and it format-checks METADATA.CSV, BREAK_POINT.CSV and
 * each listed mesh CSV. CheckFormat fills the Meta, Entity and MaxAllEntity state that the
 * conversions read later, so it must run before ConvertToShape or ConvertToDxf, which look up this
 * folder's description line in Meta. Max-inclusion data comes from a MAXALL folder beside this
 * one, and KML output is delegated to csv2map_lib.Mesh2KML, whose error lists are mapped into
 * ConvertResult entries.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using SinsuiTool.BuisinessLogic.Entities;
using SinsuiTool.Config;
using SinsuiTool.BuisinessLogic.Result;
using SinsuiTool.Common;
using SinsuiTool.BuisinessLogic.Convert;
using SinsuiTool.BuisinessLogic.Files;

namespace SinsuiTool.BuisinessLogic
{
    /// <summary>
    /// 破堤点のデータ種類です。
    /// </summary>
    class CsvBreakPointManager : CsvDataManager
    {
        /// <summary>
        /// 選択中の変換対象を取得する。
        /// </summary>
        public override DataType SelectedDataType
        {
            get { return DataType.CsvBreakPoint; }
        }

        /// <summary>
        /// 最大包含データの設定
        /// </summary>
        public override Entities.BaseEntity MaxAllEntity
        {
            // The getter and setter delegate to the base property unchanged; CheckFormat assigns
            // it through the protected setter.
            get
            {
                return base.MaxAllEntity;
            }

            protected set
            {
                base.MaxAllEntity = value;
            }
        }

        /// <summary>
        /// 変換タイプを取得する。
        /// </summary>
        public override DataConvertType ConvertType
        {
            get { return DataConvertType.Mesh; }
        }

        public CsvBreakPointManager(string path) : base(path)
        { }

        /// <summary>
        /// 指定されたフォルダが破堤点に該当するか判定する。
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static bool IsBreakPoint(string path)
        {
            // "BREAK_POINT.CSV"と"BPNNNXXXXXM"フォルダが存在することで判定する。
            string bpFilePath = Path.Combine(path, "BREAK_POINT.CSV");
            // Both conditions must hold. METADATA.CSV is not looked at here, so a folder can be
            // recognised yet still fail ValidateFolderStructure.
            if (!File.Exists(bpFilePath))
            {
                return false;
            }

            string csvFolder = DataManager.GetCsvFolderPath(path);
            if (!Directory.Exists(csvFolder))
            {
                return false;
            }

            return true;
        }

        public override bool IsTargetFolder()
        {
            return IsBreakPoint(FolderPath);
        }

        /// <summary>
        /// フォルダ構成のバリデートチェックをする。
        /// </summary>
        /// <returns></returns>
        public override FolderStructureResult ValidateFolderStructure()
        {
            // Checks run in a fixed order: METADATA.CSV, BREAK_POINT.CSV, the CSV folder, then
            // each listed data file. The first missing item ends the check with its path in
            // ErrorMessage; these early results set only ErrorMessage and leave Result at its
            // default.
            try
            {
                // METADATA.CSVのチェック
                string metaFilePath = GetMetadataFileAbsPath();
                if (!File.Exists(metaFilePath))
                {
                    return new FolderStructureResult
                    {
                        ErrorMessage = string.Format("ファイルが存在しません。[{0}]", metaFilePath)
                    };
                }

                // BREAK_POINT.CSVのチェック
                string bpFilePath = Path.Combine(FolderPath, "BREAK_POINT.CSV");
                if (!File.Exists(bpFilePath))
                {
                    return new FolderStructureResult
                    {
                        ErrorMessage = string.Format("ファイルが存在しません。[{0}]", bpFilePath)
                    };
                }

                // BpnnnxxxxxCSVフォルダチェック
                string csvFolder = DataManager.GetCsvFolderPath(FolderPath);
                if (!Directory.Exists(csvFolder))
                {
                    return new FolderStructureResult
                    {
                        ErrorMessage = string.Format("フォルダが存在しません。[{0}]", csvFolder)
                    };
                }

                // Bpnnnxxxxxm.CSVのチェック
                var datas = CsvBreakpointFile.LoadDataCsvList(bpFilePath);

                // Collects bare file names, not full paths, of the listed data CSVs; an empty list
                // in BREAK_POINT.CSV yields Correct with no files.
                List<string> paths = new List<string>();
                foreach (var data in datas)
                {
                    string absPath = Path.Combine(csvFolder, data);
                    if (!File.Exists(absPath))
                    {
                        return new FolderStructureResult
                        {
                            ErrorMessage = string.Format("ファイルが存在しません。[{0}]", absPath)
                        };
                    }

                    paths.Add(Path.GetFileName(absPath));
                }

                return new FolderStructureResult
                {
                    Result = FolderStructureResult.ResultCode.Correct,
                    Files = paths
                };
            }
            catch (SinsuiToolException e)
            {
                // A SinsuiToolException raised while loading, for example from LoadDataCsvList, is
                // turned into a failed result carrying its message instead of propagating.
                return new FolderStructureResult
                {
                    ErrorMessage = e.ErrorMessage
                };
            }
        }

        /// <summary>
        /// CSVファイル群が所定内のフォーマットかを確認する。
        /// </summary>
        /// <returns>結果のリスト</returns>
        public override List<FormatCheckResult> CheckFormat()
        {
            List<FormatCheckResult> results = new List<FormatCheckResult>();
            string metaFilePath = GetMetadataFileAbsPath();

            // METADATA.CSV IsCheckMeta がtrueのときに読み取りするようにする。
            List<FormatCheckResult> metaResult = new List<FormatCheckResult>();
            // When IsCheckMeta is false, as for managers built by a river-code parent,
            // METADATA.CSV is not read here and Meta keeps the value assigned from outside.
            if (IsCheckMeta)
            {
                CsvMetadataFile metaFile = new CsvMetadataFile(metaFilePath);
                metaResult = metaFile.CheckFormat();
                results.AddRange(metaResult);
                Meta = metaFile.Entity;
            }
                
            // The remaining checks run only when IsOk accepts metaResult, which is an empty list
            // whenever IsCheckMeta is false.
            if (!IsOk(metaResult))
            {
                results.Add(new FormatCheckResult(
                    ResultCode.NG,
                    string.Format("ファイルが存在しません。[{0}]", metaFilePath)));
            }
            else
            {
                // BpnnnxxxxxCSVフォルダ
                string csvFolder = DataManager.GetCsvFolderPath(FolderPath);
                if (!Directory.Exists(csvFolder))
                {
                    results.Add(new FormatCheckResult(
                        ResultCode.NG,
                        string.Format("フォルダが存在しません。[{0}]", csvFolder)));
                }
                else
                {
                    // Bpnnnxxxxxm.CSVのチェック
                    string path = Path.Combine(FolderPath, "BREAK_POINT.CSV");
                    // BREAK_POINT.CSV is format-checked first. Its listed mesh files are opened
                    // only when that check passes, because the entry list comes from
                    // dataFile.Entity.
                    CsvBreakpointFile dataFile = new CsvBreakpointFile(path);
                    var datas = dataFile.CheckFormat();

                    results.AddRange(datas);
                    if (IsOk(datas))
                    {
                        Entity = dataFile.Entity;
                        // Each flood data entry names a mesh CSV inside the CSV folder. Its check
                        // results are appended whether or not they pass, and the parsed mesh
                        // entities are stored on the entry for the conversions.
                        foreach (var d in dataFile.Entity.FloodDatas)
                        {
                            string path2 = Path.Combine(csvFolder, d.FileName);
                            var bpnnnxxFile = new CsvBpnnnxxxxxmFile(path2);
                            var meshResults = bpnnnxxFile.CheckFormat();
                            results.AddRange(meshResults);

                            d.Meshs = bpnnnxxFile.MeshEntities;
                        }
                    }

                }

                // Maxall.csvのチェック
                CsvMaxAllManager maxManager = new CsvMaxAllManager(Path.GetFullPath(Path.Combine(FolderPath, "..", "MAXALL")));
                // MAXALL is resolved beside this folder: FolderPath C:\data\R01\BP001 gives
                // C:\data\R01\MAXALL once GetFullPath collapses the "..". Its check results are
                // not added to the returned list; they only decide whether MaxAllEntity is taken
                // from it.
                List<FormatCheckResult> maxResult = maxManager.CheckFormat();
                if (IsOk(maxResult))
                {
                    MaxAllEntity = maxManager.MaxAllEntity;
                }
            }
            

            return results;
        }

        /// <summary>
        /// 最大包含データの等高線ファイルの絶対パスを取得する。
        /// </summary>
        /// <returns></returns>
        public override string GetContourFilePath()
        {
            // Uses the same MAXALL folder beside this one as CheckFormat, so the contour file
            // comes from the parent folder's MAXALL rather than from this folder.
            CsvMaxAllManager manager = new CsvMaxAllManager(Path.GetFullPath(Path.Combine(FolderPath, "..", "MAXALL")));
            return manager.GetContourFilePath();
        }

        /// <summary>
        /// シェープへの変換を行う。
        /// </summary>
        /// <returns>返還結果のリスト。</returns>
        public override List<ConvertResult> ConvertToShape()
        {
            List<ConvertResult> results = new List<ConvertResult>();
            
            // 説明部取得
            var folderDescription = Meta.BpFolders.SingleOrDefault(b => b.Name.ToUpper() == FolderName.ToUpper());
            // Meta must already be set, either by CheckFormat or by the parent manager. Names are
            // compared through ToUpper, and SingleOrDefault throws if two description lines match
            // this folder. With no match, only an error result is returned and nothing is
            // converted.
            if (folderDescription == null)
            {
                results.Add(new ConvertResult
                {
                    Message = string.Format("メタデータにフォルダ説明行がありません。[{0}]", FolderPath)
                });
            }
            else
            {
                // Both legend paths are read from SinsuiToolConfig by LegendType, so the flood
                // depth and flow speed entries must be configured.
                MeshConvertInfo command = new MeshConvertInfo
                {
                    SourceFolder = FolderPath,
                    Folder = FolderName,
                    Description = folderDescription.Description,
                    FloodDepthLegendPath = SinsuiToolConfig.Instance.LegendCsvPaths[LegendType.FloodDepth],
                    FlowSpeedLegendPath = SinsuiToolConfig.Instance.LegendCsvPaths[LegendType.FlowSpeed]
                };

                results.AddRange(MeshToGis(command));
            }

            return results;
        }

        /// <summary>
        /// DXFへの変換を行う。
        /// </summary>
        /// <returns>返還結果のリスト。</returns>
        public override List<ConvertResult> ConvertToDxf()
        {
            List<ConvertResult> results = new List<ConvertResult>();

            // 説明部取得
            var folderDescription = Meta.BpFolders.SingleOrDefault(b => b.Name.ToUpper() == FolderName.ToUpper());
            // Same description lookup and command as ConvertToShape; only the last step differs,
            // handing the command to MeshToDxf.
            if (folderDescription == null)
            {
                results.Add(new ConvertResult
                {
                    Message = string.Format("メタデータにフォルダ説明行がありません。[{0}]", FolderPath)
                });
            }
            else
            {
                MeshConvertInfo command = new MeshConvertInfo
                {
                    SourceFolder = FolderPath,
                    Folder = FolderName,
                    Description = folderDescription.Description,
                    FloodDepthLegendPath = SinsuiToolConfig.Instance.LegendCsvPaths[LegendType.FloodDepth],
                    FlowSpeedLegendPath = SinsuiToolConfig.Instance.LegendCsvPaths[LegendType.FlowSpeed]
                };

                results.AddRange(MeshToDxf(command));
            }

            return results;
        }

        /// <summary>
        /// KMLへの変換を行う。
        /// </summary>
        /// <returns>返還結果のリスト。</returns>
        public override List<ConvertResult> ConvertToKml()
        {
            List<ConvertResult> results = new List<ConvertResult>();

            csv2map_lib.Mesh2KML Conv = new csv2map_lib.Mesh2KML();
            int check;

            // The legends are passed in this order: flow speed before flood depth, with the
            // configured KML image size last.
            check = Conv.ConvertKMLBreakpoint(
                FolderPath,
                SinsuiToolConfig.Instance.LegendCsvPaths[LegendType.FlowSpeed],
                SinsuiToolConfig.Instance.LegendCsvPaths[LegendType.FloodDepth],
                SinsuiToolConfig.Instance.KmlImageSize
            );

            // A return of -1 means the call failed as a whole; only its write error is reported,
            // attributed to FolderPath.
            if (check == -1)
            {
                results.Add(CreateConvertResult(Conv.getWriteError, FolderPath));
                // 関数処理 エラー
            }
            else
            {
                // Otherwise each collected read error is reported against its source: mesh errors
                // against FolderPath, and colour errors against the matching legend CSV.
                results.AddRange(Conv.getMeshReadError.Select(c => CreateConvertResult(c, FolderPath)));
                results.AddRange(Conv.getSpeedColorReadError.Select(c => CreateConvertResult(c, SinsuiToolConfig.Instance.LegendCsvPaths[LegendType.FlowSpeed])));
                results.AddRange(Conv.getDepthColorReadError.Select(c => CreateConvertResult(c, SinsuiToolConfig.Instance.LegendCsvPaths[LegendType.FloodDepth])));
            }

            // The success message, built from ConvertedMesageFormat with "KML" and FolderPath, is
            // appended only when IsOk accepts the errors gathered above.
            if (this.IsOk(results))
            {
                results.Add(GetConvertResultOk(string.Format(ConvertedMesageFormat, "KML", FolderPath)));
            }

            return results;
        }

        /// <summary>
        /// Batch conversion is the base class's MeshBatch, in line with the Mesh ConvertType above.
        /// </summary>
        public override List<ConvertResult> ConvertBatch()
        {
            return MeshBatch();
        }
    }
}
