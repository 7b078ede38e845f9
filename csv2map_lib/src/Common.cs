/*
 * Static helpers for the converters. csvsplit breaks a CSV line into fields while honoring double
 * quotes, and CommandExec runs a command through the ComSpec shell and returns its standard
 * output. mesh2lonlat turns a subdivided third-level mesh code into a latitude and longitude, and
 * getBitmapRatio finds a square bitmap size that can be allocated and the pixels-per-degree scale
 * for an extent.
 */
using System;
using System.Linq;
using System.Diagnostics;

namespace csv2map_lib
{
    public class Common
    {
        /// <summary>
        /// Third-level cell size in degrees: 45 seconds by 30 seconds, which is 0.0125 by about
        /// 0.00833. The trailing factor equals 1.
        /// </summary>
        public static double Mesh3rdWidth = (45.0 / 3600.0) * ((60.0 - 30.0) / 30.0);
        public static double Mesh3rdHeight = (30.0 / 3600.0) * ((60.0 - 30.0) / 30.0);

        public static string[] csvsplit(string s)
        {
            // Escaping % first means input text can never match a marker. The markers are undone
            // below with {%pa} last, because restoring % earlier could rebuild a marker from
            // escaped text.
            s = s.Replace("%", "{%pa}");    //イメージの%と区別する
            s = s.Replace("\"\"", "{%dq}"); //""を文字列にする為置き換え
            string[] ss1 = s.Split('\"');
            // Odd-indexed pieces lie between quotes, and only their commas are hidden. For
            // example, 1,"x,y",2 rejoins as 1,x{%cl}y,2 and yields 1, x,y and 2, with the quote
            // characters dropped.
            for (int i = 1; i < ss1.Length; i += 2)
            {
                ss1[i] = ss1[i].Replace(",", "{%cl}");
            }
            s = string.Join("", ss1);
            string[] rs = s.Split(',');
            for (int j = 0; j < rs.Length; j++)
            {
                rs[j] = rs[j].Trim();
                rs[j] = rs[j].Replace("{%dq}", "\"");   //文字列に""をもどす
                rs[j] = rs[j].Replace("{%cl}", ",");    //文字列に,をもどす
                rs[j] = rs[j].Replace("{%pa}", "%");    //文字列に%をもどす

            }
            return rs;
        }

        public static string CommandExec(string command)
        {
            Process pro = new Process();

            pro.StartInfo.FileName = Environment.GetEnvironmentVariable("ComSpec");

            pro.StartInfo.UseShellExecute = false;
            pro.StartInfo.RedirectStandardOutput = true;
            pro.StartInfo.RedirectStandardInput = false;

            pro.StartInfo.CreateNoWindow = true;
            pro.StartInfo.Arguments = "/c " + command;

            pro.Start();

            // 出力結果を取得
            string std_out = pro.StandardOutput.ReadToEnd();

            // Output is read to its end before waiting, so a child that fills the pipe cannot
            // block. Standard error is not captured.
            pro.WaitForExit();

            pro.Close();
            return std_out;
        }
        /// <summary>
        /// ３次メッシュコードを緯度、経度に
        /// </summary>
        /// <param name="_4meshcode">文字列のメッシュもードを定数で区切らず</param>
        /// <param name="lon">経度</param>
        /// <param name="lat">緯度</param>
        /// <param name="splitCnt">分割数,行or列</param>
        public static void mesh2lonlat(string _4meshcode, ref double lon, ref double lat, ref int splitCnt)
        {
			try
			{
				//	メッシュを分割 分割数、基点から緯度経度に反映
				string Block;
				int blocklon,blocklat;
				double w,h;
                int A, B, D, E, S, G;

				//	３次メッシュのみ、分割して計算を可能とする。それ以外は、前のメッシュに反映を
				if(_4meshcode.Length == 13)
				{
					// The ninth character sets how many sub-cells each side of the cell is split
					// into. The text after it holds two digits per axis in a 13-character code and
					// three in a 15-character one. Other lengths or digits throw FormatException,
					// as do non-digits in int.Parse, and the caller treats that as a bad mesh.
					switch (_4meshcode.Substring(8,1))
					{
						case "1" :	splitCnt = 10; break;
						case "2" :	splitCnt = 20; break;
						case "5" :	splitCnt = 25; break;
						case "3" :	splitCnt = 40; break;
						case "6" :	splitCnt = 50; break;
						case "4" :	splitCnt = 80; break;
						case "7" :	splitCnt = 100; break;
						default :	throw new FormatException();	//	例外をthowし、上位で不正メッシュとして処理
					}
				}
                else if (_4meshcode.Length == 15)
                {
                    switch (_4meshcode.Substring(8, 1))
                    {
                        case "2": splitCnt = 200; break;
                        case "5": splitCnt = 250; break;
                        case "3": splitCnt = 400; break;
                        case "6": splitCnt = 500; break;
                        case "4": splitCnt = 800; break;
                        case "7": splitCnt = 1000; break;
                        default: throw new FormatException();	//	例外をthowし、上位で不正メッシュとして処理
                    }
                }
                else
                {
                    throw new FormatException();	//	例外をthowし、上位で不正メッシュとして処理
                }
				A 	= int.Parse(_4meshcode.Substring(0,2));
				B	= int.Parse(_4meshcode.Substring(2,2));
				D	= int.Parse(_4meshcode.Substring(4,1));
				E	= int.Parse(_4meshcode.Substring(5,1));
				S	= int.Parse(_4meshcode.Substring(6,1));
				G	= int.Parse(_4meshcode.Substring(7,1));

				// Example 5339452510305: A=53, B=39, D=4, E=5, S=2, G=5 give the cell's south-west
				// corner, lat 4282*30/3600 = 35.68333 and lon 3175*45/3600+100 = 139.6875. Digit 1
				// means 10 splits, and block 0305 adds 3*0.0125/10 to lon and 5*0.00833/10 to lat,
				// giving 139.69125 and 35.6875.
				lat = (A * 80 + D * 10 + S) * 30 / 3600.0;
				lon = (B * 80 + E * 10 + G) * 45 / 3600.0 + 100;

				Block = _4meshcode.Substring(9);
				//	lonの分割数
				blocklon = int.Parse(Block.Substring(0,Block.Length/2));
				//	latの分割数
				blocklat = int.Parse(Block.Substring(Block.Length/2)); 
				//	lonの長さ
				w = blocklon * Mesh3rdWidth / splitCnt;
				//	latの長さ
				h = blocklat * Mesh3rdHeight / splitCnt;
				
				//	8桁のメッシュの緯度経度に反映
				lat += h;
				lon += w;
			}
			catch(Exception e)
			{
                throw e;
			}
        }

        public static double getBitmapRatio(double north, double south, double east, double west, int imagesize)
        {
            double r = 1;

            try
            {
                //Bitmapが作成できないエラー回避のためのサイズ縮小ループ
                while (true)
                {
                    try
                    {
                        // Each failed allocation shrinks the side by 100 pixels and tries again.
                        System.Drawing.Bitmap bmpOut = new System.Drawing.Bitmap(imagesize, imagesize);
                        bmpOut.Dispose();
                        break;
                    }
                    catch (Exception)
                    {
                        imagesize -= 100;
                    }
                }

                double wl = east - west;
                double wh = north - south;
                // Fits the longer extent into the side: width 0.5, height 0.25 and side 1000 give
                // 2000 pixels per degree.
                if (wl > wh)
                {
                    r = imagesize / wl;
                }
                else
                {
                    r = imagesize / wh;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return r;
        }
    }
}
