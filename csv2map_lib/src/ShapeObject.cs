/*
 * Shapes passed to the writer: attribute strings in field order plus, for lines and polygons,
 * their points.
 */
using System.Collections.Generic;

namespace csv2map_lib
{
    class ShapeObject
    {
        public List<string> Attr;
    }

    class ShapePolyLine : ShapeObject
    {
        public List<dPoint> Points;
    }

    class ShapePolyGon : ShapeObject
    {
        public List<dPoint> Points;
    }
}
