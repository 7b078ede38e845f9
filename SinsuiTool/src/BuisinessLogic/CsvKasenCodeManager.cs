/*
 * Treats a folder holding METADATA.CSV as a river-code folder. It groups one break-point folder
 * per name listed in the metadata, plus fixed MAXALL, KENSAKU and DZONE sub-folders. Every
 * operation builds these child managers through CreateSubManagers, forwards the call to each, and
 * concatenates their results in that order. CheckFormat reads METADATA.CSV once and hands the
 * parsed Meta to the break-point and MAXALL children, which are told not to read it again. The
 * conversions rely on that Meta, so CheckFormat must succeed before them.
 */
using System.IO;
using System.Collections.Generic;
using System.Linq;
using SinsuiTool.BuisinessLogic.Files;
using SinsuiTool.Common;
using SinsuiTool.BuisinessLogic.Result;
using SinsuiTool.BuisinessLogic.Entities;

namespace SinsuiTool.BuisinessLogic
{
    /// <summary>
    /// METADATAファイルが存在するもの全てを処理対象の河川固有コードとする。
    /// </summary>
    class CsvKasenCodeManager : CsvDataManager
    {

        public override DataType SelectedDataType
        {
            get { return DataType.CsvKasenCode; }
        }

        public CsvKasenCodeManager(string path) : base(path)
        { }

        public static bool IsKasenCode(string path)
        {
            // METADATA.CSVファイルがあることで判定
            string metaPath = Path.Combine(path, "METADATA.CSV");
            if (!File.Exists(metaPath))
            {
                return false;
            }

            // 配下の全フォルダが対象フォルダである場合にtrueにする。
            List<string> bpnums = CsvMetadataFile.LoadBreakPoints(metaPath);
            // The folder qualifies only if every child, including the three fixed ones, reports
            // IsTargetFolder. No Meta exists yet, so null is passed; an empty break-point list
            // still requires the MAXALL, KENSAKU and DZONE children to qualify.
            foreach (CsvDataManager m in CreateSubManagers(path, null, bpnums))
            {
                if (!m.IsTargetFolder())
                {
                    return false;
                }
            }
            
            return true;
        }

        public override FolderStructureResult ValidateFolderStructure()
        {
            try
            {
                List<string> files = new List<string>();

                // METADATA.CSVのチェックを行う。
                string metaPath = Path.Combine(FolderPath, "METADATA.CSV");
                if (!File.Exists(metaPath))
                {
                    return new FolderStructureResult
                    {
                        ErrorMessage = string.Format("メタデータファイルが存在しません。[{0}]", metaPath)
                    };
                }

                // 破堤点を洪水水深番号のフォルダを検索する。
                List<string> bpnums = CsvMetadataFile.LoadBreakPoints(metaPath);
                // Meta is passed as currently held, but the break-point names come from
                // METADATA.CSV through LoadBreakPoints. The first missing child folder or failed
                // child validation ends the whole check, with the child's message copied.
                foreach (CsvDataManager m in CreateSubManagers(FolderPath, Meta, bpnums))
                {
                    if (!Directory.Exists(m.FolderPath))
                    {
                        return new FolderStructureResult
                        {
                            ErrorMessage = string.Format("フォルダが存在しません。[{0}]", m.FolderPath)
                        };
                    }

                    FolderStructureResult result = m.ValidateFolderStructure();
                    if (result.Result != FolderStructureResult.ResultCode.Correct)
                    {
                        return new FolderStructureResult
                        {
                            ErrorMessage = result.ErrorMessage
                        };
                    }

                    // File names from all children are merged into one list, so the same name
                    // found in two break-point folders appears twice.
                    files.AddRange(result.Files);
                }

                return new FolderStructureResult
                {
                    Result = FolderStructureResult.ResultCode.Correct,
                    Files = files
                };
            }
            catch (SinsuiToolException e)
            {
                return new FolderStructureResult
                {
                    ErrorMessage = e.ErrorMessage
                };
            }
        }

