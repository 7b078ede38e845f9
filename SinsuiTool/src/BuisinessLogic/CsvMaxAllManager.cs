/*
 * Handles a MAXALL result folder that holds a maximum-envelope flood depth CSV and its time CSV.
 * IsMaxAll and ValidateFolderStructure confirm that the folder, its CSV subfolder and both files
 * exist. CheckFormat then validates the metadata and both CSVs and caches their mesh lists.
 * GetMakeContourInfo turns those cached meshes into two contour jobs, so CheckFormat must run
 * first and both files must pass. The Shape, DXF and KML converters hand paths to shared helpers
 * and convert the depth contour file at the path GetMakeContourInfo targets, collecting each
 * outcome as ConvertResult entries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SinsuiTool.BuisinessLogic.Convert;
using SinsuiTool.BuisinessLogic.Entities;
using SinsuiTool.BuisinessLogic.Entities.Contour;
using SinsuiTool.BuisinessLogic.Files;
using SinsuiTool.BuisinessLogic.Result;
using SinsuiTool.Common;
using SinsuiTool.Config;
using csv2map_lib;

namespace SinsuiTool.BuisinessLogic
{
    internal class CsvMaxAllManager : CsvDataManager
    {
        public const string RootFolderName = "MAXALL";
        /// <summary>
        /// GetContourFilePath, GetMakeContourInfo and the converters all combine these names with a
        /// root folder, so changing one moves both where contours are written and where converters
        /// look for them.
        /// </summary>
        public static string MaxAllContourFolderName = "MAXALL_CONTOUR";
        public static string MaxAllContourFileName = "MAXALL_CONTOUR.csv";
        public static string MaxAllTimeContourFileName = "MAXALL_TIME_CONTOUR.csv";
        public static string ShapeFolderName = "MAXALL_SHAPE";
        public static string ShapeContourFileName = "MAXALL_CONTOUR";
        public static string ShapeMeshFileName = "MAXALL";
        public static string DxfFolderName = "MAXALL_DXF";
        public static string DxfFileName = "MAXALL_CONTOUR.DXF";
        public static string KmlFolderName = "MAXALL_KML";
        public static string KmlFileName = "MAXALL_CONTOUR";

        public override DataType SelectedDataType
        {
            get
            {
                return DataType.CsvMaxAll;
            }
        }

        /// <summary>
        /// Returns the Entity built by CheckFormat rather than the base property value, while the
        /// setter still forwards to the base.
        /// </summary>
        public override BaseEntity MaxAllEntity
        {
            get
            {
                return Entity;
            }

            protected set
            {
                base.MaxAllEntity = value;
            }
        }

        public override DataConvertType ConvertType
        {
            get
            {
                return DataConvertType.Contour;
            }
        }

        /// <summary>
        /// CheckFormat fills these only when the matching CSV passes its check, and they stay null
        /// otherwise; GetMakeContourInfo reads both of them.
        /// </summary>
        private List<BpMeshEntity> FloodDepthMeshs { get; set; }
        private List<BpTimeMeshEntity> TimeMeshs { get; set; }

        public CsvMaxAllManager(string path) : base(path)
        {
        }

        /// <summary>
        /// All four conditions must hold: the folder's own name is MAXALL, the CSV subfolder
        /// exists, and both the depth and time CSVs are inside it. The first failing check returns
        /// false.
        /// </summary>
        public static bool IsMaxAll(string path)
        {
            // フォルダ名で判定
            var directoryName = Path.GetFileName(path);
            // Both sides are upper-cased, so "x\maxall" matches. A path ending in a separator
            // gives an empty name from Path.GetFileName and fails.
            if (!RootFolderName.ToUpper().Equals(directoryName.ToUpper()))
            {
                return false;
            }

            var csvDir = GetCsvFolderPath(path);
            if (!Directory.Exists(csvDir))
            {
                return false;
            }

            var csvFilePath = Path.Combine(csvDir, CsvMaxAllFile.FileName);
            if (!File.Exists(csvFilePath))
            {
                return false;
            }

            var csvTimeFilePath = Path.Combine(csvDir, CsvMaxAllTimeFile.FileName);
            if (!File.Exists(csvTimeFilePath))
            {
                return false;
            }

            return true;
        }

        public override bool IsTargetFolder()
        {
            return IsMaxAll(this.FolderPath);
        }

        /// <summary>
        /// Checks run in order and stop at the first missing item, returning only its message.
        /// Result is set to Correct, and Files lists the two CSV names, only on the final return.
        /// </summary>
        public override FolderStructureResult ValidateFolderStructure()
        {
            var outputFileList = new List<string>();

            // 1. メタデータファイルの存在チェック
            var metaFilePath = GetMetadataFileAbsPath();
            if (!File.Exists(metaFilePath))
            {
                return new FolderStructureResult()
                {
                    ErrorMessage = $"ファイルが存在しません。[{metaFilePath}]"
                };
            }

            // 2. 解析結果フォルダの存在チェック
            var csvDir = GetCsvFolderPath(FolderPath);
            if (!Directory.Exists(csvDir))
            {
                return new FolderStructureResult()
                {
                    ErrorMessage = $"フォルダが存在しません。[{csvDir}]"
                };
            }

            // 3. 最大包絡ファイルの存在チェック
            var floodFilePath = Path.Combine(csvDir, CsvMaxAllFile.FileName);
            if (!File.Exists(floodFilePath))
            {
                return new FolderStructureResult()
                {
                    ErrorMessage = $"ファイルが存在しません。[{floodFilePath}]"
                };
            }

            outputFileList.Add(Path.GetFileName(floodFilePath));

            // 4. 最大包絡(時間)ファイルの存在チェック
            var floodTimeFilePath = Path.Combine(csvDir, CsvMaxAllTimeFile.FileName);
            if (!File.Exists(floodTimeFilePath))
            {
                return new FolderStructureResult()
                {
                    ErrorMessage = $"ファイルが存在しません。[{floodTimeFilePath}]"
                };
            }

            outputFileList.Add(Path.GetFileName(floodTimeFilePath));

            return new FolderStructureResult()
            {
                Result = FolderStructureResult.ResultCode.Correct,
                Files = outputFileList
            };
        }

        /// <summary>
        /// Every check result is collected instead of stopping early. As side effects, the method
        /// sets Meta, Entity and the two cached mesh lists for later steps.
        /// </summary>
        public override List<FormatCheckResult> CheckFormat()
        {
            var outList = new List<FormatCheckResult>();

            // メタデータファイルチェック
            var metaFile = GetMetadataFileAbsPath();

            var metaResult = new List<FormatCheckResult>();
            // With IsCheckMeta false, metaResult stays empty and Meta is not assigned, so whether
            // the CSV checks run depends on how IsOk judges an empty list.
            if (IsCheckMeta)
            {
                var metaDataFile = new CsvMetadataFile(metaFile);
                metaResult = metaDataFile.CheckFormat();

                outList.AddRange(metaResult);

                Meta = metaDataFile.Entity;
            }

            // A failed metadata check skips both CSVs entirely, so Entity and the cached meshes
            // keep whatever values they had before.
            if (!IsOk(metaResult))
            {
                outList.Add(new FormatCheckResult(ResultCode.NG, $"ファイルが存在しません。[{metaFile}]"));
            }
            else
            {
                var csvDir = GetCsvFolderPath(FolderPath);
                if (!Directory.Exists(csvDir))
                {
                    outList.Add(new FormatCheckResult(ResultCode.NG, $"フォルダが存在しません。[{csvDir}]"));
                }
                else
                {
                    // 最大包絡メッシュファイル
                    var floodFilePath = Path.Combine(csvDir, CsvMaxAllFile.FileName);
                    var maxAllFile = new CsvMaxAllFile(floodFilePath);
                    var floodResult = maxAllFile.CheckFormat();

                    outList.AddRange(floodResult);

                    if (IsOk(floodResult))
                    {
                        // Wraps the depth meshes as a single break point named after the CSV file,
                        // with no symbol mark; MaxAllEntity returns this object.
                        Entity = new BreakPointEntity(SymbolMark.None, new List<BpEntity>()
                        {
                            new BpEntity(CsvMaxAllFile.FileName, maxAllFile.MeshEntities)
                        });

                        FloodDepthMeshs = maxAllFile.MeshEntities;
                    }

                    // 最大包絡(時間)メッシュファイル
                    var floodTimeFilePath = Path.Combine(csvDir, CsvMaxAllTimeFile.FileName);
                    // The time file is checked even when the depth file failed, so both sets of
                    // errors reach the caller.
                    var maxAllTimeFile = new CsvMaxAllTimeFile(floodTimeFilePath);
                    var floodTimeResult = maxAllTimeFile.CheckFormat();

                    outList.AddRange(floodTimeResult);
                    if (IsOk(floodTimeResult))
                    {
                        TimeMeshs = maxAllTimeFile.MeshEntities;
                    }
                }
            }

            return outList;
        }

        public override string GetContourFilePath()
        {
            return Path.Combine(FolderPath, MaxAllContourFolderName, MaxAllContourFileName);
        }

        /// <summary>
        /// Builds two contour jobs under folderPath's MAXALL_CONTOUR folder. One colours FloodDepth
        /// with the flood-depth legend and the other colours DrainContinueTime05 with the
        /// flood-time legend, and each mesh keeps its four corner coordinates. Select on a null
        /// cache throws ArgumentNullException, so both CSVs must have loaded in CheckFormat.
        /// </summary>
        public override List<MakeContourInfo> GetMakeContourInfo(string folderPath)
        {
            return new List<MakeContourInfo>()
            {
                new MakeContourInfo()
                {
                    OutputFilePath = Path.Combine(folderPath, MaxAllContourFolderName, MaxAllContourFileName),
                    Meshs = FloodDepthMeshs.Select(m =>
                    {
                        return new ContourMeshEntity(m.FloodDepth, m.P1Coordinate, m.P2Coordinate, m.P3Coordinate,
                            m.P4Coordinate);
                    }).ToList(),
                    Legends = SinsuiToolConfig.Instance.Legends[LegendType.FloodDepth]
                },
                new MakeContourInfo()
                {
                    OutputFilePath = Path.Combine(folderPath, MaxAllContourFolderName, MaxAllTimeContourFileName),
                    Meshs = TimeMeshs.Select(m =>
                    {
                        return new ContourMeshEntity(
                            m.DrainContinueTime05,
                            m.P1Coordinate,
                            m.P2Coordinate,
                            m.P3Coordinate,
                            m.P4Coordinate);
                    }).ToList(),
                    Legends = SinsuiToolConfig.Instance.Legends[LegendType.FloodTime]
                }
            };
        }

        /// <summary>
        /// The mesh CSV is converted with both the flow-speed and flood-depth legends. Only the
        /// depth contour file is converted here, not the time contour.
        /// </summary>
        public override List<ConvertResult> ConvertToShape()
        {
            var result = new List<ConvertResult>();

            // --- メッシュファイル変換
            var sourcefileMesh = Path.Combine(GetCsvFolderPath(FolderPath), CsvMaxAllFile.FileName);

            var flowLegendPath = SinsuiToolConfig.Instance.LegendCsvPaths[LegendType.FlowSpeed];
            var floodLegendPath = SinsuiToolConfig.Instance.LegendCsvPaths[LegendType.FloodDepth];

            result.AddRange(MeshToGis(sourcefileMesh, FolderPath, flowLegendPath, floodLegendPath));

            // --- 等高線ファイル変換
            var converInfo = new ContourConvertInfo()
            {
                SourceFile = Path.Combine(FolderPath, MaxAllContourFolderName, MaxAllContourFileName),
                DestFile = Path.Combine(FolderPath, ShapeFolderName, ShapeContourFileName),
                ContourLegendFilePath = SinsuiToolConfig.Instance.LegendCsvPaths[LegendType.FloodDepth]
            };

            result.AddRange(ContourToGis(converInfo));

            return result;
        }

        /// <summary>
        /// Mesh conversion receives the source folder, RootFolderName and a description label
        /// rather than a file path. The contour DXF is written into MAXALL_DXF.
        /// </summary>
        public override List<ConvertResult> ConvertToDxf()
        {
            var result = new List<ConvertResult>();

            var meshinfo = new MeshConvertInfo()
            {
                SourceFolder = FolderPath,
                Folder = RootFolderName,
                Description = "最大包絡",
                FlowSpeedLegendPath = SinsuiToolConfig.Instance.LegendCsvPaths[LegendType.FlowSpeed],
                FloodDepthLegendPath = SinsuiToolConfig.Instance.LegendCsvPaths[LegendType.FloodDepth],
            };

            result.AddRange(MeshToDxf(meshinfo));

            var conInfo = new ContourConvertInfo()
            {
                SourceFile = Path.Combine(FolderPath, MaxAllContourFolderName, MaxAllContourFileName),
                DestFile = Path.Combine(FolderPath, DxfFolderName, DxfFileName),
                ContourLegendFilePath = SinsuiToolConfig.Instance.LegendCsvPaths[LegendType.FloodDepth],
            };

            result.AddRange(ContourToDxf(conInfo));

            return result;
        }

        /// <summary>
        /// Mesh KML comes from the Mesh2KML call and contour KML from the shared helper. The
        /// contour step runs even when the mesh step failed.
        /// </summary>
        public override List<ConvertResult> ConvertToKml()
        {
            var resultList = new List<ConvertResult>();

            Mesh2KML mesh2KML = new Mesh2KML();

            // A return of -1 means the write failed, and only the write error is reported.
            // Otherwise, the read errors from the mesh data and from both legend CSVs are
            // reported, each tagged with its source path.
            if (mesh2KML.ConvertKMLMaxAll(FolderPath, SinsuiToolConfig.Instance.LegendCsvPaths[LegendType.FlowSpeed],
                    SinsuiToolConfig.Instance.LegendCsvPaths[LegendType.FloodDepth],
                    SinsuiToolConfig.Instance.KmlImageSize) == -1)
            {
                resultList.Add(CreateConvertResult(mesh2KML.getWriteError, FolderPath));
            }
            else
            {
                resultList
                    .AddRange(mesh2KML.getMeshReadError.Select(c => { return CreateConvertResult(c, FolderPath); }));
                resultList.AddRange(mesh2KML.getSpeedColorReadError.Select(c =>
                {
                    return CreateConvertResult(c, SinsuiToolConfig.Instance.LegendCsvPaths[LegendType.FlowSpeed]);
                }));
                resultList.AddRange(mesh2KML.getDepthColorReadError.Select(c =>
                {
                    return CreateConvertResult(c, SinsuiToolConfig.Instance.LegendCsvPaths[LegendType.FloodDepth]);
                }));
            }

            // The success message is added only when IsOk accepts the mesh results gathered so
            // far, before any contour results are appended.
            if (IsOk(resultList))
            {
                resultList.Add(GetConvertResultOk(
                    string.Format(ConvertedMesageFormat, "KML", FolderPath)));
            }

            var conInfo = new ContourConvertInfo()
            {
                SourceFile = Path.Combine(FolderPath, MaxAllContourFolderName, MaxAllContourFileName),
                DestFile = Path.Combine(FolderPath, KmlFolderName, KmlFileName),
                ContourLegendFilePath = SinsuiToolConfig.Instance.LegendCsvPaths[LegendType.FloodDepth],
            };

            resultList.AddRange(ContourToKml(conInfo));

            return resultList;
        }

        /// <summary>
        /// Delegates to the shared contour batch routine without adding anything specific to
        /// MAXALL.
        /// </summary>
        public override List<ConvertResult> ConvertBatch()
        {
            return ContourBatch();
        }
    }
}
