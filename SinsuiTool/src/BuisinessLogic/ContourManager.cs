/*
 * Builds contour lines from a grid of four-cornered meshes. Make first links each mesh to its
 * west, east, south and north neighbours by matching shared corner coordinates. Then, for each
 * legend level, it collects the mesh edges that separate meshes at or above the level from the
 * grid border or from lower neighbours, and chains those edges into polylines, one contour group
 * per chain. Neighbour links are stored on the mesh objects and must be set before outlines are
 * gathered. Chaining removes edges from a working list as it uses them.
 */
namespace SinsuiTool.BuisinessLogic
{
	using System.Collections.Generic;
	using System.Linq;
	using SinsuiTool.BuisinessLogic.Entities;
	using SinsuiTool.BuisinessLogic.Entities.Contour;
	using SinsuiTool.Config;
	using SinsuiTool.BuisinessLogic.Result;
	using SinsuiTool.Extensions;
	using System;
	using SinsuiTool.BuisinessLogic.Files;

	class ContourManager
	{
		public static List<ContourGroupEntity> Make(List<ContourMeshEntity> meshs, List<Legend> legends)
		{
			// Compares each mesh against every mesh, so the cost grows with the square of the mesh
			// count. Each found link is set on both meshes at once.
			meshs.ForEach(m => SetAdjacentMesh(m, meshs));

			List<ContourGroupEntity> contours = new List<ContourGroupEntity>();
			// Legend values equal to double.MinValue or double.MaxValue are skipped, so no contour
			// is made at those levels.
			foreach(var lv in legends.Where(l => l.Value != double.MinValue && l.Value != double.MaxValue).Select(l => l.Value))
			{
				// The outlines are materialized with ToList because grouping removes lines from
				// its own copy as it chains them.
				var group = GroupingPolyline(GetOutlines(meshs, lv).ToList(), lv);
				contours.AddRange(group);
			}
			return contours;
		}

		/// <summary>
		/// 隣接しているメッシュをセットする
		/// </summary>
		/// <param name="target"></param>
		/// <param name="meshs"></param>
		private static void SetAdjacentMesh(ContourMeshEntity target, List<ContourMeshEntity> meshs)
		{
			// Stops scanning once all four neighbours are known. Meshes on the grid border never
			// reach that state and scan the whole list.
			foreach(var m in meshs)
			{
				if(IsSearchedNewsMesh(target))
				{
					return;
				}

				SetWestMesh(target, m);
				SetEastMesh(target, m);
				SetSouthMesh(target, m);
				SetNorthMesh(target, m);
			}
		}

		private static void SetWestMesh(ContourMeshEntity target, ContourMeshEntity candidateAdjacent)
		{
			if(target.WestMesh != null)
			{
				return;
			}

			// A west neighbour has the target's P4–P1 side as its own P3–P2 side, and both corners
			// must match. The other three setters use the same pattern with their own corner
			// pairs.
			if(!target.P4Coordinate.Equals(candidateAdjacent.P3Coordinate))
			{
				return;
			}

			if(!target.P1Coordinate.Equals(candidateAdjacent.P2Coordinate))
			{
				return;
			}

			target.WestMesh = candidateAdjacent;
			// The reverse link is set as well, so the candidate need not find the target again
			// later.
			candidateAdjacent.EastMesh = target;
		}

		private static void SetEastMesh(ContourMeshEntity target, ContourMeshEntity candidateAdjacent)
		{
			if(target.EastMesh != null)
			{
				return;
			}

			if(!target.P3Coordinate.Equals(candidateAdjacent.P4Coordinate))
			{
				return;
			}

			if(!target.P2Coordinate.Equals(candidateAdjacent.P1Coordinate))
			{
				return;
			}

			target.EastMesh = candidateAdjacent;
			candidateAdjacent.WestMesh = target;
		}

		private static void SetSouthMesh(ContourMeshEntity target, ContourMeshEntity candidateAdjacent)
		{
			if(target.SouthMesh != null)
			{
				return;
			}

			if(!target.P1Coordinate.Equals(candidateAdjacent.P4Coordinate))
			{
				return;
			}

			if(!target.P2Coordinate.Equals(candidateAdjacent.P3Coordinate))
			{
				return;
			}

			target.SouthMesh = candidateAdjacent;
			candidateAdjacent.NorthMesh = target;
		}

		private static void SetNorthMesh(ContourMeshEntity target, ContourMeshEntity candidateAdjacent)
		{
			if(target.NorthMesh != null)
			{
				return;
			}

			if(!target.P4Coordinate.Equals(candidateAdjacent.P1Coordinate))
			{
				return;
			}

			if(!target.P3Coordinate.Equals(candidateAdjacent.P2Coordinate))
			{
				return;
			}

			target.NorthMesh = candidateAdjacent;
			candidateAdjacent.SouthMesh = target;
		}

