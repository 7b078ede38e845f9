/*
 * Writes one layer of polyline or polygon shapes as three files: geometry records in .shp, an
 * index of record offsets in .shx and an attribute table in .dbf. Callers open the streams, write
 * each shape with shpDataWrite, then write the .shp header, the .shx entries and the .shx header,
 * then the .dbf, and finally close. Each geometry write widens the shared extent in shphed and
 * queues an entry in shxdata, so headers must be written only after all shapes. Offsets and
 * lengths in .shp and .shx are counted in 16-bit words, as the shapefile format requires.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

namespace csv2map_lib
{
    class ShapefileWriter
    {
        /// <summary>
        /// Shared by the .shp and .shx headers: HedderWrite overwrites FileLength from whichever
        /// stream it gets, while the extent accumulates over all shape writes.
        /// </summary>
        shpHedder shphed = new shpHedder();
        /// <summary>
        /// One entry per written shape, in write order, turned into .shx records by shxDataWrite.
        /// </summary>
        List<shxData> shxdata = new List<shxData>();
        dbfHedder dbfhed = new dbfHedder();

        /// <summary>
        /// One-based number for the next shape record; init sets it to 1 and it advances only after
        /// a record is written.
        /// </summary>
        int recordno;

        FileStream fsshp;
        FileStream fsshx;
        FileStream fsdbf;
        /// <summary>
        /// Type code written into the headers and into every record; it must be 3 to write a
        /// ShapePolyLine or 5 to write a ShapePolyGon, and must be set before any write.
        /// </summary>
        public int ShapeType { get; set; }
        public List<ShapePolyLine> ShapePolyLineList { get; set; }
        public String OutputFileName { get; set; }

        public string ErrorMessage { get; private set; } = "";

        public ShapefileWriter(string outputfile)
        {
            this.OutputFileName = outputfile;
            init();
        }

        /// <summary>
        /// With this constructor, OutputFileName must be set before ShapeFileOpen.
        /// </summary>
        public ShapefileWriter()
        {
            init();

        }

        /// <summary>
        /// Sets the fixed file code and version and resets the extent and record numbering; the Z
        /// and M bounds stay at zero.
        /// </summary>
        private void init()
        {
            shphed.FileCode = 9994;
            shphed.Version = 1000;
            // The overall extent starts empty and is widened by every point written.
            shphed.Xmin = shphed.Ymin = double.MaxValue;
            shphed.Xmax = shphed.Ymax = double.MinValue;
            recordno = 1;
        }

        /// <summary>
        /// OutputFileName is a base path without extension; FileMode.Create truncates any existing
        /// files of the same names.
        /// </summary>
        public void ShapeFileOpen()
        {
            fsshp = new FileStream(OutputFileName + ".shp", FileMode.Create, FileAccess.Write);
            fsshx = new FileStream(OutputFileName + ".shx", FileMode.Create, FileAccess.Write);
            fsdbf = new FileStream(OutputFileName + ".dbf", FileMode.Create, FileAccess.Write);
        }

        /// <summary>
        /// Requires ShapeFileOpen to have run, and should come only after every write.
        /// </summary>
        public void ShapeFileClose()
        {
            fsshp.Close();
            fsshx.Close();
            fsdbf.Close();
        }

        public int shpHedderWrite()
        {
            return HedderWrite(fsshp);
        }

        public int shxHedderWrite()
        {
            return HedderWrite(fsshx);
        }

        /// <summary>
        /// Builds the 100-byte main header from shphed and ShapeType, writes it at offset 0 of fs,
        /// then restores fs's previous position so appending can continue. The length is taken from
        /// the stream's end, so the data must be written first: an .shx with 3 entries ends at 100
        /// + 3 * 8 = 124 bytes and stores 62 words.
        /// </summary>
        public int HedderWrite(FileStream fs)
        {
            long bp = fs.Position;

            fs.Seek(0, SeekOrigin.End);

            // Length in 16-bit words; a stream with nothing written yet gives 0, and then no
            // header is written.
            shphed.FileLength = (uint)fs.Position / 2;

            if (shphed.FileLength == 0)
            {
                this.ErrorMessage = "データがありません。";
                return -1;
            }

            byte[] b = new byte[100];

            // Layout: file code at byte 0, bytes 4 to 23 left zero, file length at 24, version at
            // 28, shape type at 32, X/Y bounds at 36 to 67, and four more doubles filling 68 to
            // 99.
            int vp = 0;
            Buffer.BlockCopy(EndianConverter.Convert(BitConverter.GetBytes(shphed.FileCode), EndianConverter.Endian.Big),
                0, b, vp, 4);

            vp += 4;
            vp += 20;

            Buffer.BlockCopy(EndianConverter.Convert(BitConverter.GetBytes(shphed.FileLength), EndianConverter.Endian.Big),
                0, b, vp, 4);

            vp += 4;
            Buffer.BlockCopy(EndianConverter.Convert(BitConverter.GetBytes(shphed.Version), EndianConverter.Endian.Little),
                0, b, vp, 4);

            vp += 4;
            Buffer.BlockCopy(EndianConverter.Convert(BitConverter.GetBytes(ShapeType), EndianConverter.Endian.Little),
                0, b, vp, 4);

            vp += 4;
            Buffer.BlockCopy(EndianConverter.Convert(BitConverter.GetBytes(shphed.Xmin), EndianConverter.Endian.Little),
                0, b, vp, 8);

            vp += 8;
            Buffer.BlockCopy(EndianConverter.Convert(BitConverter.GetBytes(shphed.Ymin), EndianConverter.Endian.Little),
                0, b, vp, 8);

            vp += 8;
            Buffer.BlockCopy(EndianConverter.Convert(BitConverter.GetBytes(shphed.Xmax), EndianConverter.Endian.Little),
                0, b, vp, 8);

            vp += 8;
            Buffer.BlockCopy(EndianConverter.Convert(BitConverter.GetBytes(shphed.Ymax), EndianConverter.Endian.Little),
                0, b, vp, 8);

            vp += 8;
            Buffer.BlockCopy(EndianConverter.Convert(BitConverter.GetBytes(shphed.Zmin), EndianConverter.Endian.Little),
                0, b, vp, 8);

            vp += 8;
            Buffer.BlockCopy(EndianConverter.Convert(BitConverter.GetBytes(shphed.Zmin), EndianConverter.Endian.Little),
                0, b, vp, 8);

            vp += 8;
            Buffer.BlockCopy(EndianConverter.Convert(BitConverter.GetBytes(shphed.Mmax), EndianConverter.Endian.Little),
                0, b, vp, 8);

            vp += 8;
            Buffer.BlockCopy(EndianConverter.Convert(BitConverter.GetBytes(shphed.Mmax), EndianConverter.Endian.Little),
                0, b, vp, 8);

            vp += 8;

            // Writes over the space the data writes left free at the start, then returns to where
            // the caller left the stream.
            fs.Seek(0, SeekOrigin.Begin);
            fs.Write(b, 0, b.Length);

            fs.Seek(bp, SeekOrigin.Begin);

            return (b.Length);
        }

        /// <summary>
        /// Appends one polyline record to .shp and queues its index entry. Returns the record's
        /// byte count, or -1 with ErrorMessage set when ShapeType is not 3.
        /// </summary>
        public long shpDataWrite(ShapePolyLine spl)
        {
            if (ShapeType != 3)
            {
                this.ErrorMessage = "シェープタイプが異なります。";
                return -1;
            }

            // The first record starts after the 100-byte header space, which HedderWrite fills in
            // later.
            if (fsshp.Position < 100)
            {
                fsshp.Seek(100, SeekOrigin.Begin);
            }

            shpPolyLine pl = new shpPolyLine();

            pl.RecordNo = recordno;
            // The bounds start empty, so the first point always replaces them.
            pl.Xmin = pl.Ymin = double.MaxValue;
            pl.Xmax = pl.Ymax = double.MinValue;

            // One pass updates both this record's bounds and the layer-wide bounds in shphed; with
            // no points, the record bounds stay at MaxValue and MinValue.
            foreach (var pnt in spl.Points)
            {
                if (pnt.X < pl.Xmin)
                {
                    pl.Xmin = pnt.X;
                }

                if (pl.Xmax < pnt.X)
                {
                    pl.Xmax = pnt.X;
                }

                if (pnt.Y < pl.Ymin)
                {
                    pl.Ymin = pnt.Y;
                }

                if (pl.Ymax < pnt.Y)
                {
                    pl.Ymax = pnt.Y;
                }

                if (pnt.X < shphed.Xmin)
                {
                    shphed.Xmin = pnt.X;
                }

                if (shphed.Xmax < pnt.X)
                {
                    shphed.Xmax = pnt.X;
                }

                if (pnt.Y < shphed.Ymin)
                {
                    shphed.Ymin = pnt.Y;
                }

                if (shphed.Ymax < pnt.Y)
                {
                    shphed.Ymax = pnt.Y;
                }
            }

            // Every shape becomes one part beginning at point 0, so Parts holds a single index.
            pl.NumParts = 1;
            pl.NumPoints = spl.Points.Count;
            pl.Parts = new List<int>();

            pl.Parts.Add(0);
            pl.Points = spl.Points;

            // Excludes the 8-byte record header: 3 points give 96 content bytes, so 48 words.
            pl.ContentsLength = getdatasize(pl) / 2;

            byte[] shpdat = shp2bytes(pl);

            // Captured before writing so the index entry points at this record's header; the first
            // record, at byte 100, gets offset 50.
            long p = fsshp.Position;

            fsshp.Write(shpdat, 0, shpdat.Length);

            shxdata.Add(new shxData());

            shxdata.Last().Offset = (int)p / 2;
            shxdata.Last().ContentsLength = pl.ContentsLength;

            recordno += 1;

            return (shpdat.Length);
        }

        /// <summary>
        /// Serialises the record: record number and content length at bytes 0 to 7 through
        /// Endian.Big, then shape type, bounding box, part and point counts, part start indexes,
        /// then X,Y pairs of 8 bytes each. The buffer size comes from ContentsLength, so
        /// getdatasize and this layout must change together.
        /// </summary>
        private byte[] shp2bytes(shpPolyLine pl)
        {
            byte[] bts = new byte[8 + pl.ContentsLength * 2];

            int vp = 0;
            Buffer.BlockCopy(EndianConverter.Convert(BitConverter.GetBytes(pl.RecordNo), EndianConverter.Endian.Big),
                0, bts, vp, 4);

            vp += 4;
            Buffer.BlockCopy(EndianConverter.Convert(BitConverter.GetBytes(pl.ContentsLength), EndianConverter.Endian.Big),
                0, bts, vp, 4);

            vp += 4;

            Buffer.BlockCopy(EndianConverter.Convert(BitConverter.GetBytes(ShapeType), EndianConverter.Endian.Little),
                0, bts, vp, 4);

            vp += 4;
            Buffer.BlockCopy(EndianConverter.Convert(BitConverter.GetBytes(pl.Xmin), EndianConverter.Endian.Little),
                0, bts, vp, 8);

            vp += 8;
            Buffer.BlockCopy(EndianConverter.Convert(BitConverter.GetBytes(pl.Ymin), EndianConverter.Endian.Little),
                0, bts, vp, 8);

            vp += 8;
            Buffer.BlockCopy(EndianConverter.Convert(BitConverter.GetBytes(pl.Xmax), EndianConverter.Endian.Little),
                0, bts, vp, 8);

            vp += 8;
            Buffer.BlockCopy(EndianConverter.Convert(BitConverter.GetBytes(pl.Ymax), EndianConverter.Endian.Little),
                0, bts, vp, 8);

            vp += 8;
            Buffer.BlockCopy(EndianConverter.Convert(BitConverter.GetBytes(pl.NumParts), EndianConverter.Endian.Little),
                0, bts, vp, 4);

            vp += 4;
            Buffer.BlockCopy(EndianConverter.Convert(BitConverter.GetBytes(pl.NumPoints), EndianConverter.Endian.Little),
                0, bts, vp, 4);

            vp += 4;
            foreach (var prt in pl.Parts)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(prt),
                    0, bts, vp, 4);
                vp += 4;
            }

            foreach (var pnt in pl.Points)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(pnt.X),
                    0, bts, vp, 8);
                vp += 8;
                Buffer.BlockCopy(BitConverter.GetBytes(pnt.Y),
                    0, bts, vp, 8);
                vp += 8;
            }

            return (bts);
        }

        /// <summary>
        /// Content size in bytes: shape type 4, bounding box 32, part and point counts 4 each, 4
        /// per part index and 16 per point.
        /// </summary>
        private int getdatasize(shpPolyLine pl)
        {
            return 4 + 32 + 4 + 4 + 4 * pl.Parts.Count + pl.NumPoints * 8 *2;
        }


        /// <summary>
        /// Same flow as the polyline overload, for ShapeType 5: the points are written as given, as
        /// a single part, and -1 is returned for any other type.
        /// </summary>
        public long shpDataWrite(ShapePolyGon spg)
        {
            if (ShapeType != 5)
            {
                this.ErrorMessage = "シェープタイプが異なります。";
                return -1;
            }

            if (fsshp.Position < 100)
            {
                fsshp.Seek(100, SeekOrigin.Begin);
            }

            shpPolyGon pg = new shpPolyGon();

            pg.RecordNo = recordno;
            pg.Xmin = pg.Ymin = double.MaxValue;
            pg.Xmax = pg.Ymax = double.MinValue;

            foreach (var pnt in spg.Points)
            {
                if (pnt.X < pg.Xmin)
                {
                    pg.Xmin = pnt.X;
                }

                if (pg.Xmax < pnt.X)
                {
                    pg.Xmax = pnt.X;
                }

                if (pnt.Y < pg.Ymin)
                {
                    pg.Ymin = pnt.Y;
                }

                if (pg.Ymax < pnt.Y)
                {
                    pg.Ymax = pnt.Y;
                }

                if (pnt.X < shphed.Xmin)
                {
                    shphed.Xmin = pnt.X;
                }

                if (shphed.Xmax < pnt.X)
                {
                    shphed.Xmax = pnt.X;
                }

                if (pnt.Y < shphed.Ymin)
                {
                    shphed.Ymin = pnt.Y;
                }

                if (shphed.Ymax < pnt.Y)
                {
                    shphed.Ymax = pnt.Y;
                }
            }

            pg.NumParts = 1;
            pg.NumPoints = spg.Points.Count;
            pg.Parts = new List<int>();

            pg.Parts.Add(0);
            pg.Points = spg.Points;

            pg.ContentsLength = getdatasize(pg) / 2;

            byte[] shpdat = shp2bytes(pg);

            long p = fsshp.Position;

            fsshp.Write(shpdat, 0, shpdat.Length);

            shxdata.Add(new shxData());

            shxdata.Last().Offset = (int)p / 2;
            shxdata.Last().ContentsLength = pg.ContentsLength;

            recordno += 1;

            return (shpdat.Length);
        }

        /// <summary>
        /// Byte layout identical to the polyline record; only the source type differs.
        /// </summary>
        private byte[] shp2bytes(shpPolyGon plg)
        {
            byte[] bts = new byte[8 + plg.ContentsLength * 2];

            int vp = 0;
            Buffer.BlockCopy(EndianConverter.Convert(BitConverter.GetBytes(plg.RecordNo), EndianConverter.Endian.Big),
                0, bts, vp, 4);

            vp += 4;
            Buffer.BlockCopy(EndianConverter.Convert(BitConverter.GetBytes(plg.ContentsLength), EndianConverter.Endian.Big),
                0, bts, vp, 4);

            vp += 4;

            Buffer.BlockCopy(EndianConverter.Convert(BitConverter.GetBytes(ShapeType), EndianConverter.Endian.Little),
                0, bts, vp, 4);

            vp += 4;
            Buffer.BlockCopy(EndianConverter.Convert(BitConverter.GetBytes(plg.Xmin), EndianConverter.Endian.Little),
                0, bts, vp, 8);

            vp += 8;
            Buffer.BlockCopy(EndianConverter.Convert(BitConverter.GetBytes(plg.Ymin), EndianConverter.Endian.Little),
                0, bts, vp, 8);

            vp += 8;
            Buffer.BlockCopy(EndianConverter.Convert(BitConverter.GetBytes(plg.Xmax), EndianConverter.Endian.Little),
                0, bts, vp, 8);

            vp += 8;
            Buffer.BlockCopy(EndianConverter.Convert(BitConverter.GetBytes(plg.Ymax), EndianConverter.Endian.Little),
                0, bts, vp, 8);

            vp += 8;
            Buffer.BlockCopy(EndianConverter.Convert(BitConverter.GetBytes(plg.NumParts), EndianConverter.Endian.Little),
                0, bts, vp, 4);

            vp += 4;
            Buffer.BlockCopy(EndianConverter.Convert(BitConverter.GetBytes(plg.NumPoints), EndianConverter.Endian.Little),
                0, bts, vp, 4);

            vp += 4;
            foreach (var prt in plg.Parts)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(prt),
                    0, bts, vp, 4);
                vp += 4;
            }

            foreach (var pnt in plg.Points)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(pnt.X),
                    0, bts, vp, 8);
                vp += 8;
                Buffer.BlockCopy(BitConverter.GetBytes(pnt.Y),
                    0, bts, vp, 8);
                vp += 8;
            }

            return (bts);
        }

        /// <summary>
        /// Same size rule as the polyline getdatasize.
        /// </summary>
        private int getdatasize(shpPolyGon plg)
        {
            return 4 + 32 + 4 + 4 + 4 * plg.Parts.Count + plg.NumPoints * 8 * 2;
        }

        /// <summary>
        /// Writes one 8-byte .shx entry per queued shape after the 100-byte header space, offset
        /// then content length, both in words and through Endian.Big. Returns the bytes written,
        /// e.g. 24 for three shapes. Call it before shxHedderWrite so the header's length covers
        /// these entries.
        /// </summary>
        public int shxDataWrite() {

            byte[] bts = new byte[8];

            int sum = 0;

            if (fsshx.Position < 100)
            {
                fsshx.Seek(100, SeekOrigin.Begin);
            }

            foreach (var d in shxdata) {
                int vp = 0;
                Buffer.BlockCopy(EndianConverter.Convert(BitConverter.GetBytes(d.Offset), EndianConverter.Endian.Big),
                    0, bts, vp, 4);

                vp += 4;
                Buffer.BlockCopy(EndianConverter.Convert(BitConverter.GetBytes(d.ContentsLength), EndianConverter.Endian.Big),
                    0, bts, vp, 4);

                vp += 4;

                fsshx.Write(bts, 0, bts.Length);

                sum += bts.Length;
            }
            return (sum);
        }

        /// <summary>
        /// Writes the whole .dbf: a header built from ds, one 32-byte descriptor per field, a 0x0D
        /// terminator, then one fixed-width record per element of shapeobjlist. Each element must
        /// be a ShapeObject whose Attr holds one string per field, in field order; numeric fields
        /// throw from Parse on text that is not a number. Returns reval, which stays 0.
        /// </summary>
        public int dbfHedWrite(dbfSetting ds, Object[] shapeobjlist) {

            List<Object> shps = shapeobjlist.ToList();
            int reval = 0;

            int vp=0;

            dbfhed.flug = 03;
            // The year is stored as its offset from 1900 in one byte.
            int yy = ds.LastUpdate.Year - 1900;
            yy %= 255;
            dbfhed.year = (byte)yy;
            dbfhed.month = (byte)ds.LastUpdate.Month;
            dbfhed.date = (byte)ds.LastUpdate.Day;

            dbfhed.RecordCnt = shps.Count;
            // Header size: 32 fixed bytes, 32 per field descriptor and 1 terminator byte, so 3
            // fields give 129.
            dbfhed.HeddreBytes = (ushort)(32 + (ds.FieldName.Count * 32) + 1);
            int cnt = 0;
            // Record size is the sum of the field widths plus one leading flag byte: widths 10 and
            // 8 give 19. This sums FieldLength while the descriptor count uses FieldName, so both
            // lists must have the same length.
            for (int i = 0; i < ds.FieldLength.Count; i++)
            {
                cnt += ds.FieldLength[i];
            }
            dbfhed.RecordBytes = (ushort)(cnt + 1);

            dbfhed.Tran = 0;
            dbfhed.Cipher = 0;
            dbfhed.MDX = 0;
            dbfhed.LangDriver = 0;

            dbfhed.FieldHed = new List<dbfFieldHed>();

            for (int i = 0; i < (ds.FieldName.Count); i++)
            {
                dbfhed.FieldHed.Add(new dbfFieldHed());
                dbfhed.FieldHed.Last().FieldName = ds.FieldName[i];
                dbfhed.FieldHed.Last().FieldType = ds.FieldType[i];
                dbfhed.FieldHed.Last().FieldLength = ds.FieldLength[i];
                dbfhed.FieldHed.Last().DecimalLength = ds.DecimalLength[i];
                dbfhed.FieldHed.Last().WorkID = 0;
                dbfhed.FieldHed.Last().MDX = 0;
            }

            byte[] bts = new byte[(int)dbfhed.HeddreBytes];

            byte[] ba = new byte[0];

            // Header layout: flag and date in bytes 0 to 3, record count at 4, header size at 8,
            // record size at 10, then single bytes at 14, 15, 28 and 29, with the gaps left zero
            // up to 32 bytes.
            vp = 0;
            Buffer.BlockCopy(BitConverter.GetBytes((short)dbfhed.flug), 0, bts, vp, 1);
            vp += 1;
            Buffer.BlockCopy(BitConverter.GetBytes((short)dbfhed.year), 0, bts, vp, 1);
            vp += 1;
            Buffer.BlockCopy(BitConverter.GetBytes((short)dbfhed.month), 0, bts, vp, 1);
            vp += 1;
            Buffer.BlockCopy(BitConverter.GetBytes((short)dbfhed.date), 0, bts, vp, 1);
            vp += 1;
            Buffer.BlockCopy(EndianConverter.Convert(BitConverter.GetBytes(dbfhed.RecordCnt), EndianConverter.Endian.Little), 0, bts, vp, 4);
            vp += 4;
            Buffer.BlockCopy(EndianConverter.Convert(BitConverter.GetBytes(dbfhed.HeddreBytes), EndianConverter.Endian.Little), 0, bts, vp, 2);
            vp += 2;
            Buffer.BlockCopy(EndianConverter.Convert(BitConverter.GetBytes(dbfhed.RecordBytes), EndianConverter.Endian.Little), 0, bts, vp, 2);
            vp += 2;
            vp += 2;
            Buffer.BlockCopy(BitConverter.GetBytes((short)dbfhed.Tran), 0, bts, vp, 1);
            vp += 1;
            Buffer.BlockCopy(BitConverter.GetBytes((short)dbfhed.Cipher), 0, bts, vp, 1);
            vp += 1;
            vp += 12;
            Buffer.BlockCopy(BitConverter.GetBytes((short)dbfhed.MDX), 0, bts, vp, 1);
            vp += 1;
            Buffer.BlockCopy(BitConverter.GetBytes((short)dbfhed.LangDriver), 0, bts, vp, 1);
            vp += 1;
            vp += 2;

            foreach (var fl in dbfhed.FieldHed)
            {
                // Names are encoded as Shift_JIS and cut to 10 bytes; the 11th name byte stays
                // zero.
                ba = Encoding.GetEncoding("Shift_JIS").GetBytes(fl.FieldName);
                int l = ba.Length;
                if (10 < l)
                {
                    l = 10;
                }
                Buffer.BlockCopy(EndianConverter.Convert(ba, EndianConverter.Endian.Little), 0, bts, vp, l);
                vp += 10;
                vp += 1;
                // Descriptor layout: name at 0 to 10, type at 11, length at 16, decimal count at
                // 17, work ID at 20 and MDX flag at 31.
                Buffer.BlockCopy(BitConverter.GetBytes((short)fl.FieldType), 0, bts, vp, 1);
                vp += 1;
                vp += 4;
                Buffer.BlockCopy(BitConverter.GetBytes((short)fl.FieldLength), 0, bts, vp, 1);
                vp += 1;
                Buffer.BlockCopy(BitConverter.GetBytes((short)fl.DecimalLength), 0, bts, vp, 1);
                vp += 1;
                vp += 2;
                Buffer.BlockCopy(BitConverter.GetBytes((short)fl.WorkID), 0, bts, vp, 1);
                vp += 1;
                vp += 10;
                Buffer.BlockCopy(BitConverter.GetBytes((short)fl.MDX), 0, bts, vp, 1);
                vp += 1;
            }
            // At this point vp equals HeddreBytes - 1, the last byte of the buffer.
            bts[vp] = 0x0D;

            fsdbf.Write(bts, 0, bts.Length);

            foreach (ShapeObject shp in shps)
            {
                vp = 0;
                // Each record starts as all spaces; the first byte, left as a space, is the record
                // flag, and field bytes begin at offset 1.
                bts = Enumerable.Repeat((byte)0x20, (int)dbfhed.RecordBytes).ToArray();
                vp += 1;
                for (int i = 0; i < dbfhed.FieldHed.Count; i++)
                {
                    string sb = "";
                    int l;
                    // FieldType holds a character code; F and N are formatted as numbers, and all
                    // other types are copied as text.
                    char c = (char)dbfhed.FieldHed[i].FieldType;
                    switch (c) {
                        case 'F':
                        case 'N':
                            // With decimals, the value is rounded to exactly DecimalLength places,
                            // so 2 turns 3.14159 into 3.14; without decimals, it must parse as a
                            // whole number.
                            if (0 < dbfhed.FieldHed[i].DecimalLength)
                            {
                                sb = double.Parse(shp.Attr[i]).ToString("F" + dbfhed.FieldHed[i].DecimalLength);
                            }
                            else
                            {
                                sb = long.Parse(shp.Attr[i]).ToString();
                            }
                            break;
                        default:
                            sb = shp.Attr[i];
                            break;
                    }

                    ba = Encoding.GetEncoding("Shift_JIS").GetBytes(sb);
                    l = ba.Length;
                    // A value longer than its field keeps only its first FieldLength bytes.
                    if (dbfhed.FieldHed[i].FieldLength < l)
                    {
                        l = dbfhed.FieldHed[i].FieldLength;
                    }
                    // Copied to the right end of the field, so shorter values are padded on the
                    // left with spaces: "123" in an 8-byte field becomes five spaces, then 123.
                    Buffer.BlockCopy(EndianConverter.Convert(ba, EndianConverter.Endian.Little), 0, bts, vp + dbfhed.FieldHed[i].FieldLength - l, l);
                    vp += dbfhed.FieldHed[i].FieldLength;
                }

                fsdbf.Write(bts, 0, bts.Length);
            }

           return reval;
        }

        /// <summary>
        /// Main header values shared by the .shp and .shx headers; the lengths are in 16-bit words.
        /// </summary>
        class shpHedder
        {
            public int FileCode { get; set; }
            public uint FileLength { get; set; }
            public int Version { get; set; }
            public int ShapeType { get; set; }
            public double Xmin { get; set; }
            public double Ymin { get; set; }
            public double Xmax { get; set; }
            public double Ymax { get; set; }
            public double Zmin { get; set; }
            public double Zmax { get; set; }
            public double Mmin { get; set; }
            public double Mmax { get; set; }
        }

        /// <summary>
        /// Record number and content length (in words) that open every .shp record.
        /// </summary>
        class shpRecordHedder {
            public int RecordNo { get; set; }
            public int ContentsLength { get; set; }
        }

        /// <summary>
        /// Polyline record as serialised by shp2bytes; Parts holds the starting point index of each
        /// part.
        /// </summary>
        class shpPolyLine : shpRecordHedder {
            public Double Xmin { get; set; }
            public Double Ymin { get; set; }
            public Double Xmax { get; set; }
            public Double Ymax { get; set; }
            public int NumParts { get; set; }
            public int NumPoints { get; set; }
            public List<int>Parts { get; set; }
            public List<dPoint> Points { get; set; }
        }

        class shpPolyGon : shpRecordHedder
        {
            public Double Xmin { get; set; }
            public Double Ymin { get; set; }
            public Double Xmax { get; set; }
            public Double Ymax { get; set; }
            public int NumParts { get; set; }
            public int NumPoints { get; set; }
            public List<int> Parts { get; set; }
            public List<dPoint> Points { get; set; }
        }

        /// <summary>
        /// Index entry: record offset from the file start and content length, both in 16-bit words.
        /// </summary>
        class shxData {
            public int Offset { get; set; }
            public int ContentsLength { get; set; }
        }

        /// <summary>
        /// DBF header values, with lengths in bytes; dbfHedWrite rebuilds FieldHed from a
        /// dbfSetting on each call.
        /// </summary>
        class dbfHedder {

            public byte flug { get; set; }
            public byte year { get; set; }
            public byte month { get; set; }
            public byte date { get; set; }
            public int RecordCnt { get; set; }
            public ushort HeddreBytes { get; set; }
            public ushort RecordBytes { get; set; }
            public byte Tran { get; set; }
            public byte Cipher { get; set; }
            public byte MDX { get; set; }
            public byte LangDriver { get; set; }

            public List<dbfFieldHed> FieldHed { get; set; }
        }

        /// <summary>
        /// FieldType holds a single character code; FieldLength and DecimalLength are byte counts,
        /// so neither can exceed 255.
        /// </summary>
        class dbfFieldHed
        {
            public string FieldName { get; set; }
            public byte FieldType { get; set; }
            public byte FieldLength { get; set; }
            public byte DecimalLength { get; set; }
            public byte WorkID { get; set; }
            public byte MDX { get; set; }
        }

    }
}
