using System;
using System.Windows.Forms;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Dosino
{
   public partial class TTPrepareControl : FlexCubeTTBase   
   {
      public TTPrepareControl(Velvivel.IC.RCNet.TTEditor.UserControls.Method.TimeTableEntryBaseType entry, Infragistics.Win.UltraWinGrid.UltraGrid timeTableUltraGrid, ConfigurationObject configurationObject)
        : base(timeTableUltraGrid)
      {
         InitializeComponent();
         // Normalize Index and cylinder volume before creating the binding source, so the combo
         // starts on a configured unit.
         entry = DosinoDataSource(configurationObject, entry);
         BindingSource dataSource = CreateBindingSource(entry);

         ultraComboEditorIndex.DataSource = configurationObject.DosinoMsbPortList;
         ultraComboEditorIndex.DisplayMember = "DisplayText";
         ultraComboEditorIndex.ValueMember = "Value";
         ultraComboEditorIndex.DataBindings.Add("Value", dataSource, "Index", true, DataSourceUpdateMode.OnPropertyChanged);
      }

      /// <summary>
      /// Recurses into every child first, so no control in the tree keeps a binding to the entry.
      /// </summary>
      private static void ClearDataBindings(Control control)
      {
         foreach (Control child in control.Controls)
            ClearDataBindings(child);
         control.DataBindings.Clear();
      }

      private Prepare DosinoDataSource(ConfigurationObject configurationObject, Method.TimeTableEntryBaseType entry)
      {
         // Throws InvalidCastException unless entry is a Prepare step.
         Prepare prepare = (Prepare)entry;
         prepare.Index = GetIndex(configurationObject, prepare.Index);         
         // Runs after Index is normalized. Index is 1-based but device Index strings are 0-based,
         // so Index 2 reads device "1".
         prepare.CylinderVolume = GetCylinderVolume(configurationObject, prepare.Index - 1);
         return prepare;
      }

      private int GetCylinderVolume(ConfigurationObject configurationObject, int index)
      {
         // The first default "800" device with a matching Index and an integer Volume wins; 0
         // means none matched.
         foreach (var device in configurationObject.MsbDevices)
         {
            int volume;
            if (device.Type == "800" && device.ConfigurationType == InstrumentMsbDevice.MsbDeviceType.Default && device.Index == index.ToString() && int.TryParse(device.Volume, out volume))
               return volume;
         }
         return 0;
      }

      /// <summary>
      /// Searches for a default device of type "800" with the given Index in the provided configuration object.
      /// If found, returns the given index (1-based).
      /// If not found, returns the lowest Index (ordinal order) of a default device of that type, incremented by 1 (1-based).
      /// If there is no such device, returns -1.
      /// </summary>
      /// <param name="configurationObject">The configuration object containing the devices.</param>
      /// <param name="msbPort">The index of the device to search for (1-based).</param>
      /// <returns>The given index if such a device exists, otherwise the lowest index of a default device of that type, incremented by 1 (1-based), or -1 if there is none.</returns>
      private int GetIndex(ConfigurationObject configurationObject, int msbPort)
      {
         // Device Index strings are 0-based: msbPort 3 is matched against "2".
         var intIndex = msbPort - 1;
         // Index of the device found with the given Type and Index
         if (configurationObject.MsbDevices.Exists((dev) => (dev.Type == "800" && dev.Index == intIndex.ToString() && dev.ConfigurationType == InstrumentMsbDevice.MsbDeviceType.Default)))
            return msbPort; 

         // If not found, take the default device of that Type with the lowest Index
         var msbDevices = configurationObject.MsbDevices.FindAll((dev) => (dev.Type == "800" && dev.ConfigurationType == InstrumentMsbDevice.MsbDeviceType.Default));
         msbDevices.Sort((x, y) => String.Compare(x.Index, y.Index, StringComparison.Ordinal));
         // Without a default "800" device the list is empty and -1 is returned. Devices "1" and
         // "3" give 2.
         return msbDevices.Count > 0 ? int.Parse(msbDevices[0].Index) + 1 : -1;
      }

      protected override void Dispose(bool disposing)
      {
         if (disposing)
         {
            ClearDataBindings(this);
            components?.Dispose();
         }
         base.Dispose(disposing);
      }
   }
}
