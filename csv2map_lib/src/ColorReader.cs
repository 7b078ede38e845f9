/*
 * Loads a color table whose lines hold red, green, blue, alpha and a range start. It sorts the
 * rows by start and closes each band at the next row's start, so getColor and getRank can map a
 * value to its half-open band [FromRange, ToRange). Bad lines are skipped and logged in getError.
 * Until readColor runs, lookups see an empty table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

namespace csv2map_lib
{
    public class ColorReader
    {
        public class ColorBox : RGBAColor
        {
            public double FromRange;
            public double ToRange;
        }
        /// <summary>
        /// Repeated readColor calls append to this list and re-sort all of it, and getError keeps
        /// growing as well.
        /// </summary>
        List<ColorBox> cbList;

        public List<CsvReadError> getError { get; private set; }

        public ColorReader()
        {
            getError = new List<CsvReadError>();
            cbList = new List<ColorBox>();
        }

        public void readColor(string colorfilename)
        {
            readColor(colorfilename, Encoding.ASCII);
        }

        public void readColor(string colorfilename, Encoding encoding)
        {
			try
			{
                StreamReader sr = new StreamReader(colorfilename, encoding);
                string Str;
                int LineCnt = 0;

                while ((Str = sr.ReadLine()) != null)
                {
                    LineCnt++;

                    string[] ele = Str.Split(',');
                    int EleCnt = ele.Length;

                    switch (EleCnt)
                    {
                        case 5:
                            cbList.Add(new ColorBox());

                            // Each TryParse writes straight into the new box, so a failure leaves
                            // a half-filled box that is removed below. The range column passes as
                            // MIN in any letter case even though MIN fails to parse.
                            if ((!int.TryParse(ele[0], out cbList.Last().Red))
                                || (!int.TryParse(ele[1], out cbList.Last().Green))
                                || (!int.TryParse(ele[2], out cbList.Last().Blue))
                                || (!int.TryParse(ele[3], out cbList.Last().Alpha))
                                || (!(double.TryParse(ele[4], out cbList.Last().FromRange) || ele[4].ToUpper() == "MIN")))
                            {
                                cbList.Remove(cbList.Last());

                                getError.Add(new CsvReadError());
                                getError.Last().ErrorLine = LineCnt;
                                getError.Last().ErrorMessage = "不正な値です。";
                                continue;
                            }

                            // MIN becomes int.MinValue, so that band starts below any ordinary
                            // value.
                            if (ele[4].ToUpper() == "MIN")
                            {
                                cbList.Last().FromRange = int.MinValue;
                            }
                            break;
                        default:
                            getError.Add(new CsvReadError());
                            getError.Last().ErrorLine = LineCnt;
                            getError.Last().ErrorMessage = "要素数が異なります。";
                            break;
                    }
                }
                // Example: starts 10, MIN and 0 sort to MIN, 0, 10 and give bands [MIN,0), [0,10)
                // and [10, double.MaxValue). Among rows with equal starts, all but one get an
                // empty band, and List.Sort does not fix which one keeps its band.
                cbList.Sort(CompareRange);

                for (int i = 0; i < cbList.Count - 1; i++)
                {
                    cbList[i].ToRange = cbList[i + 1].FromRange;
                }
                // If no valid row was read the list is empty and only the line errors are left.
                if (cbList.Count > 0)
                {
                    cbList.Last().ToRange = double.MaxValue;
                }
				sr.Close();
			}
			catch (Exception e)
			{
				throw e;	
			}
        }

        static int CompareRange(ColorBox a, ColorBox b)
        {
            if (a.FromRange == b.FromRange)
            {
                return 0;
            }
            if (a.FromRange - b.FromRange > 0)
            {
                return 1;
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// Returns the color of the first band that holds d, so 5 gets the [0,10) color above. A
        /// value in no band gets a new color with all four channels 0.
        /// </summary>
        public RGBAColor getColor(double d)
        {
            RGBAColor rc = new RGBAColor();

            foreach (ColorBox cb in cbList)
            {
                if ((cb.FromRange <= d) && (d < cb.ToRange))
                {
                    rc.Red = cb.Red;
                    rc.Green = cb.Green;
                    rc.Blue = cb.Blue;
                    rc.Alpha = cb.Alpha;
                    break;
                }
            }
            return rc;
        }

        /// <summary>
        /// Gives the zero-based index in the sorted list, so 5 gives 1 with the bands above. A
        /// value in no band also gives 0, the same as the first band.
        /// </summary>
        public int  getRank(double d)
        {
            int Rank = 0;
            for (int i = 0; i < cbList.Count; i++)
            {
                if ((cbList[i].FromRange <= d) && (d < cbList[i].ToRange))
                {
                    Rank = i;
                    break;
                }
            }
            return Rank;
        }

        /// <summary>
        /// Returns the internal list itself, so changes by the caller affect later lookups.
        /// </summary>
        public List<ColorBox> getColorList()
        {
            return cbList;
        }
    }
}
