using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;

namespace csv2map_lib
{
    /// <summary>
    /// Writes KML files that lay PNG images on the ground (GroundOverlay). The image is named by its
    /// file name, so it must sit beside the KML file.
    /// </summary>
    public class KMLWriter
    {
        /// <summary>
        /// One image of a time series; time is in minutes from the start of the simulation.
        /// </summary>
        public class kmldata
        {
            public string pngfilename;
            public double north;
            public double south;
            public double east;
            public double west;
            public int time;
        }

        /// <summary>
        /// Time spans of a series are counted from this day, since the data holds only elapsed minutes.
        /// </summary>
        private static readonly DateTime TimeOrigin = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// One image. Returns 0, or -1 when the file cannot be written.
        /// </summary>
        public static int KmlfileWriter(string kmlfilename, string pngfilename, double north, double south, double east, double west)
        {
            var d = new kmldata { pngfilename = pngfilename, north = north, south = south, east = east, west = west, time = -1 };
            return write(kmlfilename, new List<kmldata> { d }, false);
        }

        /// <summary>
        /// A time series: each image is shown from its time until the next one's. Returns 0, or -1.
        /// </summary>
        public static int KmlfileWriter(string kmlfilename, List<kmldata> datas)
        {
            return write(kmlfilename, datas, true);
        }

        private static int write(string kmlfilename, List<kmldata> datas, bool timeSeries)
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(kmlfilename)));
                var settings = new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false) };
                using (XmlWriter w = XmlWriter.Create(kmlfilename, settings))
                {
                    w.WriteStartElement("kml", "http://www.opengis.net/kml/2.2");
                    w.WriteStartElement("Document");
                    w.WriteElementString("name", Path.GetFileNameWithoutExtension(kmlfilename));
                    for (int i = 0; i < datas.Count; i++)
                    {
                        kmldata d = datas[i];
                        w.WriteStartElement("GroundOverlay");
                        w.WriteElementString("name", timeSeries ? d.time.ToString(CultureInfo.InvariantCulture) : Path.GetFileNameWithoutExtension(d.pngfilename));
                        if (timeSeries)
                        {
                            w.WriteStartElement("TimeSpan");
                            w.WriteElementString("begin", kmlTime(d.time));
                            if (i + 1 < datas.Count)
                            {
                                w.WriteElementString("end", kmlTime(datas[i + 1].time));
                            }
                            w.WriteEndElement();
                        }
                        w.WriteStartElement("Icon");
                        w.WriteElementString("href", Path.GetFileName(d.pngfilename));
                        w.WriteEndElement();
                        w.WriteStartElement("LatLonBox");
                        w.WriteElementString("north", d.north.ToString("R", CultureInfo.InvariantCulture));
                        w.WriteElementString("south", d.south.ToString("R", CultureInfo.InvariantCulture));
                        w.WriteElementString("east", d.east.ToString("R", CultureInfo.InvariantCulture));
                        w.WriteElementString("west", d.west.ToString("R", CultureInfo.InvariantCulture));
                        w.WriteEndElement();
                        w.WriteEndElement();
                    }
                    w.WriteEndElement();
                    w.WriteEndElement();
                }
            }
            catch (Exception)
            {
                return -1;
            }
            return 0;
        }

        private static string kmlTime(int minutes)
        {
            return TimeOrigin.AddMinutes(minutes).ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture);
        }
    }
}
