/*
 * Handles a data folder that holds a single DZONE CSV file whose meshes carry a zone type.
 * Validation only checks that the CSV folder and file exist. CheckFormat parses the file and keeps
 * its meshes, which GetMakeContourInfo turns into contour meshes using the zone type as the value.
 * The shape, DXF and KML conversions all read the resulting DZONE_CONTOUR CSV under the folder,
 * use the Dzone legend CSV, and write into their own subfolders.
 */
using SinsuiTool.BuisinessLogic.Convert;
using SinsuiTool.BuisinessLogic.Entities;
using SinsuiTool.BuisinessLogic.Files;
using SinsuiTool.BuisinessLogic.Result;
using SinsuiTool.Common;
using SinsuiTool.Config;
using SinsuiTool.Extensions;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SinsuiTool.BuisinessLogic {
	internal class CsvDzoneManager:CsvDataManager {
		
		public const string RootFolderName = "DZONE";
		/// <summary>
		/// Path.Combine with a single argument returns it unchanged, so these are plain names.
		/// </summary>
		public static string DzoneContourFolderName = Path.Combine("DZONE_CONTOUR");
		public static string DzoneContourFileName = Path.Combine("DZONE_CONTOUR.csv");
		public static string ShapeFolderName = "DZONE_SHAPE";
		public static string ShapeFileName = "DZONE";
		public static string KmlFolderName = "DZONE_KML";
		public static string KmlFileName = "DZONE";
		public static string DxfFolderName = "DZONE_DXF";
		public static string DxfFileName = "DZONE.DXF";
		public override DataType SelectedDataType {
			get {
				return DataType.CsvDzone;
			}
		}

		private List<DzoneMeshEntity>DzoneMeshs {
			get;
			set;
		}

		public override DataConvertType ConvertType {
			get{
				return DataConvertType.Contour;
			}
		}
		
		public CsvDzoneManager(string path):base(path) {
		}

		public static bool IsDzone(string path) {
			// Builds a throwaway manager only to reuse its folder check. Any result other than
			// Correct means the folder is not treated as DZONE.
			var fileAndFolderResult = new CsvDzoneManager(path).ValidateFolderStructure();

			if(fileAndFolderResult.Result != FolderStructureResult.ResultCode.Correct) {
				return false;
			}

			return true;
		}

		public override bool IsTargetFolder() {
			return IsDzone(FolderPath);
		}

		public override FolderStructureResult ValidateFolderStructure() {
			var csvFolderPath = DataManager.GetCsvFolderPath(FolderPath);
			if(!Directory.Exists(csvFolderPath)) {
				// Result is left at its default here, because only the success path sets Correct.
				return new FolderStructureResult {
					ErrorMessage = $"フォルダが存在しません。[{csvFolderPath}]"
				};
			}

			var path = Path.Combine(csvFolderPath, CsvDzoneFile.FileName);
			if(!File.Exists(path)) {
				return new FolderStructureResult {
					ErrorMessage = $"ファイルが存在しません。[{path}]"
				};
			}

			return new FolderStructureResult {
				Result = FolderStructureResult.ResultCode.Correct,
				Files = new List<string>() {
					Path.GetFileName(path)
				}
			};
		}

		public override List<FormatCheckResult> CheckFormat() {
			var formatCheckResults = new List<FormatCheckResult>();
			var csvFolderPath = DataManager.GetCsvFolderPath(FolderPath);
			if(!Directory.Exists(csvFolderPath)) {
				formatCheckResults.Add(new FormatCheckResult(ResultCode.NG ,$"フォルダが存在しません。[{csvFolderPath}]"));
				return formatCheckResults;
			}

			var dzoneFile = new CsvDzoneFile(Path.Combine(csvFolderPath, CsvDzoneFile.FileName));
			var ret = dzoneFile.CheckFormat();
			formatCheckResults.AddRange(ret);

			// Meshes are kept only when the format check passed, and DzoneMeshs stays unset
			// otherwise. GetMakeContourInfo depends on this having succeeded first.
			if(IsOk(ret)) {
				DzoneMeshs = dzoneFile.MeshEntities;
			}

			return formatCheckResults;
		}

		public override List<MakeContourInfo> GetMakeContourInfo(string folderPath) {
			return new List<MakeContourInfo> {
				new MakeContourInfo {
					// The contour CSV is written under folderPath, but the conversion methods read
					// it from FolderPath, so they find it only when the two are the same folder.
					// Each zone type is cast to double so it can be compared against the legend
					// levels.
					OutputFilePath = Path.Combine(folderPath, DzoneContourFolderName, DzoneContourFileName),
					Meshs = DzoneMeshs.Select(m => new BuisinessLogic.Entities.Contour.ContourMeshEntity((double)m.ZoneType, m.P1Coordinate, m.P2Coordinate, m.P3Coordinate, m.P4Coordinate)).ToList(),
					Legends = SinsuiToolConfig.Instance.Legends[LegendType.Dzone],
				}
			};
		}

		public override List<ConvertResult> ConvertToShape() {
			ContourConvertInfo convertInfo = new ContourConvertInfo() {
				SourceFile = Path.Combine(FolderPath, DzoneContourFolderName, DzoneContourFileName),
				DestFile = Path.Combine(FolderPath, ShapeFolderName, ShapeFileName),
				ContourLegendFilePath = SinsuiToolConfig.Instance.LegendCsvPaths[LegendType.Dzone],
			};

			return ContourToGis(convertInfo);
		}

		public override List<ConvertResult> ConvertToDxf() {
			ContourConvertInfo convertInfo = new ContourConvertInfo() {
				SourceFile = Path.Combine(FolderPath, DzoneContourFolderName, DzoneContourFileName),
				DestFile = Path.Combine(FolderPath, DxfFolderName, DxfFileName),
				ContourLegendFilePath = SinsuiToolConfig.Instance.LegendCsvPaths[LegendType.Dzone],
			};

			return ContourToDxf(convertInfo);
		}

		public override List<ConvertResult> ConvertToKml() {
			ContourConvertInfo convertInfo = new ContourConvertInfo() {
				SourceFile = Path.Combine(FolderPath, DzoneContourFolderName, DzoneContourFileName),
				DestFile = Path.Combine(FolderPath, KmlFolderName, KmlFileName),
				ContourLegendFilePath = SinsuiToolConfig.Instance.LegendCsvPaths[LegendType.Dzone],
			};

			return ContourToKml(convertInfo);
		}

		public override List<ConvertResult> ConvertBatch() {
			return ContourBatch();
		}
	}
}
