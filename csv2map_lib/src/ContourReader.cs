/*
 * Reads a contour file in which a one-field line starts a new contour and each three-field line
 * adds a point to the latest contour. The result is a list of PolyLine objects in file order. Each
 * bad line is skipped and logged in getError with the file, the line and, for numeric failures,
 * the 1-based column. dPoint, PolyLine and PolyGon are plain holders, and PolyGon has the same
 * shape as PolyLine.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

namespace csv2map_lib
{
    public class dPoint
    {
        public double X;
        public double Y;
    }

    public class PolyLine
    {
        /// <summary>
        /// Holds the contour value as the exact text from the file, not as a parsed number.
        /// </summary>
        public string Attr;
        public List<dPoint> Points;
    }
    public class PolyGon
    {
        public string Attr;
        public List<dPoint> Points;
    }

	internal class ContourReader
	{
        public List<CsvReadError> getError { get; private set; }

		public ContourReader()
		{
            getError = new List<CsvReadError>();
        }

        public List<PolyLine> readContour(string contorefilename)
        {
            return readContour(contorefilename, Encoding.ASCII);
        }

        public List<PolyLine> readContour(string contorefilename,Encoding encoding)
        {
			try
			{
                StreamReader sr = new StreamReader(contorefilename, encoding);
                string Str;
                List<PolyLine> lstPolyLine = new List<PolyLine>();

                int LineCnt = 0;

                while ((Str = sr.ReadLine()) != null)
                {
                    LineCnt++;

                    string[] ele = Str.Split(',');
                    int EleCnt = ele.Length;

                    switch (EleCnt)
                    {
                        case 1:
                            double tmpTento;
                            // The value is parsed only to check that it is a number, and the text
                            // itself is stored as Attr. An empty line splits into one empty field
                            // and is logged here as column 1.
                            if (!double.TryParse(ele[0], out tmpTento))
                            {
                                getError.Add(new CsvReadError());
                                getError.Last().ErrorFile = contorefilename;
                                getError.Last().ErrorLine = LineCnt;
                                getError.Last().ErrorColumn = 1;
                                getError.Last().ErrorMessage = "実数[999.999999]形式で入力してください。";
                                continue;
                            }

                            lstPolyLine.Add(new PolyLine());
                            lstPolyLine.Last().Attr = ele[0];
                            lstPolyLine.Last().Points = new List<dPoint>();

                            break;
                        case 3:
                            // The first field of a point line is checked but not used, and fields
                            // two and three become X and Y. The first bad field from left to right
                            // is the one logged.
                            if (!double.TryParse(ele[0], out tmpTento))
                            {
                                getError.Add(new CsvReadError());
                                getError.Last().ErrorFile = contorefilename;
                                getError.Last().ErrorLine = LineCnt;
                                getError.Last().ErrorColumn = 1;
                                getError.Last().ErrorMessage = "実数[999.999999]形式で入力してください。";
                                continue;
                            }
                            if (!double.TryParse(ele[1], out tmpTento))
                            {
                                getError.Add(new CsvReadError());
                                getError.Last().ErrorFile = contorefilename;
                                getError.Last().ErrorLine = LineCnt;
                                getError.Last().ErrorColumn = 2;
                                getError.Last().ErrorMessage = "実数[999.999999]形式で入力してください。";
                                continue;
                            }
                            if (!double.TryParse(ele[2], out tmpTento))
                            {
                                getError.Add(new CsvReadError());
                                getError.Last().ErrorFile = contorefilename;
                                getError.Last().ErrorLine = LineCnt;
                                getError.Last().ErrorColumn = 3;
                                getError.Last().ErrorMessage = "実数[999.999999]形式で入力してください。";
                                continue;
                            }

                            // A point line needs an earlier accepted header line; with none,
                            // Last() on the empty list throws InvalidOperationException. After a
                            // rejected header, the following points join the previous contour.
                            lstPolyLine.Last().Points.Add(new dPoint());
                            lstPolyLine.Last().Points.Last().X = double.Parse(ele[1]);
                            lstPolyLine.Last().Points.Last().Y = double.Parse(ele[2]);
                            break;
                        default:
                            // Two, four or more fields give an element-count error with no column
                            // set.
                            getError.Add(new CsvReadError());
                            getError.Last().ErrorFile = contorefilename;
                            getError.Last().ErrorLine = LineCnt;
                            getError.Last().ErrorMessage = "要素数が異なります。";
                            break;
                    }
                }
                sr.Close();

                // The list is empty, not null, when no header line was accepted.
                return lstPolyLine;

			}
			catch (Exception e)
			{
				throw e;	
			}
        }
	}
}
