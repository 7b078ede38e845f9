using System.Collections.Generic;
using System.Drawing;

using SinsuiTool.Common;
using SinsuiTool.Config;
using SinsuiTool.BuisinessLogic.Entities;

namespace SinsuiTool.Graphic
{
    /// <summary>
    /// 浸水深、流速、停止時刻、人口集中地区を描画するクラスの基底クラス
    /// </summary>
    public abstract class DrawerBase
    {
        /// <summary>
        /// LeftLower and RightUpper are the geographic corners of the drawn range. Lon runs along
        /// the image width and Lat along its height.
        /// </summary>
        protected CoordinateEntity LeftLower;
        protected CoordinateEntity RightUpper;
        protected Size PictureBoxSize;
        protected Size ImageSize;

        protected object datas { get; set; }

        protected List<Legend> legends;

        /// <summary>
        /// Despite the name, this holds degrees per pixel. Coordinates are divided by it to get
        /// pixels.
        /// </summary>
        protected double pixcelPerDegree; //1度あたりのピクセル数

        public SymbolMark Symbol { get; set; }

        protected DrawerBase() { }

        protected DrawerBase(CoordinateEntity leftLower, CoordinateEntity rightUpper, Size imageSize, List<Legend> legends, object datas)
        {
            this.LeftLower = leftLower;
            this.RightUpper = rightUpper;
            this.legends = legends;
            this.PictureBoxSize = imageSize;
            this.ImageSize = new Size(imageSize.Width, imageSize.Height);
            this.datas = datas;
            // ImageSize is recalculated at once so that the image keeps the geographic aspect
            // ratio inside the picture box.
            CalcAspect(); 
        }

        /// <summary>
        /// 1度あたりのピクセル数を計算する。
        /// pictureboxと縦横比を合わせて計算する
        /// </summary>
        protected void CalcAspect()
        {
            //座標数値と画像のピクセル数を合わせるために使う

            //画像の範囲（方眼のサイズ、地理範囲の長さ）を
            //pictureboxの範囲を比較して、pictureboxの上限いっぱいになるようにする
            double latRng = RightUpper.Lon - LeftLower.Lon; //座標値の経度範囲
            // latRng holds the longitude span, matched to the width. lonRng holds the latitude
            // span, matched to the height.
            double lonRng = RightUpper.Lat - LeftLower.Lat; //座標値の緯度範囲
            double pixPerDeg_Lat = latRng / PictureBoxSize.Width;
            double pixPerDeg_Lon = lonRng / PictureBoxSize.Height;
            
            // The larger degrees per pixel decides the scale so that the image fits the box on both
            // axes. For example, spans of 0.2 by 0.1 degrees in an 800x600 box give 0.00025
            // degrees per pixel and an 800x400 image.
            if (pixPerDeg_Lon < pixPerDeg_Lat) //1ピクセルあたりの度数が大きい方に合わせて、pictureboxに収まる1度あたりのピクセルを求める
            {
                this.pixcelPerDegree = pixPerDeg_Lat;
            }
            else
            {
                this.pixcelPerDegree = pixPerDeg_Lon;
            }

            // A zero span makes the scale zero, and then width and height come out from division
            // by zero. Callers check the size for values of 0 or less.
            int imgWidth = (int)(latRng / this.pixcelPerDegree);   //結果的に、画像の1度あたりのピクセルをかけたら緯度経度の範囲を満たす。
            int imgHeight = (int)(lonRng / this.pixcelPerDegree);

            //ピクチャボックスに描画するサイズを算出
            this.ImageSize = new Size(imgWidth, imgHeight);


        }

        /// <summary>
        /// 画像サイズを変える
        /// ※ResizeBeginイベントの対応
        /// </summary>
        /// <param name="size"></param>
        public void ResizeImage(Size size)
        {
            this.PictureBoxSize = size;
            CalcAspect();
        }


        /// <summary>
        /// データを変える
        /// ※浸水深・流速Viewerライブ変換・・・一つDrawerで済むのでこれで対応
        /// </summary>
        public Bitmap ChangeDatas(object datas, SymbolMark sym, List<Legend> legends)
        {
            this.datas = datas;
            this.Symbol = sym;
            this.legends = legends;

            // Redraws at once with the new data, symbol and legend. The size and range stay as
            // they are.
            return GetImage();
        }


        /// <summary>
        /// スケールを変える
        /// </summary>
        /// <param name="leftlower"></param>
        /// <param name="rightupper"></param>
        public Bitmap ChangeScale(CoordinateEntity leftlower, CoordinateEntity rightupper)
        {
            this.LeftLower = leftlower;
            this.RightUpper = rightupper;
            // The scale must be recalculated before drawing, or the old degrees-per-pixel would be
            // used with the new corners.
            CalcAspect();
            return GetImage();
        }

        /// <summary>
        /// 座標からイメージ内の座標に変換する
        /// </summary>
        /// <param name="coordnate"></param>
        /// <returns></returns>
        protected PointF convCoord2Point(CoordinateEntity coordnate)
        {
            float offsetX = (float)((coordnate.Lon - LeftLower.Lon) / pixcelPerDegree);
            // Image Y grows downward, so latitude is measured up from the bottom edge of the
            // image.
            float offsetY = (float)(this.ImageSize.Height - (coordnate.Lat - LeftLower.Lat) / pixcelPerDegree);
            return new PointF(offsetX, offsetY);
        }

        /// <summary>
        /// 描画したImageを返す
        /// </summary>
        /// <returns></returns>
        public abstract Bitmap GetImage();
    }
}
