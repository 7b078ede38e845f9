/*
 * Converts a contour text file into a polyline shapefile. ContourReader supplies one polyline per
 * contour, and each is written as a shape record whose single attribute is the contour's text
 * value. The .shp header, .shx records, .shx header and .dbf are then written in that order. Any
 * step returning -1 closes the writer, copies its message to getWriteError and returns -1, while
 * success returns 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace csv2map_lib
{
    public class Contour2Shape
    {
        public string getWriteError;

        public List<CsvReadError> getContoreReadError { get; private set; }

        public int ConvertShape(string contourfilename, string shapefilename)
        {
            try
            {
                ContourReader contourReader = new ContourReader();
                List<PolyLine> rtnList = contourReader.readContour(contourfilename);
                // This is set before any early return, so the input line errors can be read even
                // when nothing is written.
                getContoreReadError = contourReader.getError;

                // An input with no accepted header line gives an empty list. Header lines without
                // points still become records, but with no points.
                if (rtnList.Count == 0)
                {
                    getWriteError = "出力する内容がありません。";
                    return -1;
                }

                ShapefileWriter shapefileWriter = new ShapefileWriter(shapefilename);
                shapefileWriter.ShapeFileOpen();
                shapefileWriter.ShapeType = 3; //PolyLine

                List<ShapePolyLine> shapepolylinelist = new List<ShapePolyLine>();

                foreach (PolyLine polyline in rtnList)
                {
                    shapepolylinelist.Add(new ShapePolyLine());
                    shapepolylinelist.Last().Attr = new List<string>();
                    shapepolylinelist.Last().Attr.Add(polyline.Attr);
                    // The record takes the reader's own point list rather than a copy.
                    shapepolylinelist.Last().Points = polyline.Points;

                    if (-1 == shapefileWriter.shpDataWrite(shapepolylinelist.Last()))
                    {
                        shapefileWriter.ShapeFileClose();
                        getWriteError = shapefileWriter.ErrorMessage;
                        return -1;
                    }
                }

                if (-1 == shapefileWriter.shpHedderWrite())
                {
                    shapefileWriter.ShapeFileClose();
                    getWriteError = shapefileWriter.ErrorMessage;
                    return -1;
                }

                if (-1 == shapefileWriter.shxDataWrite())
                {
                    shapefileWriter.ShapeFileClose();
                    getWriteError = shapefileWriter.ErrorMessage;
                    return -1;
                }

                if (-1 == shapefileWriter.shxHedderWrite())
                {
                    shapefileWriter.ShapeFileClose();
                    getWriteError = shapefileWriter.ErrorMessage;
                    return -1;
                }

                // One numeric dBase field, eight characters wide with two decimals, holds each
                // record's Attr text.
                dbfSetting dbfsetting = new dbfSetting();
                dbfsetting.LastUpdate = DateTime.Now;
                dbfsetting.FieldName.Add("等深線M");
                dbfsetting.FieldLength.Add(8);
                dbfsetting.DecimalLength.Add(2);
                dbfsetting.FieldType.Add(Convert.ToByte('N')); //文字列数値項目

                if (-1 == shapefileWriter.dbfHedWrite(dbfsetting, shapepolylinelist.ToArray()))
                {
                    shapefileWriter.ShapeFileClose();
                    getWriteError = shapefileWriter.ErrorMessage;
                    return -1;
                }

                shapefileWriter.ShapeFileClose();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return 0;
        }

    }
}
