/*
 * Base class for per-data-type managers that check, convert and contour flood-simulation data
 * found in a folder. Most public members are virtual and return neutral defaults (None, false,
 * null or empty lists), so a subclass overrides only the steps its data type supports. The
 * protected helpers share one pattern: a precheck adds error results, the external converter runs
 * only if every result so far is OK, a return of -1 yields the converter's single write error and
 * stops, and otherwise each read error is tagged with the file or folder it came from. A success
 * message is added only when no result is non-OK, so callers can test the whole list with IsOk.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ExtendTreeView;
using SinsuiTool.BuisinessLogic.Convert;
using SinsuiTool.BuisinessLogic.Entities;
using SinsuiTool.Common;
using SinsuiTool.Utility;
using csv2map_lib;
using SinsuiTool.Config;
using SinsuiTool.BuisinessLogic.Result;
using SinsuiTool.BuisinessLogic.Entities.Contour;
using SinsuiTool.BuisinessLogic.Files;
#endregion

namespace SinsuiTool.BuisinessLogic
{
    public class DataManager
    {
        #region 定数
        /// <summary>
        /// Placeholders are the target format label and the source path, as filled in by the
        /// MeshTo… and ContourTo… helpers.
        /// </summary>
        protected const string ConvertedMesageFormat = "{0}データへ変換しました。[{1}]";

        protected const string ReportSummaryOkFormat = "========== {0}{1} ==========";

        /// <summary>
        /// The third placeholder takes the count of NG items, after the same two parts as the OK
        /// format.
        /// </summary>
        protected const string ReportSummaryNgFormat = "========== {0}{1} (NG: {2} 件) ==========";

        /// <summary>
        /// Appended to a folder's own name by GetCsvFolderName to form the CSV subfolder name.
        /// </summary>
        protected const string CsvFolderSuffix = "_CSV";
        #endregion 定数

        #region プロパティ
        public string FolderPath { get; set; }

        /// <summary>
        /// Last segment of FolderPath; if FolderPath ends with a separator, Path.GetFileName
        /// returns an empty string.
        /// </summary>
        protected string FolderName
        {
            get
            {
                return Path.GetFileName(this.FolderPath);
            }
        }

        public SelectedInfo SelInfo { get; set; }

        public virtual DataType SelectedDataType
        {
            get { return DataType.None; }
        }

        public virtual DataConvertType ConvertType
        {
            get { return DataConvertType.None; }
        }

        public MetadataEntity Meta { get; set; }

        /// <summary>
        /// Write-public and read-protected: outside code reads it only through GetEntity, which
        /// checks the type.
        /// </summary>
        public BaseEntity Entity { protected get; set; }

        public virtual BaseEntity MaxAllEntity { get; protected set; }

        public virtual FileType TargetFileType { get; }

        /// <summary>
        /// Public delegate field with a console default that prints "value:msg"; callers replace it
        /// to route progress elsewhere, and it is never null unless set so.
        /// </summary>
        public Action<int, string> SetProgress = (value, msg) => Console.WriteLine(string.Format("{0}:{1}", value, msg));
        #endregion プロパティ

        #region コンストラクタ
        public DataManager(string path)
        {
            this.FolderPath = path;
        }
        #endregion コンストラクタ

        #region パブリック メソッド
        /// <summary>
        /// Default result for data types without structure rules; subclasses override to report
        /// problems.
        /// </summary>
        public virtual FolderStructureResult ValidateFolderStructure()
        {
            return new FolderStructureResult();
        }

        /// <summary>
        /// The metadata file sits beside the data folder, not inside it: for FolderPath
        /// "data/case1", Combine gives "data/case1/../METADATA.CSV" and GetFullPath resolves it to
        /// the absolute form of "data/METADATA.CSV".
        /// </summary>
        protected string GetMetadataFileAbsPath()
        {
            return Path.GetFullPath(Path.Combine(this.FolderPath, "..", "METADATA.CSV"));
        }

        public virtual bool IsTargetFolder()
        {

            return false;
        }

        public virtual List<FormatCheckResult> CheckFormat()
        {
            return null;
        }

        public virtual List<ConvertResult> ConvertToNetCdf()
        {
            List<ConvertResult> results = new List<ConvertResult>();
            // The flood depth legend path comes from the shared config singleton, so the
            // conversion depends on that entry being present.
            string legendDepth = SinsuiToolConfig.Instance.LegendCsvPaths[LegendType.FloodDepth];

            string cdlFolder = this.GetCdlFolderPath();
            Mesh2netCDF mNc = new Mesh2netCDF();
            // A return of -1 means the converter could not write; only its write error is reported
            // and the read-error lists are not examined.
            if (mNc.ConvertNetCDF(this.FolderPath, cdlFolder, legendDepth) == -1)
            {
                results.Add(this.CreateConvertResult(mNc.getWriteError, this.FolderPath));
                return results;
            }
            // Mesh read errors are tagged with the data folder, while depth color errors below are
            // tagged with the legend file they came from.
            results.AddRange(mNc.getMeshReadError.Select(c => this.CreateConvertResult(c, this.FolderPath)));
            results.AddRange(mNc.getDepthColorReadError.Select(c => this.CreateConvertResult(c, legendDepth)));
            return results;
        }

        /// <summary>
        /// Default produces no results; the list is empty rather than null so callers can
        /// concatenate safely.
        /// </summary>
        public virtual List<ConvertResult> ConvertToCsv()
        {
            return new List<ConvertResult>();
        }

        /// <summary>
        /// Fixed location of the CDL files (C:\ProgramData\SinsuiTool\cdl\ on Windows). The trailing separator keeps the value a folder
        /// path when the converter joins file names onto it.
        /// </summary>
        protected string GetCdlFolderPath()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "SinsuiTool", "cdl" + Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// Matches the exact runtime type only: if Entity is a subclass of T, GetType() differs
        /// from typeof(T) and null is returned, as it is when Entity is unset.
        /// </summary>
        public T GetEntity<T>() where T : BaseEntity
        {
            if (this.Entity == null)
            {
                return null;
            }

            if (this.Entity.GetType() != typeof(T))
            {
                return null;
            }
            return this.Entity as T;
        }

        /// <summary>
        /// Same exact-type rule as GetEntity, applied to MaxAllEntity.
        /// </summary>
        public T GetMaxAllEntity<T>() where T : BaseEntity
        {
            if (this.MaxAllEntity == null)
            {
                return null;
            }

            if (this.MaxAllEntity.GetType() != typeof(T))
            {
                return null;
            }
            return this.MaxAllEntity as T;
        }

        public virtual string GetContourFilePath()
        {
            return string.Empty;
        }

        // コンター図作成
        public virtual IEnumerable<MakeContourResult> MakeContour()
        {
            List<MakeContourInfo> infoes = this.GetMakeContourInfo(this.SelInfo.TargetFolder);
            foreach (MakeContourInfo info in infoes)
            {
                // Builds the contour groups from the mesh data and legend entries gathered for
                // this output file.
                List<ContourGroupEntity> groupEntities = ContourManager.Make(info.Meshs, info.Legends);

                CsvContourFile.Save(info.OutputFilePath, groupEntities);
                yield return new MakeContourResult() { DestFile = info.OutputFilePath };
            }
        }

        // コンター図作成
        public virtual List<MakeContourInfo> GetMakeContourInfo(string folderPath)
        {
            // Default yields no work, so the base MakeContour enumerates to an empty sequence.
            return new List<MakeContourInfo>();
        }

        /// <summary>
        /// GISデータ(Shape)へ変換
        /// </summary>
        public virtual List<ConvertResult> ConvertToShape()
        {
             return new List<ConvertResult>();
        }

        /// <summary>
        /// GISデータ(DXF)へ変換
        /// </summary>
        public virtual List<ConvertResult> ConvertToDxf()
        {
            return new List<ConvertResult>();
        }

        /// <summary>
        /// GISデータ(KML)へ変換
        /// </summary>
        public virtual List<ConvertResult> ConvertToKml()
        {
            return new List<ConvertResult>();
        }

        /// <summary>
        /// 一括変換
        /// </summary>
        public virtual List<ConvertResult> ConvertBatch()
        {
            return new List<ConvertResult>();
        }

        /// <summary>
        /// 浸水深・流速メッシュの変換
        /// </summary>
        protected virtual List<ConvertResult> MeshBatch()
        {
            List<ConvertResult> results = new List<ConvertResult>();
            results.AddRange(this.ConvertToShape());
            results.AddRange(this.ConvertToDxf());
            results.AddRange(this.ConvertToKml());

            return results;
        }

        #region 水深・流速メッシュ
        /// <summary>
        /// The source folder check comes first; if the folder is missing, that error makes IsOk
        /// false, so the converter is skipped and no success message is added.
        /// </summary>
        protected List<ConvertResult> MeshToGis(MeshConvertInfo convInfo)
        {
            List<ConvertResult> results = new List<ConvertResult>();
            results.AddRange(PrepareMeshConvert(convInfo));
            if (IsOk(results))
            {
                Mesh2Shape mshGisF = new Mesh2Shape();

                if (mshGisF.ConvertShape(convInfo.SourceFolder, convInfo.Folder, convInfo.Description,
                    convInfo.FlowSpeedLegendPath, convInfo.FloodDepthLegendPath) == -1)
                {
                    results.Add(this.CreateConvertResult(mshGisF.getWriteError, convInfo.SourceFolder));
                    return results;
                }

                results.AddRange(
                    mshGisF.getMeshReadError.Select(c => this.CreateConvertResult(c, convInfo.SourceFolder)));
                results.AddRange(mshGisF.getSpeedColorReadError.Select(
                    c => this.CreateConvertResult(c, convInfo.FlowSpeedLegendPath)));
                results.AddRange(mshGisF.getDepthColorReadError.Select(
                    c => this.CreateConvertResult(c, convInfo.FloodDepthLegendPath)));
            }

            if (IsOk(results))
            {
                // Reached only when every earlier result is OK, including the case where the
                // converter reported no read errors at all.
                results.Add(this.GetConvertResultOk(string.Format(ConvertedMesageFormat, "GIS", convInfo.SourceFolder)));
            }
            return results;
        }

        /// <summary>
        /// Overload taking raw paths without a folder check; the list starts empty, and IsOk on an
        /// empty list returns true, so the converter always runs.
        /// </summary>
        protected List<ConvertResult> MeshToGis(string csv, string folder, string speed, string depth)
        {
            List<ConvertResult> results = new List<ConvertResult>();

            if (IsOk(results))
            {
                Mesh2Shape mshGisF = new Mesh2Shape();
                if (mshGisF.ConvertShape(csv, folder, speed, depth) == -1)
                {
                    results.Add(this.CreateConvertResult(mshGisF.getWriteError, csv));
                    return results;
                }
                results.AddRange(mshGisF.getMeshReadError.Select(c => this.CreateConvertResult(c, csv)));
                results.AddRange(mshGisF.getSpeedColorReadError.Select(c => this.CreateConvertResult(c, speed)));
                results.AddRange(mshGisF.getDepthColorReadError.Select(c => this.CreateConvertResult(c, depth)));
            }

            if (IsOk(results))
            {
                results.Add(this.GetConvertResultOk(string.Format(ConvertedMesageFormat, "GIS", csv)));
            }
            return results;
        }

        /// <summary>
        /// Same flow as MeshToGis with the DXF converter; the success message labels the output as
        /// CAD.
        /// </summary>
        protected List<ConvertResult> MeshToDxf(MeshConvertInfo convInfo)
        {
            List<ConvertResult> results = new List<ConvertResult>();
            results.AddRange(PrepareMeshConvert(convInfo));
            if (IsOk(results))
            {
                Mesh2DXF mshDxf = new Mesh2DXF();

                if (mshDxf.ConvertDXF(convInfo.SourceFolder, convInfo.Folder, convInfo.Description, convInfo.FlowSpeedLegendPath, convInfo.FloodDepthLegendPath) == -1)
                {
                    results.Add(this.CreateConvertResult(mshDxf.getWriteError, convInfo.SourceFolder));
                    return results;
                }

                results.AddRange(mshDxf.getMeshReadError.Select(c => this.CreateConvertResult(c, convInfo.SourceFolder)));
                results.AddRange(mshDxf.getSpeedColorReadError.Select(c => this.CreateConvertResult(c, convInfo.FlowSpeedLegendPath)));
                results.AddRange(mshDxf.getDepthColorReadError.Select(c => this.CreateConvertResult(c, convInfo.FloodDepthLegendPath)));
            }

            if (IsOk(results))
            {
                results.Add(this.GetConvertResultOk(string.Format(ConvertedMesageFormat, "CAD", convInfo.SourceFolder)));
            }
            return results;
        }

        /// <summary>
        /// No existence check here: the converter itself reports missing input through its read or
        /// write errors. size is passed through to the converter unchanged.
        /// </summary>
        protected List<ConvertResult> MeshToKml(string folder, string speed, string depth, int size)
        {
            List<ConvertResult> results = new List<ConvertResult>();
            Mesh2KML mKML = new Mesh2KML();

            if (mKML.ConvertKML(folder, speed, depth, size) == -1)
            {
                results.Add(this.CreateConvertResult(mKML.getWriteError, folder));
                return results;
            }

            results.AddRange(mKML.getMeshReadError.Select(c => this.CreateConvertResult(c, folder)));
            results.AddRange(mKML.getSpeedColorReadError.Select(c => this.CreateConvertResult(c, speed)));
            results.AddRange(mKML.getDepthColorReadError.Select(c => this.CreateConvertResult(c, depth)));

            if (IsOk(results))
            {
                results.Add(this.GetConvertResultOk(string.Format(ConvertedMesageFormat, "KML", folder)));
            }
            return results;
        }

        /// <summary>
        /// Only checks that the source folder exists; it does not create the output folder, unlike
        /// PrepareContourConvert.
        /// </summary>
        private List<ConvertResult> PrepareMeshConvert(MeshConvertInfo info)
        {
            var results = new List<ConvertResult>();
            if (!Directory.Exists(info.SourceFolder))
            {
                results.Add(new ConvertResult() { Message = $"フォルダが存在しません。[{info.SourceFolder}]" });
            }

            return results;
        }
        #endregion 水深・流速メッシュ

        #region コンターファイル
        /// <summary>
        /// Same Shape, DXF, KML sequence as MeshBatch, kept separate so subclasses can override
        /// mesh and contour batches independently.
        /// </summary>
        protected virtual List<ConvertResult> ContourBatch()
        {
            List<ConvertResult> results = new List<ConvertResult>();
            results.AddRange(this.ConvertToShape());
            results.AddRange(this.ConvertToDxf());
            results.AddRange(this.ConvertToKml());

            return results;
        }

        /// <summary>
        /// The Shape converter takes no legend, so only contour read errors are collected, all
        /// tagged with the source file.
        /// </summary>
        protected List<ConvertResult> ContourToGis(ContourConvertInfo convInfo)
        {
            List<ConvertResult> results = new List<ConvertResult>();
            results.AddRange(PrepareContourConvert(convInfo));
            if (IsOk(results))
            {
                Contour2Shape cshGisF = new Contour2Shape();
                if (cshGisF.ConvertShape(convInfo.SourceFile, convInfo.DestFile) == -1)
                {
                    results.Add(this.CreateConvertResult(cshGisF.getWriteError, convInfo.SourceFile));
                    return results;
                }

                results.AddRange(cshGisF.getContoreReadError.Select(c => this.CreateConvertResult(c, convInfo.SourceFile)));
            }

            if (IsOk(results))
            {
                results.Add(this.GetConvertResultOk(string.Format(ConvertedMesageFormat, "GIS", convInfo.SourceFile)));
            }
            return results;
        }

        protected List<ConvertResult> ContourToDxf(ContourConvertInfo convInfo)
        {
            List<ConvertResult> results = new List<ConvertResult>();

            results.AddRange(PrepareContourConvert(convInfo));
            if (IsOk(results))
            {
                Contour2DXF cshDxf = new Contour2DXF();
                // The DXF output also needs the contour legend, whose color read errors are tagged
                // with the legend path rather than the source file.
                if (cshDxf.ConvertDXF(convInfo.SourceFile, convInfo.DestFile, convInfo.ContourLegendFilePath) == -1)
                {
                    results.Add(this.CreateConvertResult(cshDxf.getWriteError, convInfo.SourceFile));
                    return results;
                }

                results.AddRange(cshDxf.getContoreReadError.Select(c => this.CreateConvertResult(c, convInfo.SourceFile)));
                results.AddRange(cshDxf.getColorReadError.Select(c => this.CreateConvertResult(c, convInfo.ContourLegendFilePath)));
            }

            if (IsOk(results))
            {
                results.Add(this.GetConvertResultOk(string.Format(ConvertedMesageFormat, "CAD", convInfo.SourceFile)));
            }
            return results;
        }

        protected List<ConvertResult> ContourToKml(ContourConvertInfo convInfo)
        {
            List<ConvertResult> results = new List<ConvertResult>();
            results.AddRange(PrepareContourConvert(convInfo));
            if (IsOk(results))
            {
                Contour2KML cshKML = new Contour2KML();
                // Image size comes from the shared config instead of a parameter, unlike
                // MeshToKml.
                if (cshKML.ConvertKML(convInfo.SourceFile, convInfo.DestFile, convInfo.ContourLegendFilePath, SinsuiToolConfig.Instance.KmlImageSize) == -1)
                {
                    results.Add(this.CreateConvertResult(cshKML.getWriteError, convInfo.SourceFile));
                    return results;
                }
                results.AddRange(cshKML.getContoreReadError.Select(c => this.CreateConvertResult(c, convInfo.SourceFile)));
                results.AddRange(cshKML.getContourColorReadError.Select(c => this.CreateConvertResult(c, convInfo.ContourLegendFilePath)));
            }

            if (IsOk(results))
            {
                results.Add(this.GetConvertResultOk(string.Format(ConvertedMesageFormat, "KML", convInfo.SourceFile)));
            }
            return results;
        }

        /// <summary>
        /// Both checks run independently: a missing source file is reported, and the destination
        /// folder is still created, so one call can return two errors.
        /// </summary>
        protected List<ConvertResult> PrepareContourConvert(ContourConvertInfo info)
        {
            var results = new List<ConvertResult>();
            if (!File.Exists(info.SourceFile))
            {
                results.Add(new ConvertResult() { Message = $"ファイルが存在しません。[{info.SourceFile}]" });
            }

            // The folder is derived from DestFile, so DestFile must be a file path; for
            // "out/contour.kml" the folder created is "out".
            string directoryPath = Path.GetDirectoryName(info.DestFile);
            try
            {
                if (!Directory.Exists(directoryPath))
                {
                    Directory.CreateDirectory(directoryPath);
                }
            }
            catch (Exception e)
            {
                LogWriter.Log.Write(LoggerLib.LogLevel.Error, string.Format("create folder error.({0})", directoryPath), e);
                results.Add(new ConvertResult() { Message = $"フォルダを作成できません。[{directoryPath}]" });
            }

            return results;
        }

        /// <summary>
        /// 古いファイルを削除
        /// </summary>
        /// <param name="filePath">削除するファイルのパス</param>
        private void RemoveOldFiles(string filePath)
        {
            // Deletes every file in the same folder whose name starts with the given file name:
            // for "out/a.csv" the pattern "a.csv*" matches "a.csv" and "a.csv.bak"; subfolders are
            // not searched.
            var dir = Path.GetDirectoryName(filePath);
            var name = Path.GetFileName(filePath);
            foreach (var file in Directory.GetFiles(dir, name + "*", SearchOption.TopDirectoryOnly))
            {
                File.Delete(file);
            }
        }
        #endregion コンターファイル

        /// <summary>
        /// Result text is "message(source)", so each error shows which file or folder it came from.
        /// </summary>
        protected ConvertResult CreateConvertResult(string msg, string description)
        {
            return new ConvertResult() { Message = $"{msg}({description})" };
        }

        /// <summary>
        /// Keeps the converter's error line number so the result can point to the bad CSV row.
        /// </summary>
        protected ConvertResult CreateConvertResult(CsvReadError error, string description)
        {
            return new ConvertResult() { Message = $"{error.ErrorMessage}({description})", ErrorLine = error.ErrorLine };
        }

        /// <summary>
        /// Sets Result to OK explicitly; results built by the other helpers leave Result at
        /// whatever ConvertResult sets by default.
        /// </summary>
        protected ConvertResult GetConvertResultOk(string msg)
        {
            return new ConvertResult() { Result = ResultCode.OK, Message = msg };
        }

        /// <summary>
        /// For "work/AreaA" the CSV folder name is "AreaA_CSV" and the returned path is
        /// "work/AreaA/AreaA_CSV", nested inside the given folder.
        /// </summary>
        protected static string GetCsvFolderPath(string path)
        {
            string csvFolder = GetCsvFolderName(path);
            return Path.Combine(path, csvFolder);
        }

        protected static string GetCsvFolderName(string parentFolder)
        {
            return Path.GetFileName(parentFolder) + CsvFolderSuffix;
        }
        /// <summary>
        /// True when no result is non-OK, which includes an empty list; a single error anywhere in
        /// the list makes it false.
        /// </summary>
        protected bool IsOk<T>(List<T> results) where T : BaseResult
        {
            if (results.Any(r => r.Result != ResultCode.OK))
            {
                return false;
            }
            return true;
        }
        #endregion パブリック メソッド

    }
}
