/*
 * Main window of the flood-area conversion tool: a left column of buttons picks which work panel
 * fills the main area, and each button runs one step on the data of a chosen folder. Picking a
 * folder in the folder-select panel raises FolderSelected, which stores the DataManager, saves the
 * folder to user settings and runs the format check at once. Every later step reuses that manager
 * and the shared SelectedInfo, and runs its work on a pool thread through Task.Factory.StartNew,
 * so progress comes back to the UI thread through SetProgress. ChangeViewMode shows the matching
 * panel and uses one of the boolean maps below to decide which buttons stay enabled.
 */
using SinsuiTool.Common;
using SinsuiTool.BuisinessLogic;
using SinsuiTool.Event;
using SinsuiTool.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace SinsuiTool.View
{
  public partial class frmMain : Form
  {
    /// <summary>
    /// Matches SetProgress, so a pool thread can have it run on the UI thread through Invoke.
    /// </summary>
    protected delegate void SetProgressCallback(int value, string message);

    const bool On = true;
    const bool No = false;

    /// <summary>
    /// Each map holds nine flags in the same order as the buttons array built in Init: folder
    /// select, format check, CSV/NetCDF, viewer, contour, GIS, CAD, KML, batch. For example,
    /// MapInitialState turns on only folder select.
    /// </summary>
    static bool[] MapInitialState
      = new bool[] { On, No, No, No, No, No, No, No, No };
    /// <summary>
    /// All nine buttons are off while the folder-select panel is shown, so the next step starts
    /// only from that panel's FolderSelected event.
    /// </summary>
    static bool[] MapFolderSelect
      = new bool[] { No, No, No, No, No, No, No, No, No };
    static bool[] MapFormatUnchecked
      = new bool[] { On, On, No, No, No, No, No, No, No };
    /// <summary>
    /// The same flags as MapFormatUnchecked: NetCDF data that passes the check enables nothing more
    /// than folder select and format check.
    /// </summary>
    static bool[] MapFormatCheckNc
      = new bool[] { On, On, No, No, No, No, No, No, No };
    static bool[] MapFormatCheckedKasen
      = new bool[] { On, On, No, No, No, On, On, On, On };
    static bool[] MapFormatCheckedBreakpoint
      = new bool[] { On, On, No, On, No, On, On, On, On };
    static bool[] MapFormatCheckedMaxAll
      = new bool[] { On, On, No, On, On, On, On, On, On };
    /// <summary>
    /// Unlike the other checked CSV maps, the KML button (index 7) stays off for this data type.
    /// </summary>
    static bool[] MapFormatCheckedKensaku
      = new bool[] { On, On, No, No, No, On, On, No, On };
    static bool[] MapFormatCheckedDzone
      = new bool[] { On, On, No, No, On, On, On, On, On };

    static bool[] MapViewerBreakpoint
      = new bool[] { On, No, No, No, No, On, On, On, On };
    static bool[] MapViewerMaxAll
      = new bool[] { On, No, No, No, On, On, On, On, On };

    static bool[] MapMakeContour
      = new bool[] { On, No, No, On, On, On, On, No, On };
    static bool[] MapMakeContourNoView
      = new bool[] { On, No, No, No, On, On, On, On, On };

    /// <summary>
    /// Indexed in step with the Map arrays; ChangeButton reads map[i] for buttons[i], so both must
    /// keep the same length and order.
    /// </summary>
    System.Windows.Forms.Button[] buttons;

    /// <summary>
    /// Replaced by a new dictionary in InitMainPanel; each ViewMode key maps to exactly one panel.
    /// </summary>
    Dictionary<ViewMode, Control.ucMainPanelBase> panels
      = new Dictionary<ViewMode, Control.ucMainPanelBase>();
    /// <summary>
    /// Created once in Init and handed to the manager as SelInfo; it holds the chosen folder and
    /// the current ViewMode.
    /// </summary>
    SelectedInfo info;
    /// <summary>
    /// Stays null until a folder is decided; the button handlers that use it can be reached only
    /// after that, because MapInitialState enables folder select alone.
    /// </summary>
    DataManager manager;

    Control.ucFolderSelect ucFolderSelect1;
    Control.ucFormatCheck ucFormatCheck1;
    Control.ucCsvNetCdfConvert ucCsvNetCdfConvert1;
    Control.ucViewer ucViewer1;
    Control.ucMakeContour ucMakeContour1;
    Control.ucConvertData ucConvertData1;


    public frmMain()
    {
      InitializeComponent();
      Init();
    }

    /// <summary>
    /// Order matters: buttons and info must exist before ChangeViewMode, which reads
    /// info.TargetMode and indexes buttons. Any exception is logged and swallowed, so the form
    /// still opens.
    /// </summary>
    private void Init()
    {
      try
      {
        this.Text = "浸水想定区域図電子化ツール";
        this.Icon = Properties.Resources.sinsuitool16;

        buttons = new Button[]
        {
          btnSelectFolder, btnCheckFormat, btnCsvNetCDF, btnView, btnMakeContour,
          btnConvertGis, btnConvertCad, btnConvertKml, btnBatchConversion
        };

        btnCsvNetCDF.Text = GetButtonCaptionCsvNetCDF(null);

        info = new SelectedInfo();

        InitProgress();
        InitMainPanel();

        this.ChangeViewMode(info.TargetMode, DataType.None, false);
      }
      catch (Exception ex)
      {
        LogWriter.Log.Write(LoggerLib.LogLevel.Error, SinsuiTool.Utility.Util.GetCurrentMethodFullName(), ex);
        return;
      }
    }

    private void InitProgress()
    {
      this.toolStripProgressBar1.Value = 0;
      this.toolStripStatusLabel1.Text = string.Empty;
    }

    private void InitMainPanel()
    {
      this.ucFolderSelect1 = new Control.ucFolderSelect();
      this.ucFormatCheck1 = new Control.ucFormatCheck();
      this.ucCsvNetCdfConvert1 = new Control.ucCsvNetCdfConvert();
      this.ucViewer1 = new Control.ucViewer();
      this.ucMakeContour1 = new Control.ucMakeContour();
      this.ucConvertData1 = new Control.ucConvertData();


      this.panels = new Dictionary<ViewMode, Control.ucMainPanelBase>()
      {
        { ViewMode.FolderSelect, this.ucFolderSelect1 },
        { ViewMode.FormatCheck, this.ucFormatCheck1 },
        { ViewMode.CsvNetCdfConvert, this.ucCsvNetCdfConvert1 },
        { ViewMode.Viewer, this.ucViewer1 },
        { ViewMode.MakeContour, this.ucMakeContour1 },
        { ViewMode.DataConvert, this.ucConvertData1 },
      };

      // Adds every panel to pnlMain filling it; ChangePanel then leaves exactly one of them
      // visible.
      this.panels.Values.ToList().ForEach(p => SetMainPanelCommonStyle(p));

      this.ucFolderSelect1.FolderSelected += new Control.ucFolderSelect.FolderSelectedHandler(this.ucFolderSelect1_FolderSelected);
    }

    private void SetMainPanelCommonStyle(Control.ucMainPanelBase panel)
    {
      this.pnlMain.Controls.Add(panel);
      panel.Dock = DockStyle.Fill;
    }

    /// <summary>
    /// Shows the panel, sets the buttons, then records the mode in info.
    /// </summary>
    private void ChangeViewMode(ViewMode mode, DataType type, bool isChecked)
    {
      ChangePanel(mode);
      ChangeButton(mode, type, isChecked);

      info.TargetMode = mode;
    }

    private void ChangePanel(ViewMode mode)
    {
      foreach (var pair in panels)
      {
        if (pair.Key == mode)
        {
          pair.Value.Visible = true;
          // Moves focus into the panel that was just shown.
          pair.Value.Select();
        }
        else
        {
          pair.Value.Visible = false;
        }
      }
    }

    /// <summary>
    /// Picks one enable map from the mode and data type. It starts with MapInitialState, so any
    /// combination not listed (for example Viewer with CsvKasenCode, or a passed check on an
    /// unknown type) leaves only folder select enabled.
    /// </summary>
    private void ChangeButton(ViewMode mode, DataType type, bool isFormartCheckSuccess)
    {
      bool[] map = MapInitialState;

      switch (mode)
      {
        case ViewMode.None:
          map = MapInitialState;
          break;

        case ViewMode.FolderSelect:
          map = MapFolderSelect;
          break;

        case ViewMode.FormatCheck:
        case ViewMode.CsvNetCdfConvert:
        case ViewMode.MakeContour:
        case ViewMode.DataConvert:

          // Passing true here, as the button handlers do, reports a successful check. For example,
          // CsvBreakPoint then gives MapFormatCheckedBreakpoint, which turns the viewer and
          // contour buttons on.
          if (isFormartCheckSuccess)
          {
            if (type == DataType.CsvKasenCode)
            {
              map = MapFormatCheckedKasen;
            }
            else if (type == DataType.CsvBreakPoint)
            {
              map = MapFormatCheckedBreakpoint;
            }
            else if (type == DataType.CsvMaxAll)
            {
              map = MapFormatCheckedMaxAll;
            }
            else if (type == DataType.CsvKensaku)
            {
              map = MapFormatCheckedKensaku;
            }
            else if (type == DataType.CsvDzone)
            {
              map = MapFormatCheckedDzone;
            }
            else if (type == DataType.NcKasenCode || type == DataType.NcBreakPoint || type == DataType.NcMaxAll)
            {
              map = MapFormatCheckNc;
            }
          }
          else
          {
            map = MapFormatUnchecked;
          }
          break;

        case ViewMode.Viewer:
          if (type == DataType.CsvBreakPoint)
          {
            map = MapViewerBreakpoint;
          }
          else if (type == DataType.CsvMaxAll)
          {
            map = MapViewerMaxAll;
          }
          break;
      }

      for (int i = 0; i < this.buttons.Length; i++)
      {
        buttons[i].Enabled = map[i];
      }
    }

    /// <summary>
    /// Disables the three top-level panels rather than single buttons, so each button's own Enabled
    /// state from ChangeButton survives a run.
    /// </summary>
    private void SetProcessing(bool isProcessing)
    {
      if (isProcessing)
      {
        this.Cursor = Cursors.WaitCursor;
        SetActive(false);
      }
      else
      {
        SetActive(true);
        this.Cursor = Cursors.Default;
      }
    }

    /// <summary>
    /// Runs on worker threads through manager.SetProgress. If called off the UI thread, it calls
    /// itself again there through Invoke, which blocks the worker until the update is done.
    /// DoEvents lets the strip repaint while the UI thread is busy.
    /// </summary>
    private void SetProgress(int value, string msg)
    {
      if (this.statusStrip1.InvokeRequired)
      {
        this.Invoke(new SetProgressCallback(this.SetProgress), value, msg);
      }
      else
      {
        this.toolStripProgressBar1.Value = value;
        this.toolStripStatusLabel1.Text = msg;
        Application.DoEvents();
      }
    }

    private void SetActive(bool isActive)
    {
      this.pnlLeft.Enabled = isActive;
      this.pnlTop.Enabled = isActive;
      this.pnlMain.Enabled = isActive;
    }

    private void ShowErrorMessage(string msg, Exception ex)
    {
      Console.WriteLine(msg + " " + ex.ToString());
      MessageBox.Show(msg, "浸水想定区域図電子化ツール", MessageBoxButtons.OK, MessageBoxIcon.Error);
    }

    private void SetFolder(string folder)
    {
      this.txtSelectedFolder.Text = folder;
      info.TargetFolder = folder;

    }

    /// <summary>
    /// The first ChangeViewMode call with false shows the unchecked map while the check runs. The
    /// second call uses the bool that CheckAsync returns, so a failed check leaves only folder
    /// select and format check enabled. SelInfo is set here, before the check runs.
    /// </summary>
    private async Task CheckFormatAsync()
    {
      this.ChangeViewMode(ViewMode.FormatCheck, manager.SelectedDataType, false);
      manager.SelInfo = info;
      var cts = new CancellationTokenSource();
      // StartNew with a state object runs CheckAsync on a pool thread with manager as its argument
      // and returns its bool.
      bool ret = await Task<bool>.Factory.StartNew(this.ucFormatCheck1.CheckAsync, manager, cts.Token);
      this.ChangeViewMode(ViewMode.FormatCheck, manager.SelectedDataType, ret);
    }

    private async Task ConvertCsvNcAsync()
    {
      manager.SelInfo = info;
      var cts = new CancellationTokenSource();
      await Task.Factory.StartNew(this.ucCsvNetCdfConvert1.ConvertAsync, manager, cts.Token);
    }

    private async Task MakeContourAsync()
    {
      manager.SelInfo = info;
      var cts = new CancellationTokenSource();
      await Task.Factory.StartNew(this.ucMakeContour1.MakeContourAsync, manager, cts.Token);
    }

    /// <summary>
    /// SelInfo is not set here; the manager keeps the info object given to it earlier by
    /// CheckFormatAsync.
    /// </summary>
    private async Task ConvertGisAsync()
    {
      var cts = new CancellationTokenSource();
      await Task.Factory.StartNew(this.ucConvertData1.ConvertGisAsync, manager, cts.Token);
    }

    private async Task ConvertCadAsync()
    {
      var cts = new CancellationTokenSource();
      await Task.Factory.StartNew(this.ucConvertData1.ConvertCadAsync, manager, cts.Token);
    }

    private async Task ConvertKmlAsync()
    {
      var cts = new CancellationTokenSource();
      await Task.Factory.StartNew(this.ucConvertData1.ConvertKmlAsync, manager, cts.Token);
    }

    private async Task ConvertBatchAsync()
    {
      var cts = new CancellationTokenSource();
      await Task.Factory.StartNew(this.ucConvertData1.ConvertBatchAsync, manager, cts.Token);
    }

    /// <summary>
    /// With a null manager, or a file type other than CSV or NetCDF, the caption shows both
    /// directions. Otherwise it names the single direction the conversion will take.
    /// </summary>
    private string GetButtonCaptionCsvNetCDF(DataManager manager)
    {
      if (manager != null)
      {
        if (manager.TargetFileType == FileType.CSV)
        {
          return "CSV⇒NetCDF変換";
        }
        else if (manager.TargetFileType == FileType.NetCDF)
        {
          return "NetCDF⇒CSV変換";
        }
      }

      return "CSV⇔NetCDF変換";
    }

    /// <summary>
    /// Only fills in the last saved folder; no manager exists yet, so the form stays in its initial
    /// state.
    /// </summary>
    private void Form_Load(object sender, EventArgs e)
    {
      try
      {
        this.SetFolder(Config.UserSettings.Load(Constant.DataFolder).SelectedFolder);
      }
      catch (Exception ex)
      {
        LogWriter.Log.Write(LoggerLib.LogLevel.Error, SinsuiTool.Utility.Util.GetCurrentMethodFullName(), ex);
        ShowErrorMessage("エラーが発生しました。", ex);
      }
    }

    /// <summary>
    /// Resets the conversion caption to both directions, because the next folder may hold a
    /// different file type. The panel is redrawn from the folder shown in the text box.
    /// </summary>
    private void btnSelectFolder_Click(object sender, EventArgs e)
    {
      try
      {
        this.SetProcessing(true);
        this.btnCsvNetCDF.Text = GetButtonCaptionCsvNetCDF(null);
        this.ucFolderSelect1.Redraw(this.txtSelectedFolder.Text);
        this.ChangeViewMode(ViewMode.FolderSelect, DataType.None, false);
      }
      catch (Exception ex)
      {
        LogWriter.Log.Write(LoggerLib.LogLevel.Error, SinsuiTool.Utility.Util.GetCurrentMethodFullName(), ex);
        ShowErrorMessage("エラーが発生しました。", ex);
      }
      finally
      {
        this.SetProcessing(false);
      }
    }

    private async void btnCheckFormat_Click(object sender, EventArgs e)
    {
      try
      {
        this.SetProcessing(true);
        await CheckFormatAsync();
      }
      catch (Exception ex)
      {
        LogWriter.Log.Write(LoggerLib.LogLevel.Error, SinsuiTool.Utility.Util.GetCurrentMethodFullName(), ex);
        ShowErrorMessage("エラーが発生しました。", ex);
      }
      finally
      {
        this.SetProcessing(false);
      }
    }

    private async void btnCsvNetCDF_Click(object sender, EventArgs e)
    {
      try
      {
        this.SetProcessing(true);
        // Passes true so the buttons follow the data type found by the earlier check, not the
        // unchecked map.
        ChangeViewMode(ViewMode.CsvNetCdfConvert, manager.SelectedDataType, true);
        await ConvertCsvNcAsync();
      }
      catch (Exception ex)
      {
        LogWriter.Log.Write(LoggerLib.LogLevel.Error, SinsuiTool.Utility.Util.GetCurrentMethodFullName(), ex);
        ShowErrorMessage("エラーが発生しました。", ex);
      }
      finally
      {
        SetProcessing(false);
      }
    }

    private void btnView_Click(object sender, EventArgs e)
    {
      try
      {
        SetProcessing(true);
        // Runs synchronously on the UI thread. It comes before ChangeViewMode, so if View throws,
        // the mode and buttons stay as they were.
        this.ucViewer1.View(info, manager);
        ChangeViewMode(ViewMode.Viewer, manager.SelectedDataType, true);
      }
      catch (Exception ex)
      {
        LogWriter.Log.Write(LoggerLib.LogLevel.Error, SinsuiTool.Utility.Util.GetCurrentMethodFullName(), ex);
        ShowErrorMessage("エラーが発生しました。", ex);
      }
      finally
      {
        SetProcessing(false);
      }
    }

    private async void btnMakeContour_Click(object sender, EventArgs e)
    {
      try
      {
        SetProcessing(true);
        ChangeViewMode(ViewMode.MakeContour, manager.SelectedDataType, true);
        await MakeContourAsync();
      }
      catch (Exception ex)
      {
        LogWriter.Log.Write(LoggerLib.LogLevel.Error, SinsuiTool.Utility.Util.GetCurrentMethodFullName(), ex);
        ShowErrorMessage("エラーが発生しました。", ex);
      }
      finally
      {
        SetProcessing(false);
      }
    }

    private async void btnConvertGis_Click(object sender, EventArgs e)
    {
      try
      {
        SetProcessing(true);
        ChangeViewMode(ViewMode.DataConvert, manager.SelectedDataType, true);
        await ConvertGisAsync();
      }
      catch (Exception ex)
      {
        LogWriter.Log.Write(LoggerLib.LogLevel.Error, SinsuiTool.Utility.Util.GetCurrentMethodFullName(), ex);
        ShowErrorMessage("エラーが発生しました。", ex);
      }
      finally
      {
        SetProcessing(false);
      }
    }

    private async void btnConvertCad_Click(object sender, EventArgs e)
    {
      try
      {
        SetProcessing(true);
        ChangeViewMode(ViewMode.DataConvert, manager.SelectedDataType, true);
        await ConvertCadAsync();
      }
      catch (Exception ex)
      {
        LogWriter.Log.Write(LoggerLib.LogLevel.Error, SinsuiTool.Utility.Util.GetCurrentMethodFullName(), ex);
        ShowErrorMessage("エラーが発生しました。", ex);
      }
      finally
      {
        SetProcessing(false);
      }
    }

    private async void btnConvertKml_Click(object sender, EventArgs e)
    {
      try
      {
        SetProcessing(true);
        ChangeViewMode(ViewMode.DataConvert, manager.SelectedDataType, true);
        await ConvertKmlAsync();
      }
      catch (Exception ex)
      {
        LogWriter.Log.Write(LoggerLib.LogLevel.Error, SinsuiTool.Utility.Util.GetCurrentMethodFullName(), ex);
        ShowErrorMessage("エラーが発生しました。", ex);
      }
      finally
      {
        SetProcessing(false);
      }
    }

    private async void btnBatchConversion_Click(object sender, EventArgs e)
    {
      try
      {
        SetProcessing(true);
        ChangeViewMode(ViewMode.DataConvert, manager.SelectedDataType, true);
        await ConvertBatchAsync();
      }
      catch (Exception ex)
      {
        LogWriter.Log.Write(LoggerLib.LogLevel.Error, SinsuiTool.Utility.Util.GetCurrentMethodFullName(), ex);
        ShowErrorMessage("エラーが発生しました。", ex);
      }
      finally
      {
        SetProcessing(false);
      }
    }

    /// <summary>
    /// Only a Decided selection goes on. Any other type updates the folder text and leaves every
    /// button off, as MapFolderSelect set them.
    /// </summary>
    private async void ucFolderSelect1_FolderSelected(object sender, FolderSelectArgs e)
    {
      try
      {
        SetProcessing(true);
        this.SetFolder(e.SelectedFolder);

        if (e.Type == FolderSelectType.Decided)
        {
          this.manager = e.Manager;
          // Creates the settings folder before Save writes into it; the call does nothing if the
          // folder already exists.
          System.IO.Directory.CreateDirectory(Constant.DataFolder);
          new Config.UserSettings { SelectedFolder = e.SelectedFolder }.Save(Constant.DataFolder);
          // Hooks up progress reporting before the check starts, so the check's reports reach the
          // status strip.
          this.manager.SetProgress = this.SetProgress;
          btnCsvNetCDF.Text = GetButtonCaptionCsvNetCDF(manager);
          await CheckFormatAsync();
        }
      }
      catch (Exception ex)
      {
        LogWriter.Log.Write(LoggerLib.LogLevel.Error, SinsuiTool.Utility.Util.GetCurrentMethodFullName(), ex);
        ShowErrorMessage("エラーが発生しました。", ex);
      }
      finally
      {
        SetProcessing(false);
      }
    }

  }
}
