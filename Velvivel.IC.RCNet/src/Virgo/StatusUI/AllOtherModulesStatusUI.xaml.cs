/*
 * Builds and refreshes a WPF status panel for up to four slots of auxiliary modules (degassers,
 * MCS, MSM suppressors and peristaltic pumps) found on the instrument and its extension modules,
 * and turns context-menu commands into direct commands for the plug-in. The XAML supplies four
 * fixed slot areas whose elements start collapsed, while gridMain is filled in code with one
 * label, value and unit row per status item, bound to RuntimeHelper.RunTimeICModuleStatus through
 * the StatusPlugIn DataContext. The grid is built on the first CanExecute query that finds a
 * plug-in, and every CanExecute query also refreshes direction icons and menu items. After Loaded
 * subscribes to the runtime helper, each property change rewrites the pump rate cells and calls
 * InvalidateRequerySuggested, which drives the next CanExecute round. ModuleIndex, set by
 * right-clicking a slot, selects the module each command targets.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Agilent.RapidControl.Types;
using Agilent.RapidControl.UI.StatusInterfaces;
using Velvivel.IC.Control;
using Velvivel.IC.Control.Interfaces;
using Velvivel.IC.RCNet.Generic.ManualControlUI;
using Velvivel.IC.RCNet.Generic.StatusUI;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.PlugIn;
using Velvivel.IC.RCNet.Virgo.ManualControlUI;
using Velvivel.IC.RCNet.Virgo.Regeneration;

namespace Velvivel.IC.RCNet.Virgo.StatusUI
{
  /// <summary>
  /// Interaction logic for AllOtherModulesStatusUI.xaml
  /// </summary>
  public partial class AllOtherModulesStatusUI : UserControl, IRCUIStatusBaseEvents
  {
    /// <summary>
    /// Auto-step interval per slot, handed to the MSM dialog and read back after the dialog closes,
    /// so the last entry is offered again for that slot; sized for four slots and set to 10 each in
    /// InitializeStatusGui.
    /// </summary>
    private double[] autoStepInterval;
    /// <summary>
    /// Background of the row rectangles added by AddStatusParam; FillDefaultValues switches it to a
    /// darker shade before building the rows of extension modules, so base-instrument rows and
    /// extension rows differ, and the value is not set back afterwards.
    /// </summary>
    private Color color = Color.FromRgb(209, 215, 225);
    /// <summary>
    /// Next free row of gridMain; InitializeStatusGrid resets it to 0 and AddStatusParam advances
    /// it by one per status row.
    /// </summary>
    private int gridRow;
    /// <summary>
    /// Pump rate per slot, passed to the pump dialog and stored back after the dialog closes; four
    /// entries, each starting at 1.
    /// </summary>
    private int[] perPumpRate;

    /// <summary>
    /// InitializeStatusGui runs after InitializeComponent because it sets properties on the named
    /// XAML elements, which exist only once the markup has been loaded.
    /// </summary>
    public AllOtherModulesStatusUI()
    {
      InitializeComponent();
      InitializeStatusGui();
    }

    /// <summary>
    /// Both events start with a no-op handler, so they can be raised without a null check even when
    /// nobody has subscribed.
    /// </summary>
    public event DriverRequestEventHandler DriverRequest = delegate { };
    public event LogEntryEventHandler LogEntry = (message, data) => { };

    /// <summary>
    /// Magnitude of the displayed pump rate per slot, written by RuntimeHelperPropertyChanged and
    /// shown next to the direction icon by SwitchDirection; created with four entries.
    /// </summary>
    private int[] ActualRate { get; set; }

    /// <summary>
    /// Slot (0 to 3) that the commands address; set by the right-click handlers of the four module
    /// grids before the context menu opens, and used to index RunTimeICModuleStatus, perPumpRate
    /// and autoStepInterval.
    /// </summary>
    private int ModuleIndex { get; set; }

    /// <summary>
    /// Status initialisiert
    /// </summary>
    private bool StatusInitialized { get; set; }

    /// <summary>
    /// Ein neuer StatustextBlock wird aufgerufen.
    /// </summary>
    /// <param name="module"></param>
    /// <param name="index"></param>
    private void AddStatusParam(InstrumentsInstrumentModulesModule module, int index, string objectName, string format, string unit, bool replace = false, bool binding = true, string moduleName = "", string name = "", string value = "")
    {
      // Default label, e.g. module "Degasser" at index 0 with "State" gives "Degasser 1 State";
      // every call in CreateModuleStatus passes replace, so the given name is shown instead.
      string textBlockText = string.Format("{0} {1} {2}", module.Name, index + 1, objectName);
      if (replace)
      {
        textBlockText = name;
      }
      // The path is relative to the DataContext (the StatusPlugIn), so it resolves through its
      // RuntimeHelper property; with replace the property prefix is moduleName, e.g. Suppressor
      // offset 0 with moduleName "MSM" and "LastStepping" gives
      // RuntimeHelper.RunTimeICModuleStatus[0].MSMLastStepping.
      string bindingPath = string.Format("RuntimeHelper.RunTimeICModuleStatus[{0}].{1}{2}", index, module.Name, objectName);
      if (replace)
      {
        bindingPath = string.Format("RuntimeHelper.RunTimeICModuleStatus[{0}].{1}{2}", index, moduleName, objectName);
      }
      // With binding false the value cell shows the static value text instead, as the pump rate
      // row does with "N/A".
      if (!binding)
      {
        bindingPath = string.Empty;
      }
      // Rows have a fixed height of 18 px; the rectangle spans all seven columns as the row
      // background, and label, value and unit go into columns 1, 3 and 5 between the spacer
      // columns set up by InitializeStatusGrid.
      gridMain.RowDefinitions.Add(new RowDefinition { MinHeight = 0, Height = new GridLength(18) });
      AddStatusRectangle(gridRow, 0, color);
      AddStatusTextBlock("", textBlockText, "", "", gridRow, 1, 170, TextAlignment.Left);
      // The value cell is named moduleName + index + objectName + "Value", e.g.
      // "PeristalticMSM0RateValue"; UpdateMSMRateStatus finds the rate cell by exactly this name,
      // so both formats must stay in step. The name uses moduleName even when replace is false.
      AddStatusTextBlock(string.Format("{0}{1}{2}Value", moduleName, index, objectName), value, bindingPath, format, gridRow, 3, 85, TextAlignment.Right);
      AddStatusTextBlock("", unit, "", "", gridRow, 5, 60, TextAlignment.Left);
      // Rows are appended in call order, so the order of AddStatusParam calls in
      // CreateModuleStatus decides the layout from top to bottom.
      gridRow++;
    }

    /// <summary>
    /// Bereitet die Darstellung des Statusrectangle Grid
    /// </summary>
    /// <param name="row"></param>
    /// <param name="column"></param>
    private void AddStatusRectangle(int row, int column, Color brushColor)
    {
      // The width is taken from gridMain's Width at the moment the row is created and is not
      // updated on later resizes.
      var myRectangle = new System.Windows.Shapes.Rectangle
                          {
                            Fill = new SolidColorBrush(brushColor),
                            Width = gridMain.Width - 2
                          };
      Grid.SetRow(myRectangle, row);
      Grid.SetRowSpan(myRectangle, 1);
      Grid.SetColumn(myRectangle, column);
      Grid.SetColumnSpan(myRectangle, 7);

      gridMain.Children.Add(myRectangle);
    }

    /// <summary>
    /// Bereitet die Darstellung des Statustextfeld
    /// </summary>
    /// <param name="name"></param>
    /// <param name="text"></param>
    /// <param name="bindingPath"></param>
    /// <param name="bindingFormat"></param>
    /// <param name="row"></param>
    /// <param name="column"></param>
    /// <param name="width"></param>
    /// <param name="textAlignment"></param>
    private void AddStatusTextBlock(string name, string text, string bindingPath, string bindingFormat, int row, int column, int width, TextAlignment textAlignment)
    {
      // StatusTextBlock is placed and bound as a TextBlock; FillDefaultStatus later finds these
      // cells by type to pass on the initialized flag, and UpdateMSMRateStatus finds them by name.
      var textBlock = new StatusTextBlock
      {
        Name = name,
        VerticalAlignment = VerticalAlignment.Center,
        TextAlignment = textAlignment,
        FontSize = 12,
        Width = width
      };

      // An empty path means fixed text (labels, units and unbound values); otherwise the text
      // follows the source through a one-way binding and the text argument is ignored.
      if (string.IsNullOrEmpty(bindingPath))
      {
        textBlock.Text = text;
      }
      else
      {
        // StringFormat applies the numeric format of the row, e.g. "F1" shows a bound 12.34 as
        // "12.3" and "F0" shows it as "12".
        BindingBase textBinding = new Binding(bindingPath) { StringFormat = bindingFormat, Mode = BindingMode.OneWay };
        textBlock.SetBinding(TextBlock.TextProperty, textBinding);
      }

      Grid.SetRow(textBlock, row);
      Grid.SetRowSpan(textBlock, 1);
      Grid.SetColumn(textBlock, column);
      Grid.SetColumnSpan(textBlock, 1);

      gridMain.Children.Add(textBlock);
    }

    /// <summary>
    /// Command binding if the command can be executed or not.
    /// each command binding contains two executions only:
    /// execution 1 is test if the command can be executed.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void CommandBindingCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
      // WPF calls this whenever command state is requeried, e.g. after InvalidateRequerySuggested
      // in RuntimeHelperPropertyChanged, so it also serves as the recurring UI refresh; without a
      // StatusPlugIn DataContext and a RuntimeHelper it returns with CanExecute left false.
      var plugIn = DataContext as StatusPlugIn;
      if (plugIn == null)
      {
        return;
      }
      var runtimeHelper = plugIn.RuntimeHelper as RuntimeHelper;
      if (runtimeHelper == null)
      {
        return;
      }
      // The grid is built once, on the first query in which the plug-in is available, because the
      // module lists come from the plug-in's configuration.
      if (!StatusInitialized)
      {
        FillDefaultValues();
      }
      // Pushes the runtime helper's initialized flag into the value cells; FillDefaultStatus
      // returns at once when the flag has not changed.
      FillDefaultStatus(runtimeHelper.IsInitialized);
      // Refreshes each slot's icons and menu items from the runtime status; the list position is
      // treated as the slot number 0 to 3.
      for (int i = 0; i < runtimeHelper.RunTimeICModuleStatus.Count; i++)
      {
        if (runtimeHelper.RunTimeICModuleStatus[i].PeristalticMSMDirection != null)
        {
          UpdatePeristalticMsmDirection(i, runtimeHelper.RunTimeICModuleStatus[i].PeristalticMSMDirection);
        }
        // A stopped pump overrides any reported direction with "", which collapses both direction
        // icons and the rate text.
        if (runtimeHelper.RunTimeICModuleStatus[i].PeristalticPumpOnOffState == PeristalticPumpState.off)
        {
          UpdatePeristalticMsmDirection(i, "");
        }
        UpdateDegasserState(runtimeHelper.RunTimeICModuleStatus[i].DegasserState, i);
        UpdateMCSState(runtimeHelper.RunTimeICModuleStatus[i].MCSState, i);
      }
      //Peristaltic Pump On
      if (e.Command == CommandLibrary.CommandPeristalticPumpOn)
      {
        // Each block matches one command, and a command not listed leaves CanExecute false. The
        // state-dependent checks read the status entry at ModuleIndex, so the status list must
        // have an entry for the slot last right-clicked.
        e.CanExecute = runtimeHelper.IsControlAllowed;
      }
      //Peristaltic Pump Off
      if (e.Command == CommandLibrary.CommandPeristalticPumpOff)
      {
        // Pump off is offered only when control is allowed and that slot's pump reports on; pump
        // on checks control permission only.
        e.CanExecute = runtimeHelper.IsControlAllowed &&
                       (runtimeHelper.RunTimeICModuleStatus[ModuleIndex].PeristalticPumpOnOffState ==
                        PeristalticPumpState.on);
      }
      //Auto Step Time
      if (e.Command == CommandLibrary.CommandMSMAutoStepTime)
      {
        e.CanExecute = runtimeHelper.IsControlAllowed;
      }
      //Auto Step Interval Off
      if (e.Command == CommandLibrary.CommandMSMAutoStepOff)
      {
        // Auto-step off is offered only while the slot reports auto step "on", compared as a
        // string.
        e.CanExecute = runtimeHelper.IsControlAllowed &&
                       (runtimeHelper.RunTimeICModuleStatus[ModuleIndex].MSMAutoStepState == "on");
      }
      //Manual Step
      if (e.Command == CommandLibrary.CommandMSMStepManual)
      {
        e.CanExecute = runtimeHelper.IsControlAllowed;
      }
      //Degasser On
      if (e.Command == CommandLibrary.CommandDegasserOn)
      {
        // Degasser and MCS commands are offered only for the opposite state, so a reported state
        // other than "on" or "off" disables both the on and the off command.
        e.CanExecute = runtimeHelper.IsControlAllowed && (runtimeHelper.RunTimeICModuleStatus[ModuleIndex].DegasserState == "off");
      }
      //Degasser Off
      if (e.Command == CommandLibrary.CommandDegasserOff)
      {
        e.CanExecute = runtimeHelper.IsControlAllowed && (runtimeHelper.RunTimeICModuleStatus[ModuleIndex].DegasserState == "on");
      }
      //MCS On
      if (e.Command == CommandLibrary.CommandMCSOn)
      {
        e.CanExecute = runtimeHelper.IsControlAllowed && (runtimeHelper.RunTimeICModuleStatus[ModuleIndex].MCSState == "off");
      }
      //MCS Off
      if (e.Command == CommandLibrary.CommandMCSOff)
      {
        e.CanExecute = runtimeHelper.IsControlAllowed && (runtimeHelper.RunTimeICModuleStatus[ModuleIndex].MCSState == "on");
      }
    }

    /// <summary>
    /// Command binding for execution the command.
    /// each command binding contains two executions only:
    /// execution 2 actions if the command is executed.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void CommandBindingExecuted(object sender, ExecutedRoutedEventArgs e)
    {
      //Peristaltic Pump On
      if (e.Command == CommandLibrary.CommandPeristalticPumpOn)
      {
        // Opens the pump dialog with the same DataContext and the rate last used for this slot.
        var control = new PeristalticPumpManualControlUI(DataContext);
        var controlContainer = new ManualControlContainer(control);
        control.ParentWindow = controlContainer;

        control.ModuleIndex = ModuleIndex;
        control.Rate = perPumpRate[ModuleIndex];

        //Open a container and reference the current status ui control
        var p = control.TranslatePoint(new Point(0, 0), this);
        controlContainer.Width = 480;
        controlContainer.Height = 300;
        controlContainer.Left = p.X;
        controlContainer.Top = p.Y;
        controlContainer.ResizeMode = ResizeMode.NoResize;
        controlContainer.WindowStartupLocation = WindowStartupLocation.CenterScreen;
        // ShowDialog blocks until the dialog closes; only then is the rate read back, so the value
        // left in the dialog is offered again next time for this slot.
        controlContainer.ShowDialog();
        perPumpRate[ModuleIndex] = control.Rate;
      }
      //Peristaltic Pump Off
      if (e.Command == CommandLibrary.CommandPeristalticPumpOff)
      {
        // Sends a pump-off command directly; switching the pump on goes through the dialog above.
        PeristalticPumpOnOff();
      }
      //MSM Auto Step Set Time
      if (e.Command == CommandLibrary.CommandMSMAutoStepTime)
      {
        // Same pattern as the pump dialog, with the slot's auto-step interval instead of the rate.
        var control = new MSMManualControlUI(DataContext);
        var controlContainer = new ManualControlContainer(control);
        control.ParentWindow = controlContainer;

        control.ModuleIndex = ModuleIndex;
        control.AutoStepInterval = autoStepInterval[ModuleIndex];

        //Open a container and reference the current status ui control
        var p = control.TranslatePoint(new Point(0, 0), this);
        controlContainer.Width = 480;
        controlContainer.Height = 300;
        controlContainer.Left = p.X;
        controlContainer.Top = p.Y;
        controlContainer.ResizeMode = ResizeMode.NoResize;
        controlContainer.WindowStartupLocation = WindowStartupLocation.CenterScreen;
        controlContainer.ShowDialog();
        // Read back after the modal dialog closes, so the next opening starts from the last
        // entered interval.
        autoStepInterval[ModuleIndex] = control.AutoStepInterval;
      }
      //MSM Auto Step Off
      if (e.Command == CommandLibrary.CommandMSMAutoStepOff)
      {
        MSMAutoStepOff();
      }
      //MSM Manual Step
      if (e.Command == CommandLibrary.CommandMSMStepManual)
      {
        MSMStepManual();
      }
      //Degasser On
      if (e.Command == CommandLibrary.CommandDegasserOn)
      {
        // The OnOff value travels as an enum parameter inside the DirectCommand built by
        // DegasserOnOff.
        DegasserOnOff(OnOff.On);
      }
      //Degasser Off
      if (e.Command == CommandLibrary.CommandDegasserOff)
      {
        DegasserOnOff(OnOff.Off);
      }
      //MCS On
      if (e.Command == CommandLibrary.CommandMCSOn)
      {
        MCSOnOff(OnOff.On);
      }
      //MCS Off
      if (e.Command == CommandLibrary.CommandMCSOff)
      {
        MCSOnOff(OnOff.Off);
      }
    }

    /// <summary>
    /// Erzeugt die Statusanzeigen für die Module einer Liste
    /// </summary>
    /// <param name="moduleList">Module (Degasser, Co2Suppressor, Suppressor, PerPump)</param>
    /// <param name="offsets">Laufende Indizes je Modulart</param>
    private void CreateModuleStatus(List<InstrumentsInstrumentModulesModule> moduleList, int degassersCount, int co2SuppressorsCount, ref Offsets offsets)
    {
      // Each module kind has its own running offset; offsets is passed by reference so numbering
      // continues across the base instrument and all extension modules, e.g. one degasser on each
      // gives "Degasser 1 state" in slot 0 and "Degasser 2 state" in slot 1.
      foreach (var module in moduleList.FindAll(mod => mod.Name == "Degasser"))
      {
        // degassersCount is the total over all instruments; ShowDegassers puts the slot number
        // into the menu headers only when more than one degasser exists.
        ShowDegassers(offsets.Degasser, degassersCount);
        AddStatusParam(module, offsets.Degasser, "State", "", "", replace: true, binding: true, moduleName: "Degasser",
          name: string.Format("Degasser {0} state", offsets.Degasser + 1));
        offsets.Degasser++;
      }
      // Co2Suppressor modules are shown under the name MCS and bind to the MCS-prefixed status
      // properties.
      foreach (var module in moduleList.FindAll(mod => mod.Name == "Co2Suppressor"))
      {
        ShowCo2Suppressors(offsets.Co2Suppressor, co2SuppressorsCount);
        AddStatusParam(module, offsets.Co2Suppressor, "State", "", "", replace: true, binding: true, moduleName: "MCS",
          name: string.Format("MCS {0} state", offsets.Co2Suppressor + 1));
        offsets.Co2Suppressor++;
      }
      foreach (var module in moduleList.FindAll(mod => mod.Name == "Suppressor"))
      {
        // The return value is not used; the call writes the "M" label into the slot's regeneration
        // text block when this MSM is active in the regeneration setup.
        IsPartOfRegeneration(offsets.Suppressor);
        // Formatted with F1 and followed by the unit cell " min", so a bound 12.34 reads "12.3"
        // next to "min".
        AddStatusParam(module, offsets.Suppressor, "LastStepping", "F1", " min", replace: true, binding: true,
          moduleName: "MSM", name: string.Format("MSM {0} time since last step", offsets.Suppressor + 1));
        offsets.Suppressor++;
      }
      foreach (var module in moduleList.FindAll(mod => mod.Name == "PerPump"))
      {
        // Each pump adds two rows: a bound state row and a rate row that starts as "N/A" and is
        // later filled by name through UpdateMSMRateStatus.
        ShowPeristalticPumps(offsets.PeristalticPump);
        AddStatusParam(module, offsets.PeristalticPump, "State", "F0", "", replace: true, binding: true,
          moduleName: "PeristalticMSM", name: string.Format("Peristaltic pump {0} state", offsets.PeristalticPump + 1));
        AddStatusParam(module, offsets.PeristalticPump, "Rate", "F0", "", replace: true, binding: false,
          moduleName: "PeristalticMSM", name: string.Format("Peristaltic pump {0} rate", offsets.PeristalticPump + 1), value: "N/A");
        offsets.PeristalticPump++;
      }
    }

    /// <summary>
    /// Baut die Statusanzeigen für das Gerät und seine Erweiterungsmodule auf
    /// </summary>
    private void FillDefaultValues()
    {
      // Runs only from CommandBindingCanExecute while StatusInitialized is false; without a
      // StatusPlugIn it returns and leaves the flag unset, so a later query tries again.
      var plugIn = DataContext as StatusPlugIn;
      if (plugIn == null)
      {
        return;
      }
      // Clears any earlier rows and children and sets up the seven columns before rows are
      // appended.
      InitializeStatusGrid();
      // Totals are taken up front, across the base instrument and its extensions, so each Show
      // method already knows whether to number menu headers while slots are still being created.
      int degassersCount = GetModuleCount(plugIn, "Degasser");
      int co2SuppressorCount = GetModuleCount(plugIn, "Co2Suppressor");
      var offsets = new Offsets();
      // Base instrument first, then each extension module in configuration order; because offsets
      // is shared, an extension's modules take the slots after those of the base instrument.
      CreateModuleStatus(plugIn.InstrumentsInstrument.Modules.Module, degassersCount, co2SuppressorCount, ref offsets);
      foreach (InstrumentExtensionModule emod in ((DeviceHeaderInformation)plugIn.DeviceHeaderInformation).ConfigurationObject.Instrument.ExtensionModules)
      {
        // Set inside the loop, so every extension row uses the darker shade; with no extension
        // modules all rows keep the initial colour.
        color = Color.FromRgb(171, 177, 195);
        // The extension's module list is looked up by its firmware reply type.
        var instrument = InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(emod.FirmwareReplyType);
        CreateModuleStatus(instrument.Modules.Module, degassersCount, co2SuppressorCount, ref offsets);
      }
      // Set after both passes, so later CanExecute queries skip the rebuild.
      StatusInitialized = true;
    }

    /// <summary>
    /// Counts modules with exactly this name on the base instrument plus every extension, e.g. two
    /// degassers on the base and one on an extension give 3; a null DataContext gives 0.
    /// </summary>
    private int GetModuleCount(StatusPlugIn dataContext, string moduleName)
    {
      if (dataContext == null)
      {
        return 0;
      }
      int count = dataContext.InstrumentsInstrument.Modules.Module.FindAll(mod => mod.Name == moduleName).Count;
      foreach (InstrumentExtensionModule emod in ((DeviceHeaderInformation)dataContext.DeviceHeaderInformation).ConfigurationObject.Instrument.ExtensionModules)
      {
        var instrument = InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(emod.FirmwareReplyType);
        count += instrument.Modules.Module.FindAll(mod => mod.Name == moduleName).Count;
      }
      return count;
    }

    private void GridModule_1_OnMouseRightButtonDown(object sender, MouseButtonEventArgs e)
    {
      // Right-click selects slot 0 so that the context-menu commands that follow act on it; the
      // other three handlers do the same for slots 1 to 3.
      ModuleIndex = 0;
    }

    private void GridModule_2_OnMouseRightButtonDown(object sender, MouseButtonEventArgs e)
    {
      ModuleIndex = 1;
    }

    private void GridModule_3_OnMouseRightButtonDown(object sender, MouseButtonEventArgs e)
    {
      ModuleIndex = 2;
    }

    private void GridModule_4_OnMouseRightButtonDown(object sender, MouseButtonEventArgs e)
    {
      ModuleIndex = 3;
    }

    /// <summary>
    /// Graphische Oberfläche initialisieren: Grid Spalten und Zeilen löschen.
    /// </summary>
    private void InitializeStatusGrid()
    {
      // The layout has three content columns (label, value, unit at 1, 3 and 5) separated by fixed
      // spacers at 0, 2, 4 and 6; AddStatusParam and AddStatusRectangle rely on these column
      // numbers.
      gridRow = 0;
      gridMain.ColumnDefinitions.Clear();
      gridMain.RowDefinitions.Clear();
      gridMain.Children.Clear();
      gridMain.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2) });
      gridMain.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto, MinWidth = 95 });
      gridMain.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(12) });
      gridMain.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto, MinWidth = 7 });
      gridMain.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2) });
      gridMain.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto, MinWidth = 6.29 });
      gridMain.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2) });
    }

    /// <summary>
    /// Initialisierung des Status z.B. wenn das Projekt geladen wird und nicht verbunden ist.
    /// </summary>
    private void InitializeStatusGui()
    {
      // Starts as true, so a first FillDefaultStatus call with false is a change and reaches the
      // value cells, while a first call with true changes nothing.
      IsInstrumentInitialized = true;

      ActualRate = new int[4];

      // Any rows declared in XAML are set to zero height; InitializeStatusGrid later clears and
      // rebuilds the row set.
      foreach (RowDefinition row in gridMain.RowDefinitions)
      {
        row.Height = new GridLength(0);
      }
      // All four slots start collapsed with their menu items hidden; the Show methods called from
      // FillDefaultValues make visible only slots that have modules, and the Update methods toggle
      // the on/off items afterwards.
      gridModule_1.Visibility = Visibility.Collapsed;
      StatusUIContextMenu_1.Visibility = Visibility.Collapsed;
      MenuItemPeristalticPumpOn_1.Visibility = Visibility.Hidden;
      MenuItemPeristalticPumpOff_1.Visibility = Visibility.Hidden;
      MenuItemMSMStep_1.Visibility = Visibility.Hidden;
      MenuItemMSMAutoStep_1.Visibility = Visibility.Hidden;
      MenuItemMSMAutoStepOff_1.Visibility = Visibility.Hidden;
      MenuItemDegasserOn_1.Visibility = Visibility.Hidden;
      MenuItemDegasserOff_1.Visibility = Visibility.Hidden;
      MenuItemMCSOn_1.Visibility = Visibility.Hidden;
      MenuItemMCSOff_1.Visibility = Visibility.Hidden;
      PeristalticPump_1.Visibility = Visibility.Collapsed;
      PeristalticPump_1_B.Visibility = Visibility.Collapsed;
      PeristalticPump_1_F.Visibility = Visibility.Collapsed;
      PeristalticPump_1_rate.Visibility = Visibility.Collapsed;
      gridMSM_1.Visibility = Visibility.Collapsed;
      MSM_1_lastStep.Visibility = Visibility.Collapsed;
      MSM_1_lastStep_unit.Visibility = Visibility.Collapsed;
      MSM_1_lastStep_label.Visibility = Visibility.Collapsed;

      gridModule_2.Visibility = Visibility.Collapsed;
      StatusUIContextMenu_2.Visibility = Visibility.Collapsed;
      MenuItemPeristalticPumpOn_2.Visibility = Visibility.Hidden;
      MenuItemPeristalticPumpOff_2.Visibility = Visibility.Hidden;
      MenuItemMSMStep_2.Visibility = Visibility.Hidden;
      MenuItemMSMAutoStep_2.Visibility = Visibility.Hidden;
      MenuItemMSMAutoStepOff_2.Visibility = Visibility.Hidden;
      MenuItemDegasserOn_2.Visibility = Visibility.Hidden;
      MenuItemDegasserOff_2.Visibility = Visibility.Hidden;
      MenuItemMCSOn_2.Visibility = Visibility.Hidden;
      MenuItemMCSOff_2.Visibility = Visibility.Hidden;
      PeristalticPump_2.Visibility = Visibility.Collapsed;
      PeristalticPump_2_B.Visibility = Visibility.Collapsed;
      PeristalticPump_2_F.Visibility = Visibility.Collapsed;
      PeristalticPump_2_rate.Visibility = Visibility.Collapsed;
      gridMSM_2.Visibility = Visibility.Collapsed;
      MSM_2_lastStep.Visibility = Visibility.Collapsed;
      MSM_2_lastStep_unit.Visibility = Visibility.Collapsed;
      MSM_2_lastStep_label.Visibility = Visibility.Collapsed;

      gridModule_3.Visibility = Visibility.Collapsed;
      StatusUIContextMenu_3.Visibility = Visibility.Collapsed;
      MenuItemPeristalticPumpOn_3.Visibility = Visibility.Hidden;
      MenuItemPeristalticPumpOff_3.Visibility = Visibility.Hidden;
      MenuItemMSMStep_3.Visibility = Visibility.Hidden;
      MenuItemMSMAutoStep_3.Visibility = Visibility.Hidden;
      MenuItemMSMAutoStepOff_3.Visibility = Visibility.Hidden;
      MenuItemDegasserOn_3.Visibility = Visibility.Hidden;
      MenuItemDegasserOff_3.Visibility = Visibility.Hidden;
      MenuItemMCSOn_3.Visibility = Visibility.Hidden;
      MenuItemMCSOff_3.Visibility = Visibility.Hidden;
      PeristalticPump_3.Visibility = Visibility.Collapsed;
      PeristalticPump_3_B.Visibility = Visibility.Collapsed;
      PeristalticPump_3_F.Visibility = Visibility.Collapsed;
      PeristalticPump_3_rate.Visibility = Visibility.Collapsed;
      gridMSM_3.Visibility = Visibility.Collapsed;
      MSM_3_lastStep.Visibility = Visibility.Collapsed;
      MSM_3_lastStep_unit.Visibility = Visibility.Collapsed;
      MSM_3_lastStep_label.Visibility = Visibility.Collapsed;

      gridModule_4.Visibility = Visibility.Collapsed;
      StatusUIContextMenu_4.Visibility = Visibility.Collapsed;
      MenuItemPeristalticPumpOn_4.Visibility = Visibility.Hidden;
      MenuItemPeristalticPumpOff_4.Visibility = Visibility.Hidden;
      MenuItemMSMStep_4.Visibility = Visibility.Hidden;
      MenuItemMSMAutoStep_4.Visibility = Visibility.Hidden;
      MenuItemMSMAutoStepOff_4.Visibility = Visibility.Hidden;
      MenuItemDegasserOn_4.Visibility = Visibility.Hidden;
      MenuItemDegasserOff_4.Visibility = Visibility.Hidden;
      MenuItemMCSOn_4.Visibility = Visibility.Hidden;
      MenuItemMCSOff_4.Visibility = Visibility.Hidden;
      PeristalticPump_4.Visibility = Visibility.Collapsed;
      PeristalticPump_4_B.Visibility = Visibility.Collapsed;
      PeristalticPump_4_F.Visibility = Visibility.Collapsed;
      PeristalticPump_4_rate.Visibility = Visibility.Collapsed;
      gridMSM_4.Visibility = Visibility.Collapsed;
      MSM_4_lastStep.Visibility = Visibility.Collapsed;
      MSM_4_lastStep_unit.Visibility = Visibility.Collapsed;
      MSM_4_lastStep_label.Visibility = Visibility.Collapsed;

      // Defaults offered by the dialogs until other values are entered: interval 10 and rate 1 for
      // each slot.
      autoStepInterval = new double[4];
      autoStepInterval[0] = 10;
      autoStepInterval[1] = 10;
      autoStepInterval[2] = 10;
      autoStepInterval[3] = 10;

      perPumpRate = new int[4];
      perPumpRate[0] = 1;
      perPumpRate[1] = 1;
      perPumpRate[2] = 1;
      perPumpRate[3] = 1;
    }

    /// <summary>
    /// Automatisches Schalten des MSM wird ausgeschaltet.
    /// </summary>
    private void MSMAutoStepOff()
    {
      // Without a StatusPlugIn DataContext nothing is sent.
      var plugIn = DataContext as StatusPlugIn;
      if (plugIn == null)
      {
        return;
      }
      // Auto-step off carries no parameters; only the command id and ModuleIndex select what the
      // command does.
      var command = new DirectCommand(
                                      Guid.Empty, ControlIF.DirectControlCmdMSMAutoStepOff, 0, ModuleIndex,
                                      new List<CommandParam>());
      // Every direct command in this control, not only the on/off switches, is sent through
      // TurnModuleOnOff.
      plugIn.TurnModuleOnOff(command);
    }

    /// <summary>
    /// Check if MSM is part of suppression rep.
    /// </summary>
    /// <returns></returns>
    private bool IsPartOfRegeneration(int moduleIndex)
    {
      // Returns false without a plug-in, device header, regeneration section in the configuration
      // or parsed regeneration data.
      var plugIn = DataContext as StatusPlugIn;
      if (plugIn == null)
      {
        return false;
      }
      var deviceHeader = (DeviceHeaderInformation)plugIn.DeviceHeaderInformation;
      if (deviceHeader == null || deviceHeader.ConfigurationObject?.Instrument?.Regeneration == null)
      {
        return false;
      }

      // The regeneration settings are stored as XML in the configuration and parsed again on each
      // call.
      RegenerationData regenerationData = RegenerationData.FromXml(deviceHeader.ConfigurationObject.Instrument.Regeneration);
      if (regenerationData == null)
        return false;

      // find the suppression rep entry
      int suppRegIndex = -1;
      string textBlockText = "";
      // Msms and Dosinos are read as parallel lists. If Msms is null, comparing i with the null
      // count is false, the loop does not run and the result is false.
      for (int i = 0; i < regenerationData.Msms?.Count; i++)
      {
        // module index starts at 1 not zero.
        if (regenerationData.Msms[i] == moduleIndex + 1)
        {
          // Only active
          if (regenerationData.Dosinos[i] != 0)
          {
            // An entry counts only when the matching Dosinos value is non-zero; e.g. slot 1 with
            // Msms[2] == 2 and Dosinos[2] == 3 stops here and gives "M2".
            suppRegIndex = i;
            textBlockText = string.Format("M{0}", moduleIndex + 1);
            break;
          }
        }
      }
      if (suppRegIndex < 0)
      {
        return false;
      }

      // Slots above 3 have no label to write into, yet the method still returns true for them.
      switch (moduleIndex)
      {
        case 0:
          textBlock_PartOf_1.Text = textBlockText;
          break;
        case 1:
          textBlock_PartOf_2.Text = textBlockText;
          break;
        case 2:
          textBlock_PartOf_3.Text = textBlockText;
          break;
        case 3:
          textBlock_PartOf_4.Text = textBlockText;
          break;
      }
      return true;
    }

    /// <summary>
    /// Manueller schritt
    /// </summary>
    private void MSMStepManual()
    {
      // Sends a single manual step to the MSM of the selected slot, with no parameters.
      var plugIn = DataContext as StatusPlugIn;
      if (plugIn == null)
      {
        return;
      }
      var command = new DirectCommand(
                                      Guid.Empty, ControlIF.DirectControlCmdMSMStepManual, 0, ModuleIndex, new List<CommandParam>());
      plugIn.TurnModuleOnOff(command);
    }

    /// <summary>
    /// Ein- oder Ausschalten des Degassers
    /// </summary>
    private void DegasserOnOff(OnOff onOff)
    {
      var plugIn = DataContext as StatusPlugIn;
      if (plugIn == null)
      {
        return;
      }
      // A single enum parameter keyed by the degasser property id; MCSOnOff below follows the same
      // shape with its own property and command ids.
      var paramList = new List<CommandParam> { new CommandParam((int)VirgoDevicePropertySet.DegasserOnOff, onOff, CommandParam.ParamValueType.Enum) };

      var command = new DirectCommand(
                                      Guid.Empty, ControlIF.DirectControlCmdDegasserOnOff, 0, ModuleIndex,
                                      paramList);
      plugIn.TurnModuleOnOff(command);
    }

    private void MCSOnOff(OnOff onOff)
    {
      var plugIn = DataContext as StatusPlugIn;
      if (plugIn == null)
      {
        return;
      }
      var paramList = new List<CommandParam> { new CommandParam((int)VirgoDevicePropertySet.MCSOnOff, onOff, CommandParam.ParamValueType.Enum) };

      var command = new DirectCommand(
                                      Guid.Empty, ControlIF.DirectControlCmdMCSOnOff, 0, ModuleIndex,
                                      paramList);
      plugIn.TurnModuleOnOff(command);
    }

    /// <summary>
    /// Ausschalten der peristaltischen Pumpe
    /// </summary>
    private void PeristalticPumpOnOff()
    {
      var plugIn = DataContext as StatusPlugIn;
      if (plugIn == null)
      {
        return;
      }
      // Always builds an Off parameter; switching the pump on is done through the pump dialog
      // opened from CommandBindingExecuted.
      var paramList = new List<CommandParam> { new CommandParam((int)VirgoDevicePropertySet.PeristalticPumpOnOff, OnOff.Off, CommandParam.ParamValueType.Enum) };

      var command = new DirectCommand(
                                      Guid.Empty, ControlIF.DirectControlCmdPeristalticPumpOff, 0, ModuleIndex,
                                      paramList);
      plugIn.TurnModuleOnOff(command);
    }

    /// <summary>
    /// Raised for any RuntimeHelper property change once UserControlLoaded has subscribed; it
    /// refreshes the pump rate cells and then requeries the commands.
    /// </summary>
    private void RuntimeHelperPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      var plugIn = DataContext as StatusPlugIn;
      if (plugIn == null)
      {
        return;
      }
      var runtimeHelper = plugIn.RuntimeHelper as RuntimeHelper;
      if (runtimeHelper == null)
      {
        return;
      }
      if (runtimeHelper.RunTimeICModuleStatus != null)
      {
        for (int i = 0; i < runtimeHelper.RunTimeICModuleStatus.Count; i++)
        {
          // Matches the value cell name built in AddStatusParam for the pump rate row, e.g. slot 0
          // gives "PeristalticMSM0RateValue".
          string rateName = string.Format("PeristalticMSM{0}RateValue", i);
          int value = runtimeHelper.RunTimeICModuleStatus[i].PeristalticMSMRate;
          // A stopped pump shows the raw reported rate and leaves ActualRate unchanged.
          if (runtimeHelper.RunTimeICModuleStatus[i].PeristalticPumpOnOffState == PeristalticPumpState.off)
          {
            UpdateMSMRateStatus(rateName, value);

            continue;
          }
          switch (runtimeHelper.RunTimeICModuleStatus[i].PeristalticMSMDirection)
          {
            // A running pump shows the reported value plus one, signed by direction: a reported 4
            // shows 5 forward and -5 backward. Any other direction string updates nothing for this
            // slot.
            case "forward":
              value = Math.Abs(value) + 1;
              // ActualRate keeps the magnitude, 5 in both cases above, for the label next to the
              // icon; it has four entries, so the loop expects at most four status entries.
              ActualRate[i] = Math.Abs(value);
              UpdateMSMRateStatus(rateName, value);

              break;
            case "backward":
              value = -(Math.Abs(value) + 1);
              ActualRate[i] = Math.Abs(value);
              UpdateMSMRateStatus(rateName, value);

              break;
          }
        }
      }
      // Makes WPF run CommandBindingCanExecute again, which also redraws direction icons and menu
      // states from the new status.
      CommandManager.InvalidateRequerySuggested();
    }

    /// <summary>
    /// Anzeige der Module und wie viele vorhanden sind wird im Kontextmenü "sichtbar" eingeschaltet
    /// </summary>
    /// <param name="moduleIndex"></param>
    /// <param name="count"></param>
    private void ShowCo2Suppressors(int moduleIndex, int count)
    {
      // The slot number goes into the menu headers only when more than one MCS exists, otherwise
      // the XAML headers stay; slots 2 and 3 also set the control width to 300.
      switch (moduleIndex)
      {
        case 0:
          gridModule_1.Visibility = Visibility.Visible;
          StatusUIContextMenu_1.Visibility = Visibility.Visible;
          if (count > 1)
          {
            MenuItemMCSOn_1.Header = "MCS 1 on";
            MenuItemMCSOff_1.Header = "MCS 1 off";
          }
          break;

        case 1:
          gridModule_2.Visibility = Visibility.Visible;
          StatusUIContextMenu_2.Visibility = Visibility.Visible;
          if (count > 1)
          {
            MenuItemMCSOn_2.Header = "MCS 2 on";
            MenuItemMCSOff_2.Header = "MCS 2 off";
          }
          break;

        case 2:
          gridModule_3.Visibility = Visibility.Visible;
          StatusUIContextMenu_3.Visibility = Visibility.Visible;
          if (count > 1)
          {
            MenuItemMCSOn_3.Header = "MCS 3 on";
            MenuItemMCSOff_3.Header = "MCS 3 off";
          }
          Width = 300;
          break;

        case 3:
          gridModule_4.Visibility = Visibility.Visible;
          StatusUIContextMenu_4.Visibility = Visibility.Visible;
          if (count > 1)
          {
            MenuItemMCSOn_4.Header = "MCS 4 on";
            MenuItemMCSOff_4.Header = "MCS 4 off";
          }
          Width = 300;
          break;
      }
    }

    /// <summary>
    /// Like ShowCo2Suppressors, but leaves the context menu visibility to UpdateDegasserState,
    /// which shows the menu once a degasser reports on or off.
    /// </summary>
    private void ShowDegassers(int moduleIndex, int count)
    {
      switch (moduleIndex)
      {
        case 0:
          gridModule_1.Visibility = Visibility.Visible;
          if (count > 1)
          {
            MenuItemDegasserOn_1.Header = "Degasser 1 on";
            MenuItemDegasserOff_1.Header = "Degasser 1 off";
          }
          break;

        case 1:
          gridModule_2.Visibility = Visibility.Visible;
          if (count > 1)
          {
            MenuItemDegasserOn_2.Header = "Degasser 2 on";
            MenuItemDegasserOff_2.Header = "Degasser 2 off";
          }
          break;

        case 2:
          gridModule_3.Visibility = Visibility.Visible;
          if (count > 1)
          {
            MenuItemDegasserOn_3.Header = "Degasser 3 on";
            MenuItemDegasserOff_3.Header = "Degasser 3 off";
          }
          Width = 300;
          break;

        case 3:
          gridModule_4.Visibility = Visibility.Visible;
          if (count > 1)
          {
            MenuItemDegasserOn_4.Header = "Degasser 4 on";
            MenuItemDegasserOff_4.Header = "Degasser 4 off";
          }
          Width = 300;
          break;
      }
    }

    /// <summary>
    /// Anzeige der Module und wie viele vorhanden sind wird im Kontextmenü "sichtbar" eingeschaltet
    /// </summary>
    /// <param name="moduleIndex"></param>
    private void ShowPeristalticPumps(int moduleIndex)
    {
      // Shows the slot's pump and MSM elements and their menu items; only the forward icon is made
      // visible here, while the backward icon and the rate text wait for SwitchDirection.
      switch (moduleIndex)
      {
        case 0:
          gridModule_1.Visibility = Visibility.Visible;
          StatusUIContextMenu_1.Visibility = Visibility.Visible;
          MenuItemPeristalticPumpOn_1.Visibility = Visibility.Visible;
          MenuItemPeristalticPumpOff_1.Visibility = Visibility.Visible;
          MenuItemMSMStep_1.Visibility = Visibility.Visible;
          MenuItemMSMAutoStep_1.Visibility = Visibility.Visible;
          MenuItemMSMAutoStepOff_1.Visibility = Visibility.Visible;
          PeristalticPump_1.Visibility = Visibility.Visible;
          PeristalticPump_1_F.Visibility = Visibility.Visible;
          gridMSM_1.Visibility = Visibility.Visible;
          MSM_1_lastStep.Visibility = Visibility.Visible;
          MSM_1_lastStep_unit.Visibility = Visibility.Visible;
          MSM_1_lastStep_label.Visibility = Visibility.Visible;
          return;
        case 1:
          gridModule_2.Visibility = Visibility.Visible;
          StatusUIContextMenu_2.Visibility = Visibility.Visible;
          MenuItemPeristalticPumpOn_2.Visibility = Visibility.Visible;
          MenuItemPeristalticPumpOff_2.Visibility = Visibility.Visible;
          MenuItemMSMStep_2.Visibility = Visibility.Visible;
          MenuItemMSMAutoStep_2.Visibility = Visibility.Visible;
          MenuItemMSMAutoStepOff_2.Visibility = Visibility.Visible;
          PeristalticPump_2.Visibility = Visibility.Visible;
          PeristalticPump_2_F.Visibility = Visibility.Visible;
          gridMSM_2.Visibility = Visibility.Visible;
          MSM_2_lastStep.Visibility = Visibility.Visible;
          MSM_2_lastStep_unit.Visibility = Visibility.Visible;
          MSM_2_lastStep_label.Visibility = Visibility.Visible;
          return;
        case 2:
          gridModule_3.Visibility = Visibility.Visible;
          StatusUIContextMenu_3.Visibility = Visibility.Visible;
          MenuItemPeristalticPumpOn_3.Visibility = Visibility.Visible;
          MenuItemPeristalticPumpOff_3.Visibility = Visibility.Visible;
          MenuItemMSMStep_3.Visibility = Visibility.Visible;
          MenuItemMSMAutoStep_3.Visibility = Visibility.Visible;
          MenuItemMSMAutoStepOff_3.Visibility = Visibility.Visible;
          PeristalticPump_3.Visibility = Visibility.Visible;
          PeristalticPump_3_F.Visibility = Visibility.Visible;
          gridMSM_3.Visibility = Visibility.Visible;
          MSM_3_lastStep.Visibility = Visibility.Visible;
          MSM_3_lastStep_unit.Visibility = Visibility.Visible;
          MSM_3_lastStep_label.Visibility = Visibility.Visible;
          Width = 300;
          return;
        case 3:
          gridModule_4.Visibility = Visibility.Visible;
          StatusUIContextMenu_4.Visibility = Visibility.Visible;
          MenuItemPeristalticPumpOn_4.Visibility = Visibility.Visible;
          MenuItemPeristalticPumpOff_4.Visibility = Visibility.Visible;
          MenuItemMSMStep_4.Visibility = Visibility.Visible;
          MenuItemMSMAutoStep_4.Visibility = Visibility.Visible;
          MenuItemMSMAutoStepOff_4.Visibility = Visibility.Visible;
          PeristalticPump_4.Visibility = Visibility.Visible;
          PeristalticPump_4_F.Visibility = Visibility.Visible;
          gridMSM_4.Visibility = Visibility.Visible;
          MSM_4_lastStep.Visibility = Visibility.Visible;
          MSM_4_lastStep_unit.Visibility = Visibility.Visible;
          MSM_4_lastStep_label.Visibility = Visibility.Visible;
          Width = 300;
          return;
      }
    }

    /// <summary>
    /// Ändert die Anzeige, je nachdem in welche Richtung die peristaltische Pumpe gerade läuft.
    /// </summary>
    /// <param name="moduleIndex">Welches Modul wird geändert</param>
    /// <param name="direction">Richtung: 0 = keine, 1 = rückwärts, 2 = vorwärts</param>
    private void SwitchDirection(int moduleIndex, int direction)
    {
      // Resolves the three direction elements of the slot; a slot outside 0 to 3 leaves them null
      // and the method returns without change.
      UserControl pumpForward = null;
      UserControl pumpBackward = null;
      TextBlock rateSpeed = null;
      switch (moduleIndex)
      {
        case 0:
          pumpForward = PeristalticPump_1_F;
          pumpBackward = PeristalticPump_1_B;
          rateSpeed = PeristalticPump_1_rate;
          break;
        case 1:
          pumpForward = PeristalticPump_2_F;
          pumpBackward = PeristalticPump_2_B;
          rateSpeed = PeristalticPump_2_rate;
          break;
        case 2:
          pumpForward = PeristalticPump_3_F;
          pumpBackward = PeristalticPump_3_B;
          rateSpeed = PeristalticPump_3_rate;
          break;
        case 3:
          pumpForward = PeristalticPump_4_F;
          pumpBackward = PeristalticPump_4_B;
          rateSpeed = PeristalticPump_4_rate;
          break;
      }
      if (pumpForward == null || pumpBackward == null)
      {
        return;
      }
      // 0 hides icons and rate, 1 shows backward, 2 and 3 show forward; the rate text is the
      // magnitude from ActualRate, e.g. 5 for a displayed -5. UpdatePeristalticMsmDirection only
      // produces 0, 1 or 2, and any other value changes nothing.
      switch (direction)
      {
        case 0:
          pumpForward.Visibility = Visibility.Collapsed;
          pumpBackward.Visibility = Visibility.Collapsed;
          rateSpeed.Visibility = Visibility.Collapsed;
          break;
        case 1:
          pumpForward.Visibility = Visibility.Collapsed;
          pumpBackward.Visibility = Visibility.Visible;
          rateSpeed.Visibility = Visibility.Visible;
          rateSpeed.Text = ActualRate[moduleIndex].ToString();
          break;
        case 2:
          pumpForward.Visibility = Visibility.Visible;
          pumpBackward.Visibility = Visibility.Collapsed;
          rateSpeed.Visibility = Visibility.Visible;
          rateSpeed.Text = ActualRate[moduleIndex].ToString();
          break;
        case 3:
          pumpForward.Visibility = Visibility.Visible;
          pumpBackward.Visibility = Visibility.Collapsed;
          rateSpeed.Visibility = Visibility.Visible;
          rateSpeed.Text = ActualRate[moduleIndex].ToString();
          break;
      }
    }

    /// <summary>
    /// Degasser State
    /// </summary>
    /// <param name="state"></param>
    /// <param name="index"></param>
    private void UpdateDegasserState(string state, int index)
    {
      // "off" offers the on item and "on" offers the off item, both also making the context menu
      // visible; any other state hides both items but leaves the menu as it was. The four cases
      // differ only in the slot's element names.
      switch (index)
      {
        case 0:
          if (state == "off")
          {
            StatusUIContextMenu_1.Visibility = Visibility.Visible;
            MenuItemDegasserOn_1.Visibility = Visibility.Visible;
            MenuItemDegasserOff_1.Visibility = Visibility.Hidden;
          }
          else if (state == "on")
          {
            StatusUIContextMenu_1.Visibility = Visibility.Visible;
            MenuItemDegasserOn_1.Visibility = Visibility.Hidden;
            MenuItemDegasserOff_1.Visibility = Visibility.Visible;
          }
          else
          {
            MenuItemDegasserOn_1.Visibility = Visibility.Hidden;
            MenuItemDegasserOff_1.Visibility = Visibility.Hidden;
          }
          break;
        case 1:
          if (state == "off")
          {
            StatusUIContextMenu_2.Visibility = Visibility.Visible;
            MenuItemDegasserOn_2.Visibility = Visibility.Visible;
            MenuItemDegasserOff_2.Visibility = Visibility.Hidden;
          }
          else if (state == "on")
          {
            StatusUIContextMenu_2.Visibility = Visibility.Visible;
            MenuItemDegasserOn_2.Visibility = Visibility.Hidden;
            MenuItemDegasserOff_2.Visibility = Visibility.Visible;
          }
          else
          {
            MenuItemDegasserOn_2.Visibility = Visibility.Hidden;
            MenuItemDegasserOff_2.Visibility = Visibility.Hidden;
          }
          break;
        case 2:
          if (state == "off")
          {
            StatusUIContextMenu_3.Visibility = Visibility.Visible;
            MenuItemDegasserOn_3.Visibility = Visibility.Visible;
            MenuItemDegasserOff_3.Visibility = Visibility.Hidden;
          }
          else if (state == "on")
          {
            StatusUIContextMenu_3.Visibility = Visibility.Visible;
            MenuItemDegasserOn_3.Visibility = Visibility.Hidden;
            MenuItemDegasserOff_3.Visibility = Visibility.Visible;
          }
          else
          {
            MenuItemDegasserOn_3.Visibility = Visibility.Hidden;
            MenuItemDegasserOff_3.Visibility = Visibility.Hidden;
          }
          break;
        case 3:
          if (state == "off")
          {
            StatusUIContextMenu_4.Visibility = Visibility.Visible;
            MenuItemDegasserOn_4.Visibility = Visibility.Visible;
            MenuItemDegasserOff_4.Visibility = Visibility.Hidden;
          }
          else if (state == "on")
          {
            StatusUIContextMenu_4.Visibility = Visibility.Visible;
            MenuItemDegasserOn_4.Visibility = Visibility.Hidden;
            MenuItemDegasserOff_4.Visibility = Visibility.Visible;
          }
          else
          {
            MenuItemDegasserOn_4.Visibility = Visibility.Hidden;
            MenuItemDegasserOff_4.Visibility = Visibility.Hidden;
          }
          break;
      }
    }

    /// <summary>
    /// Zeigt die Laufrichtung der peristaltischen Pumpe an.
    /// </summary>
    /// <param name="peristalticMsmDirection"></param>
    private void UpdatePeristalticMsmDirection(int moduleIndex, string peristalticMsmDirection)
    {
      // Null means no report and leaves the icons untouched, while "" and unknown strings map to 0
      // and collapse them.
      if (peristalticMsmDirection == null)
      {
        return;
      }
      int direction = 0;
      switch (peristalticMsmDirection)
      {
        case "":
          direction = 0;
          break;
        case "backward":
          direction = 1;
          break;
        case "forward":
          direction = 2;
          break;
      }
      SwitchDirection(moduleIndex, direction);
    }

    /// <summary>
    /// MCS State
    /// </summary>
    /// <param name="state"></param>
    /// <param name="index"></param>
    private void UpdateMCSState(string state, int index)
    {
      // Same state rules as UpdateDegasserState, applied to the MCS menu items of the slot.
      switch (index)
      {
        case 0:
          if (state == "off")
          {
            StatusUIContextMenu_1.Visibility = Visibility.Visible;
            MenuItemMCSOn_1.Visibility = Visibility.Visible;
            MenuItemMCSOff_1.Visibility = Visibility.Hidden;
          }
          else if (state == "on")
          {
            StatusUIContextMenu_1.Visibility = Visibility.Visible;
            MenuItemMCSOn_1.Visibility = Visibility.Hidden;
            MenuItemMCSOff_1.Visibility = Visibility.Visible;
          }
          else
          {
            MenuItemMCSOn_1.Visibility = Visibility.Hidden;
            MenuItemMCSOff_1.Visibility = Visibility.Hidden;
          }
          break;
        case 1:
          if (state == "off")
          {
            StatusUIContextMenu_2.Visibility = Visibility.Visible;
            MenuItemMCSOn_2.Visibility = Visibility.Visible;
            MenuItemMCSOff_2.Visibility = Visibility.Hidden;
          }
          else if (state == "on")
          {
            StatusUIContextMenu_2.Visibility = Visibility.Visible;
            MenuItemMCSOn_2.Visibility = Visibility.Hidden;
            MenuItemMCSOff_2.Visibility = Visibility.Visible;
          }
          else
          {
            MenuItemMCSOn_2.Visibility = Visibility.Hidden;
            MenuItemMCSOff_2.Visibility = Visibility.Hidden;
          }
          break;
        case 2:
          if (state == "off")
          {
            StatusUIContextMenu_3.Visibility = Visibility.Visible;
            MenuItemMCSOn_3.Visibility = Visibility.Visible;
            MenuItemMCSOff_3.Visibility = Visibility.Hidden;
          }
          else if (state == "on")
          {
            StatusUIContextMenu_3.Visibility = Visibility.Visible;
            MenuItemMCSOn_3.Visibility = Visibility.Hidden;
            MenuItemMCSOff_3.Visibility = Visibility.Visible;
          }
          else
          {
            MenuItemMCSOn_3.Visibility = Visibility.Hidden;
            MenuItemMCSOff_3.Visibility = Visibility.Hidden;
          }
          break;
        case 3:
          if (state == "off")
          {
            StatusUIContextMenu_4.Visibility = Visibility.Visible;
            MenuItemMCSOn_4.Visibility = Visibility.Visible;
            MenuItemMCSOff_4.Visibility = Visibility.Hidden;
          }
          else if (state == "on")
          {
            StatusUIContextMenu_4.Visibility = Visibility.Visible;
            MenuItemMCSOn_4.Visibility = Visibility.Hidden;
            MenuItemMCSOff_4.Visibility = Visibility.Visible;
          }
          else
          {
            MenuItemMCSOn_4.Visibility = Visibility.Hidden;
            MenuItemMCSOff_4.Visibility = Visibility.Hidden;
          }
          break;
      }
    }

    /// <summary>
    /// Sets the first TextBlock child of gridMain with the given name; the StatusTextBlock cells
    /// built by AddStatusTextBlock match through the TextBlock type test. If no cell has that name,
    /// nothing is written.
    /// </summary>
    private void UpdateMSMRateStatus(string name, int value)
    {
      foreach (object obj in gridMain.Children)

      {
        if (obj is TextBlock)
        {
          var text = obj as TextBlock;
          if (text.Name != name)
          {
            continue;
          }
          // Until the instrument reports initialized the cell reads "N/A", whatever the value.
          string valueText = "N/A";
          if (IsInstrumentInitialized)
          {
            valueText = value.ToString();
          }
          WriteToTextBox(text, valueText);
          return;
        }
      }
    }

    /// <summary>
    /// Subscribes only if the DataContext already holds a StatusPlugIn with a RuntimeHelper when
    /// the control loads; otherwise the rate cells are not refreshed by property changes.
    /// </summary>
    private void UserControlLoaded(object sender, RoutedEventArgs e)
    {
      var plugIn = DataContext as StatusPlugIn;
      if (plugIn == null)
      {
        return;
      }
      var runtimeHelper = plugIn.RuntimeHelper as RuntimeHelper;
      if (runtimeHelper == null)
      {
        return;
      }

      runtimeHelper.PropertyChanged += RuntimeHelperPropertyChanged;
    }

    /// <summary>
    /// Schreibt Text in eine Anzeige.
    /// </summary>
    /// <param name="textBlock">Die Anzeige für den Text</param>
    /// <param name="text">Der Text</param>
    private delegate void TBXTextChanger(TextBlock textBlock, string text);

    /// <summary>
    /// When called off this control's thread, the write is invoked synchronously on the text
    /// block's dispatcher, where the recursive call then takes the direct branch.
    /// </summary>
    private void WriteToTextBox(TextBlock textBlock, string text)
    {
      if (Dispatcher.CheckAccess())
      {
        textBlock.Text = text;
      }
      else
      {
        textBlock.Dispatcher.Invoke(DispatcherPriority.Normal, new TBXTextChanger(WriteToTextBox), textBlock, text);
      }
    }

    /// <summary>
    /// Mirrors RuntimeHelper.IsInitialized as last seen by FillDefaultStatus; UpdateMSMRateStatus
    /// uses it to choose between the number and "N/A".
    /// </summary>
    private bool IsInstrumentInitialized { get; set; }

    /// <summary>
    /// Acts only on a change, then copies the flag into every StatusTextBlock in gridMain; other
    /// children such as the row rectangles are skipped.
    /// </summary>
    private void FillDefaultStatus(bool isInitialized)
    {
      if (IsInstrumentInitialized == isInitialized)
      {
        return;
      }

      IsInstrumentInitialized = isInitialized;

      foreach (object obj in gridMain.Children)
      {
        var element = obj as StatusTextBlock;
        if (element == null)
        {
          continue;
        }
        element.IsInstrumentInitialized = isInitialized;
      }
    }

    private void OnSizeChanged(object sender, SizeChangedEventArgs e)
    {
      // A height above 175 px always selects the wide layout.
      if (e.NewSize.Height > 175d)
      {
        Width = 300;
        return;
      }
      // Compares the slot grids' visibility with this control's own Visibility, so a visible
      // control with slot 3 or 4 visible stays 300 wide; otherwise the width drops to 150.
      if ((gridModule_3.Visibility == Visibility) || (gridModule_4.Visibility == Visibility))
      {
        Width = 300;
        return;
      }
      Width = 150;
    }
  }
}
