/*
 * Extends a mesh with links to its four neighbouring meshes, readable one by one or as a
 * direction-keyed map.
 */
using System.Collections.Generic;

namespace SinsuiTool.BuisinessLogic.Entities.Contour
{


    public class ContourMeshEntity : MeshEntity
    {
        public MeshEntity WestMesh { get; set; }

        public MeshEntity EastMesh { get; set; }
        
        public MeshEntity SouthMesh { get; set; }

        public MeshEntity NorthMesh { get; set; }

        /// <summary>
        /// Builds a new dictionary on each read, so editing it leaves the neighbour properties
        /// unchanged; unset neighbours appear as null values.
        /// </summary>
        public Dictionary<Direction, MeshEntity> AdjacentMeshs
        {
            get
            {
                return new Dictionary<Direction, MeshEntity>(){
                    {Direction.West, WestMesh},
                    {Direction.East, EastMesh},
                    {Direction.South, SouthMesh},
                    {Direction.North, NorthMesh}
                };
            }
        }

        public ContourMeshEntity()
        {
        }

        /// <summary>
        /// Hands the value and four corners unchanged to MeshEntity's constructor.
        /// </summary>
        public ContourMeshEntity(double val, CoordinateEntity p1, CoordinateEntity p2, CoordinateEntity p3, CoordinateEntity p4) : base(val, p1, p2, p3, p4)
        {
        }
    }
}