        public override List<FormatCheckResult> CheckFormat()
        {
            List<FormatCheckResult> result = new List<FormatCheckResult>();

            // METADATA.CSVのチェックを行う。
            string path = Path.Combine(FolderPath, "METADATA.CSV");
            CsvMetadataFile checkFile = new CsvMetadataFile(path);
            List<FormatCheckResult> metaResult = checkFile.CheckFormat();
            result.AddRange(metaResult);

            // Children are checked only when METADATA.CSV passes; otherwise the result holds the
            // metadata errors alone.
            if (IsOk(metaResult))
            {
                Meta = checkFile.Entity;
                
                // 破堤点を洪水水深番号のフォルダを検索する。
                List<string> bpnums = checkFile.Entity.BpFolders.Select<BpFolderEntity, string>(bp => bp.Name).ToList();
                // Names here come from the parsed entity's BpFolders rather than LoadBreakPoints.
                // A missing child folder is recorded as NG and checking continues with the next
                // child, unlike ValidateFolderStructure, which stops.
                foreach (CsvDataManager m in CreateSubManagers(FolderPath, Meta, bpnums))
                {
                    if (!Directory.Exists(m.FolderPath))
                    {
                        result.Add(new FormatCheckResult(
                            ResultCode.NG,
                            string.Format("フォルダが存在しません。[{0}]", m.FolderPath)));
                    }
                    else
                    {
                        List<FormatCheckResult> r = m.CheckFormat();
                        result.AddRange(r);
                    }
                }
            }

            return result;
        }

        public override List<ConvertResult> ConvertToShape()
        {
            // Meta must have been set by a successful CheckFormat. Child managers are recreated on
            // every call, all sharing this Meta, and each converts in list order.
            List<string> bpnums = Meta.BpFolders.Select<BpFolderEntity, string>(bp => bp.Name).ToList();

            // 破堤点を洪水水深番号のフォルダを検索する。
            List<CsvDataManager> managers = CreateSubManagers(FolderPath, Meta, bpnums);

            List<ConvertResult> results = new List<ConvertResult>();

            managers.ForEach((m) =>
            {
                results.AddRange(m.ConvertToShape());
            });

            return results;
        }

        public override List<ConvertResult> ConvertToDxf()
        {
            // Same child construction and ordering as ConvertToShape, forwarding ConvertToDxf
            // instead.
            List<string> bpnums = Meta.BpFolders.Select<BpFolderEntity, string>(bp => bp.Name).ToList();

            // 破堤点を洪水水深番号のフォルダを検索する。
            List<CsvDataManager> managers = CreateSubManagers(FolderPath, Meta, bpnums);

            List<ConvertResult> results = new List<ConvertResult>();

            managers.ForEach((m) =>
            {
                results.AddRange(m.ConvertToDxf());
            });

            return results;
        }

        public override List<ConvertResult> ConvertToKml()
        {
            // Same child construction and ordering as ConvertToShape, forwarding ConvertToKml
            // instead.
            List<string> bpnums = Meta.BpFolders.Select<BpFolderEntity, string>(bp => bp.Name).ToList();

            // 破堤点を洪水水深番号のフォルダを検索する。
            List<CsvDataManager> managers = CreateSubManagers(FolderPath, Meta, bpnums);

            List<ConvertResult> results = new List<ConvertResult>();

            managers.ForEach((m) =>
            {
                results.AddRange(m.ConvertToKml());
            });

            return results;
        }
        public override List<ConvertResult> ConvertBatch()
        {
            // Same child construction and ordering, forwarding ConvertBatch; break-point children
            // run MeshBatch.
            List<string> bpnums = Meta.BpFolders.Select<BpFolderEntity, string>(bp => bp.Name).ToList();

            // 破堤点を洪水水深番号のフォルダを検索する。
            List<CsvDataManager> managers = CreateSubManagers(FolderPath, Meta, bpnums);

            List<ConvertResult> results = new List<ConvertResult>();

            managers.ForEach((m) =>
            {
                results.AddRange(m.ConvertBatch());
            });

            return results;
        }

        /// <summary>
        /// Break-point and MAXALL children get the shared meta and IsCheckMeta false, so their
        /// CheckFormat does not read METADATA.CSV; KENSAKU and DZONE get neither. For example,
        /// break points BP001 and BP002 yield five managers: folderPath\BP001, folderPath\BP002,
        /// then MAXALL, KENSAKU and DZONE.
        /// </summary>
        private static List<CsvDataManager> CreateSubManagers(string folderPath, MetadataEntity meta, List<string> breakpoints)
        {
            List<CsvDataManager> managers = new List<CsvDataManager>();
            managers.AddRange(breakpoints.Select<string, CsvBreakPointManager>(bp =>
            {
                // ここでは読み取りチェックはスキップする。
                return new CsvBreakPointManager(Path.Combine(folderPath, bp))
                {
                    IsCheckMeta = false,
                    Meta = meta,
                };
            }));
            managers.Add(new CsvMaxAllManager(Path.Combine(folderPath, "MAXALL"))
            {
                // ここでは読み取りチェックはスキップする。
                IsCheckMeta = false,
                Meta = meta
            });
            managers.Add(new CsvKensakuManager(Path.Combine(folderPath, "KENSAKU")));
            managers.Add(new CsvDzoneManager(Path.Combine(folderPath, "DZONE")));

            return managers;
        }
    }
}
