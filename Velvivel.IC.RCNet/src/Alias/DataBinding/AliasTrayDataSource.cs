/*
 * Holds the rack type chosen for the left and right tray positions, with both sides starting as
 * RackType.None. Each side is wrapped in a TraySelection, which also gives the type's enum name
 * and its description text for display.
 */
using Velvivel.IC.Method.Instruments;
using Velvivel.IC.Method.Instruments.Modules;
using Velvivel.IC.RCNet.PlugIn.DataBinding;
using System.Windows.Controls;

namespace Velvivel.IC.RCNet.Alias.DataBinding
{
    public class AliasTrayDataSource
    {
        #region Constructors

        public AliasTrayDataSource()
        {
            this.LeftRack = new TraySelection(RackType.None);
            this.RightRack = new TraySelection(RackType.None);
        }

        #endregion Constructors

        #region Properties

        public TraySelection LeftRack { get; set; }
        public TraySelection RightRack { get; set; }

        #endregion Properties
    }

    public class TraySelection
    {
        public TraySelection(RackType type)
        {
            this.AliasRackType = type;
        }

        /// <summary>
        /// Name is the enum's ToString, so the tray control can turn it back into a RackType with
        /// Enum.Parse.
        /// </summary>
        public string Name
        {
            get
            {
                return this.AliasRackType.ToString();
            }
        }
        public string Description
        {
            get
            {
                // The description is looked up from the enum member's name through EnumHelper, and
                // it is the text the tray combo boxes display.
                return Method.EnumHelper<RackType>.GetEnumDescription(this.AliasRackType.ToString());
            }
        }
        public RackType AliasRackType { get; set; }
    }
}