		/// <summary>
		/// 隣接メッシュを検索済かどうか（全方向（東西南北）hの検索を完了しているかどうかの判断）
		/// </summary>
		/// <param name="mesh"></param>
		/// <returns></returns>
		private static bool IsSearchedNewsMesh(ContourMeshEntity mesh)
		{
			if(!IsSearchedMesh(mesh.WestMesh))
			{
				return false;
			}

			if(!IsSearchedMesh(mesh.EastMesh))
			{
				return false;
			}

			if(!IsSearchedMesh(mesh.SouthMesh))
			{
				return false;
			}

			if(!IsSearchedMesh(mesh.NorthMesh))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// 隣接メッシュを検索済かどうか（nullを許容するため専用のメソッドを用意している）
		/// </summary>
		/// <param name="adjacent"></param>
		/// <returns></returns>
		private static bool IsSearchedMesh(MeshEntity adjacent)
		{
			if(adjacent == null)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Lazily yields edges of meshes whose value is at least level: an edge with no neighbour
		/// on that side, or one whose neighbour is below level. Example with level 5: a mesh of 7
		/// next to a mesh of 3 yields their shared edge, but next to a mesh of 5 it yields nothing.
		/// </summary>
		private static IEnumerable<LineEntity> GetOutlines(List<ContourMeshEntity> meshs, double level)
		{
			foreach(ContourMeshEntity mesh in meshs)
			{
				if(mesh.Value < level)
				{
					continue;
				}

				var adjacentMeshs = mesh.AdjacentMeshs;

				foreach(var direction in adjacentMeshs.Keys)
				{
					var adjacentMesh = adjacentMeshs[direction];

					if(adjacentMesh == null)
					{
						yield return mesh.GetLine(direction);
						continue;
					}

					// Since mesh.Value is at least level here, the first check already follows
					// from the second.
					if(mesh.Value > adjacentMesh.Value && adjacentMesh.Value < level)
					{
						yield return mesh.GetLine(direction);
					}
				}
			}
		}

		/// <summary>
		/// Each popped line seeds one chain. Lines pulled into that chain are removed from
		/// workLines, so they do not seed another group.
		/// </summary>
		private static List<ContourGroupEntity> GroupingPolyline(List<LineEntity> lines, double level)
		{
			var group = new List<ContourGroupEntity>();

			var workLines = lines.ToList();

			while(true)
			{
				// The loop ends when Pop returns null.
				var refLine = workLines.Pop();
				if(refLine == null)
				{
					break;
				}

				var contourLines = Lines2ContourLine(GetConnectedLines(refLine, workLines), level);
				group.Add(new ContourGroupEntity(level, contourLines));
			}

			return group;
		}

		/// <summary>
		/// Takes P1 of every line plus P2 of the last one, so n chained lines give n+1 points. An
		/// empty list gives no points.
		/// </summary>
		private static List<ContourItemEntity> Lines2ContourLine(List<LineEntity> lines, double level)
		{
			var contourLine = new List<ContourItemEntity>();

			if(lines.Any())
			{
				foreach(var line in lines)
				{
					contourLine.Add(new ContourItemEntity(level, line.P1Coordinate));
				}

				contourLine.Add(new ContourItemEntity(level, lines.Last().P2Coordinate));
			}

			return contourLine;
		}

		private static List<LineEntity> GetConnectedLines(LineEntity refLine, List<LineEntity> lines)
		{
			List<LineEntity> connected = new List<LineEntity>();

			var connectedP1 = GetConnectedLinesP1(refLine.P1Coordinate, lines).ToList();
			connected.AddRange(connectedP1);

			// The order is backward extension, then the reference line, then the forward
			// extension. This keeps the lines head to tail, as Lines2ContourLine expects.
			connected.Add(refLine);

			var connectedP2 = GetConnectedLinesP2(refLine.P2Coordinate, lines).ToList();
			connected.AddRange(connectedP2);

			return connected;
		}

		private static List<LineEntity> GetConnectedLinesP1(CoordinateEntity refP1, List<LineEntity> lines)
		{
			List<LineEntity> connected = new List<LineEntity>();

			CoordinateEntity p1 = refP1;

			while(true)
			{
				var conLine = GetConnectedLineP1(p1, lines);
				if(conLine == null)
				{
					break;
				}

				// Inserting at the front keeps the lines in path order while walking backwards.
				connected.Insert(0, conLine);
				p1 = conLine.P1Coordinate;
			}

			return connected;
		}

		private static List<LineEntity> GetConnectedLinesP2(CoordinateEntity refP2, List<LineEntity> lines)
		{
			List<LineEntity> connected = new List<LineEntity>();

			CoordinateEntity p2 = refP2;

			while(true)
			{
				LineEntity conLine = GetConnectedLineP2(p2, lines);
				if(conLine == null)
				{
					break;
				}

				connected.Add(conLine);
				p2 = conLine.P2Coordinate;
			}

			return connected;
		}

		private static LineEntity GetConnectedLineP1(CoordinateEntity p1, List<LineEntity> lines)
		{
			var conLine = GetConnectedLine(p1, lines);

			if(conLine == null)
			{
				return null;
			}

			// Reverses the line when needed so that its P2 meets the current point and its P1
			// becomes the next point to search from.
			if(!conLine.P2Coordinate.Equals(p1))
			{
				conLine.Reverse();
			}

			return conLine;
		}

		private static LineEntity GetConnectedLineP2(CoordinateEntity p2, List<LineEntity> lines)
		{
			LineEntity conLine = GetConnectedLine(p2, lines);

			if(conLine == null)
			{
				return null;
			}

			if(!conLine.P1Coordinate.Equals(p2))
			{
				conLine.Reverse();
			}

			return conLine;
		}

		private static LineEntity GetConnectedLine(CoordinateEntity coord, List<LineEntity> lines)
		{
			// A chain continues only when exactly one remaining line touches the point. No line,
			// or several lines (a branch), ends the chain with null.
			var cons = lines.Where(l => l.P1Coordinate.Equals(coord) || l.P2Coordinate.Equals(coord)).ToList();
			if(!cons.Any())
			{
				return null;
			}

			if(cons.Count() > 1)
			{
				return null;
			}

			var conLine = cons.First();

			// Removing the line stops it from being reused, which also ends the walk around a
			// closed loop.
			lines.Remove(conLine);

			return conLine;
		}
	}
}
