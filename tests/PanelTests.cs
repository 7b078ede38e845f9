/*
 * Drives the main window's panels as a user does: folder selection and format check in frmMain,
 * the format-check report and its editor, the map viewer, the contour drawer, and the contour, KML
 * and CSV-NetCDF report panels. Each test builds a fresh river folder with Samples.River and gets
 * a DataManager from the factory. It then hosts the panel on a shown form and reads results from
 * named controls, pumping messages while longer jobs finish.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ExtendTreeView.Folder;
using SinsuiTool.BuisinessLogic;
using SinsuiTool.BuisinessLogic.Entities;
using SinsuiTool.BuisinessLogic.Entities.Contour;
using SinsuiTool.Config;
using SinsuiTool.Graphic;
using SinsuiTool.Common;
using SinsuiTool.View;
using SinsuiTool.View.Control;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The jobs whose logic sits in the main window's panels, run as a user runs them.
    /// </summary>
    public class PanelTests
    {
        /// <summary>
        /// Finds the single control of that name among all descendants and casts it; a missing,
        /// duplicate or wrongly typed control fails the test.
        /// </summary>
        static T Find<T>(Control root, string name) where T : Control => (T)root.Controls.Find(name, true).Single();

        /// <summary>
        /// Polls the condition while running the message loop, so work posted back to the UI thread
        /// can complete; after 60 seconds it stops and the final assert fails the test.
        /// </summary>
        static void Pump(Func<bool> done)
        {
            var sw = Stopwatch.StartNew();
            while (!done() && sw.Elapsed.TotalSeconds < 60)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            Assert.True(done());
        }

        /// <summary>
        /// Docks the panel in a new 1000 by 700 form and shows it, so handles and layout exist
        /// before the panel is used; disposing the returned form also disposes the panel.
        /// </summary>
        static Form Host(Control panel)
        {
            var form = new Form { Width = 1000, Height = 700 };
            panel.Dock = DockStyle.Fill;
            form.Controls.Add(panel);
            form.Show();
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// Loads the configuration, lets the factory choose the manager for the folder through
        /// FileType.Auto, and sets the selected target folder to that same path.
        /// </summary>
        static DataManager Manager(string path)
        {
            TestUtil.LoadConfig();
            var m = DataManagerFactory.Factory(path, FileType.Auto);
            m.SelInfo = new SelectedInfo { TargetFolder = path };
            return m;
        }

        [Fact]
        public void FolderSelect_PickDetectAndDecideStartsTheFormatCheck()
        {
            TestUtil.LoadConfig();
            var river = Samples.River(TestUtil.NewFolder());
            using (var form = new frmMain())
            {
                form.Show();
                Find<Button>(form, "btnSelectFolder").PerformClick();
                Application.DoEvents();
                var select = Find<Control>(form, "pnlMain").Controls.OfType<ucFolderSelect>().Single();
                var tree = Find<Control>(select, "pnlFolderTree").Controls.OfType<FolderTreeView>().Single();

                // A CSV subfolder is not a supported layout, so the message says so and the decide
                // button stays disabled.
                tree.SelectNode(Path.Combine(river, "BP001", "BP001_CSV"));
                Assert.Equal("対応していないファイル／フォルダ構成です。", Find<TextBox>(select, "txtMessage").Text);
                Assert.False(Find<Button>(select, "btnDecideFolder").Enabled);

                // The river root is supported: the message changes, its files are listed and the
                // main window shows the path.
                tree.SelectNode(river);
                Assert.Equal(river, tree.SelectedNode.FullFolderPath);
                Assert.Equal("対応しているファイル／フォルダ構成です。", Find<TextBox>(select, "txtMessage").Text);
                Assert.Contains("BP001_00120.CSV", Find<TextBox>(select, "txtFileList").Text);
                Assert.Equal(river, Find<TextBox>(form, "txtSelectedFolder").Text);

                Find<Button>(select, "btnDecideFolder").PerformClick();

                var gis = Find<Button>(form, "btnConvertGis");
                // Waits up to 60 seconds for the GIS conversion button to become enabled before
                // reading the last report line.
                Pump(() => gis.Enabled);
                var report = Find<ListView>(form, "lstReport");
                Assert.Contains("(OK: 10 件、NG: 0 件)", report.Items.Cast<ListViewItem>().Last().SubItems[1].Text);
                Assert.Contains(river, File.ReadAllText(Path.Combine(Constant.DataFolder, "UserSettings.xml")));
            }
        }

        [Fact]
        public void FormatCheck_ReportOpensTheCsvAtTheLineAndSavesIt()
        {
            var river = Samples.River(TestUtil.NewFolder());
            var mesh = Path.Combine(river, "BP001", "BP001_CSV", "BP001_00060.CSV");
            // A negative depth in the second data row makes the check fail.
            var bad = Samples.Rows60[1].Replace(",0.800,", ",-0.800,");
            Samples.Write(mesh, Samples.MeshLines(Samples.Rows60[0], bad));
            var panel = new ucFormatCheck();
            using (Host(panel))
            {
                Assert.False(panel.Check(Manager(river)));

                var list = Find<ListView>(panel, "lstReport");
                // NgRow takes the first report row marked NG, and Open selects a row and calls the
                // double-click handler through reflection because the handler is not public.
                ListViewItem NgRow() => list.Items.Cast<ListViewItem>().First(i => i.SubItems[0].Text == "NG");
                void Open(ListViewItem r)
                {
                    r.Selected = true;
                    typeof(ucFormatCheck).GetMethod("lstReport_DoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(panel, new object[] { list, EventArgs.Empty });
                }
                var row = NgRow();
                Assert.Equal(new[] { mesh, "5", "3" }, row.SubItems.Cast<ListViewItem.ListViewSubItem>().Skip(2).Select(s => s.Text));
                Open(row);

                var editor = Find<TextBoxBase>(panel, "txtEditor");
                Assert.Equal(mesh, Find<TextBox>(panel, "txtEditorPath").Text);
                // The editor selects the reported line, and the selection may end with the CR of
                // its CRLF, so that CR is trimmed.
                Assert.Equal(bad, editor.SelectedText.TrimEnd('\r'));

                editor.Text = editor.Text.Replace(",-0.800,", ",0.800,");
                Find<Button>(panel, "btnSave").PerformClick();

                // Restoring the value and saving must write the file back in Shift_JIS, exactly as
                // the sample lines.
                Assert.Equal(Samples.MeshLines(Samples.Rows60), File.ReadAllLines(mesh, Samples.Sjis));
                Assert.True(panel.Check(Manager(river)));

                // the reported line is the last line of a file without a final newline
                File.WriteAllText(mesh, string.Join("\r\n", Samples.MeshLines(Samples.Rows60[0], bad)), Samples.Sjis);
                Assert.False(panel.Check(Manager(river)));
                Open(NgRow());
                Assert.Equal(bad, editor.SelectedText);
            }
        }

        [Fact]
        public void Viewer_DrawsBreakPointMaxAllAndContour()
        {
            var river = Samples.River(TestUtil.NewFolder());
            var maxall = Manager(Path.Combine(river, "MAXALL"));
            maxall.CheckFormat();
            // ToList runs the sequence that MakeContour returns, so its work is done before the
            // viewer is shown.
            maxall.MakeContour().ToList();
            var bp = Manager(Path.Combine(river, "BP001"));
            bp.CheckFormat();
            var viewer = new ucViewer();
            using (Host(viewer))
            {
                viewer.View(bp.SelInfo, bp);
                var picture = Find<PictureBox>(viewer, "pictureMap");
                var files = Find<ListBox>(viewer, "listTargetFiles");
                // The maximum file is listed first, then the timed files in the order given in
                // BREAK_POINT.CSV.
                Assert.Equal(new[] { "BP001_MAX.CSV", "BP001_00060.CSV", "BP001_00120.CSV" }, files.Items.Cast<object>().Select(o => o.ToString()));
                Assert.NotNull(picture.Image);

                var first = picture.Image;
                files.SelectedIndex = 2;
                // Selecting the third item shows its layer name from BREAK_POINT.CSV and draws a
                // new image.
                Assert.Equal("BP001_00120m", Find<TextBox>(viewer, "txtLayerName").Text);
                Assert.NotSame(first, picture.Image);
                Find<RadioButton>(viewer, "rdoViewTypeSpeed").Checked = true;
                Find<RadioButton>(viewer, "rdoScaleGlobal").Checked = true;
                // More than one sampled colour shows that meshes were drawn on the background.
                Assert.True(Colours(picture.Image).Count > 1);

                // Because the river has a MAXALL folder, the viewer also offers its mesh and
                // contour views while a breakpoint is shown.
                Assert.True(Find<RadioButton>(viewer, "rdoMaxAllMesh").Enabled);
                Find<RadioButton>(viewer, "rdoMaxAllMesh").Checked = true;
                Assert.NotNull(picture.Image);
                var contour = Find<RadioButton>(viewer, "rdoMaxAllContour");
                Assert.True(contour.Enabled);
                contour.Checked = true;
                Assert.True(Colours(picture.Image).Count > 1);

                viewer.View(maxall.SelInfo, maxall);
                // Viewing the MAXALL folder itself starts on the mesh view.
                Assert.True(Find<RadioButton>(viewer, "rdoMaxAllMesh").Checked);
                Assert.True(Colours(picture.Image).Count > 1);
            }
        }

        [Fact]
        public void ContourDrawer_FitsTheBoxAndDrawsAValueBelowTheLegend()
        {
            // a range a little wider than tall in a wide box; a contour below the only threshold
            var ll = new CoordinateEntity { Lon = 139.0, Lat = 35.0 };
            var ru = new CoordinateEntity { Lon = 139.11, Lat = 35.1 };
            var group = new ContourGroupEntity { GroupValue = 0.3 };
            group.Items.Add(new ContourItemEntity(0.3, ll));
            group.Items.Add(new ContourItemEntity(0.3, ru));
            var legends = new System.Collections.Generic.List<Legend> { new Legend(255, 0, 0, 255, 0.5) };
            using (var image = new ContourDrawer(ll, ru, new System.Drawing.Size(1000, 400), legends, new System.Collections.Generic.List<ContourGroupEntity> { group }).GetImage())
            {
                // GetImage must not throw, and the image must fit the requested box; the message
                // gives the actual size when it does not.
                Assert.True(image.Width <= 1000 && image.Height <= 400, $"{image.Width}x{image.Height}");
            }
        }

        /// <summary>
        /// Samples every fourth pixel in both directions and collects the ARGB values; copying into
        /// a Bitmap allows GetPixel on any Image.
        /// </summary>
        static System.Collections.Generic.HashSet<int> Colours(System.Drawing.Image image)
        {
            var set = new System.Collections.Generic.HashSet<int>();
            using (var bmp = new System.Drawing.Bitmap(image))
                for (int x = 0; x < bmp.Width; x += 4)
                    for (int y = 0; y < bmp.Height; y += 4)
                        set.Add(bmp.GetPixel(x, y).ToArgb());
            return set;
        }

        [Fact]
        public void ReportPanels_ShowTheResultsOfContourConvertAndCsvNetCdf()
        {
            var river = Samples.River(TestUtil.NewFolder());
            var maxall = Manager(Path.Combine(river, "MAXALL"));
            maxall.CheckFormat();

            var contour = new ucMakeContour();
            using (Host(contour))
            {
                contour.MakeContour(maxall);
                // Two contour files are expected for the MAXALL sample.
                Assert.EndsWith("========== コンターファイルを作成しました。 ( 2 件 ) ==========", Find<TextBox>(contour, "txtReport").Text);
            }

            var convert = new ucConvertData();
            using (Host(convert))
            {
                convert.ConvertKml(maxall);
                var text = Find<TextBox>(convert, "txtReport").Text;
                Assert.Contains("KMLデータへ変換しました。[" + maxall.FolderPath + "]", text);
                // The KML conversion of MAXALL must report two successes and no failures.
                Assert.EndsWith("(OK:2 件、NG: 0 件) ==========", text);
            }

            var bp = Manager(Path.Combine(river, "BP001"));
            bp.CheckFormat();
            var csvNc = new ucCsvNetCdfConvert();
            using (Host(csvNc))
            {
                csvNc.Convert(bp);
                Assert.Equal("========== データ変換が完了しました。 ==========", Find<TextBox>(csvNc, "txtReport").Text);
                Assert.True(File.Exists(Path.Combine(river, "BP001", "BP001.NC")));

                // A second manager opens the same breakpoint as NetCDF data.
                var nc = DataManagerFactory.Factory(Path.Combine(river, "BP001"), FileType.NetCDF);
                // The CSV folder is removed, so the reverse conversion must write it again.
                Directory.Delete(Path.Combine(river, "BP001", "BP001_CSV"), true);
                csvNc.Convert(nc);
                Assert.Equal("========== データ変換が完了しました。 ==========", Find<TextBox>(csvNc, "txtReport").Text);
                Assert.True(File.Exists(Path.Combine(river, "BP001", "BP001_CSV", "BP001_00060.CSV")));
            }
        }
    }
}
