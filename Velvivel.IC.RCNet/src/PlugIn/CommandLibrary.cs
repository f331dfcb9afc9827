/*
 * Defines a fixed catalogue of WPF routed UI commands for instrument actions such as pumps,
 * heaters, detectors, injectors, Dosino units, a set of Alias-prefixed actions and lamp switches,
 * plus generic Apply and Ok. Each command is built from two private strings, a display text and a
 * command name, which are passed to the RoutedUICommand constructor with this class as owner type.
 * All instances are created once, during static initialization, and exposed through get-only
 * static properties, so every caller receives the same object. No handlers are attached here;
 * behaviour comes from whatever command bindings reference these objects.
 */
using System.Windows.Input;

namespace Velvivel.IC.RCNet.PlugIn
{
    /// <summary>
    /// Being static, the class cannot be instantiated, and each command exists once per application
    /// domain, shared by every window and control that uses it. WPF matches a command binding to a
    /// command by object reference, so code must use these properties rather than create new
    /// commands with the same name or text.
    /// </summary>
    public static class CommandLibrary
    {
        /// <summary>
        /// Each command uses a pair of fields: the one ending in Name is passed as the
        /// constructor's second argument and becomes RoutedCommand.Name, and the one ending in Text
        /// is passed first and becomes RoutedUICommand.Text, the label that controls such as menu
        /// items show when no header is set. The fields are read only by the property initializers
        /// below, so reassigning one later leaves the already built command unchanged.
        /// </summary>
        private static string commandEPMStartEluentProductionName = "CommandEPMStartProduction";
        private static string commandEPMStartEluentProductionText = "Start eluent production";

        private static string commandEPMStopEluentProductionName = "CommandEPMStopProduction";
        private static string commandEPMStopEluentProductionText = "Stop eluent production";

        private static string commandApplyName = "CommandApply";
        private static string commandApplyText = "Apply";

        private static string commandOkName = "CommandOk";
        private static string commandOkText = "Ok";
        
        private static string commandColumnHeaterOnName = "CommandColumnHeaterOn";
        private static string commandColumnHeaterOnText = "Column heater on";

        /// <summary>
        /// The amperometric detector fields are not declared in Name/Text pairs. Their order among
        /// the fields does not matter, because every field initializer here runs before the first
        /// property initializer.
        /// </summary>
        private static string commandAmperometricDetectorShowChargeName = "commandAmperometricDetectorShowCharge";
        private static string commandAmperometricDetectorShowCurrentName = "commandAmperometricDetectorShowCurrent";

        /// <summary>
        /// The texts are just "Charge" and "Current", with no detector prefix, and that is what a
        /// control bound to these commands displays by default.
        /// </summary>
        private static string commandAmperometricDetectorShowChargeText = "Charge";
        private static string commandAmperometricDetectorShowCurrentText = "Current";
        private static string commandAmperometricDetectorCellOffName = "CommandAmperometricDetectorCellOff";
        private static string commandAmperometricDetectorSetTempText = "Cell set temperature";
        private static string commandAmperometricDetectorSetTempName = "commandAmperometricDetectorSetTempName";
        private static string commandAmperometricDetectorCellOffText = "Cell off";
        
        private static string commandColumnHeaterOffName = "CommandColumnHeaterOff";
        private static string commandColumnHeaterSetTempName = "CommandColumnHeaterSetTemp";
        private static string commandColumnHeaterOffText = "Column heater off";
        private static string commandColumnHeaterSetTempText = "Column heater set temperature";
        /// <summary>
        /// The On commands for the peristaltic pump, pump and stirrer are labelled "set rate" or
        /// "set flow" rather than "on". When tracing them, search by property or name, not by the
        /// visible text.
        /// </summary>
        private static string commandPeristalticPumpOnName = "CommandPeristalticPumpOn";
        private static string commandPeristalticPumpOnText = "Peristaltic pump set rate";
        private static string commandPeristalticPumpOffName = "CommandPeristalticPumpOff";
        private static string commandPeristalticPumpOffText = "Peristaltic pump off";
        private static string commandPumpOnName = "CommandPumpOn";
        private static string commandPumpOnText = "Pump set flow";
        private static string commandPumpOffName = "CommandPumpOff";
        private static string commandPumpOffText = "Pump off";
        /// <summary>
        /// These two injector fields hold command names even though they lack the Name suffix.
        /// CommandInjectorInject and CommandInjectorFill pass them as the second constructor
        /// argument.
        /// </summary>
        private static string commandInjectorInject = "CommandInjectorInject";
        private static string commandInjectorInjectText = "Injector inject";
        private static string commandInjectorFill = "CommandInjectorFill";
        private static string commandInjectorFillText = "Injector fill";
        private static string commandStirrerOnName = "CommandStirrerOn";
        private static string commandStirrerOnText = "Stirrer set rate";
        private static string commandStirrerOffName = "CommandStirrerOff";
        private static string commandStirrerOffText = "Stirrer off";
        /// <summary>
        /// CommandMove shows the text "Move", the same text as CommandAliasMove. The two are still
        /// separate commands with separate names, and a binding for one does not handle the other.
        /// </summary>
        private static string commandMoveName = "CommandMove";
        private static string commandMoveText = "Move";
        /// <summary>
        /// The names of the remote box, MSM, degasser and MCS commands are declared as one block
        /// here, and their texts as a second block below, instead of in interleaved pairs.
        /// </summary>
        private static string commandRemoteBoxSetLinesName = "CommandRemoteBoxSetLines";
        private static string commandMSMAutoStepTimeName = "CommandMSMAutoStepTime";
        private static string commandMSMAutoStepOffName = "CommandMSMAutoStepOff";
        private static string commandMSMStepManualName = "CommandMSMStepManual";
        private static string commandDegasserOnName = "CommandDegasserOn";
        private static string commandDegasserOffName = "CommandDegasserOff";
        private static string commandMCSOnName = "CommandMCSOn";
        private static string commandMCSOffName = "CommandMCSOff";

        private static string commandRemoteBoxSetLinesText = "Set Lines";
        private static string commandMSMAutoStepTimeText = "MSM AutoStep";
        private static string commandMSMAutoStepOffText = "MSM AutoStep off";
        private static string commandMSMStepManualText = "MSM Step";
        private static string commandDegasserOnText = "Degasser On";
        private static string commandDegasserOffText = "Degasser Off";
        private static string commandMCSOnText = "MCS On";
        private static string commandMCSOffText = "MCS Off";

        private static string commandRackInitializeName = "CommandRackInitialize";
        private static string commandRackInitializeText = "Initialize Rack";
        /// <summary>
        /// The Dosino names have no "Command" prefix, unlike most other names here. Any code that
        /// builds or compares names by that prefix would not match them.
        /// </summary>
        private static string commandDosinoAspirateName = "DosinoAspirate";
        private static string commandDosinoAspirateText = "Aspirate";

        private static string commandDosinoDosingName = "DosinoDosing";
        private static string commandDosinoDosingText = "Dosing";

        private static string commandDosinoEmptyName = "DosinoEmpty";
        private static string commandDosinoEmptyText = "Empty";

        private static string commandDosinoFillName = "DosinoFill";
        private static string commandDosinoFillText = "Fill";

        private static string commandDosinoMoveToExchangePosName = "DosinoMoveToExchangePos";
        private static string commandDosinoMoveToExchangePosText = "Move to exchange position";

        private static string commandDosinoPrepareName = "DosinoPrepare";
        private static string commandDosinoPrepareText = "Prepare";

        private static string commandDosinoStopName = "DosinoStop";
        private static string commandDosinoStopText = "StopDosino";



        /// <summary>
        /// The fields prefixed commandAlias feed the CommandAlias properties. Several of their name
        /// values do not contain "Alias", as the exchange pair below shows.
        /// </summary>
        private static string commandAliasAssignWellPlatesName = "CommandAliasAssignWellPlates";
        private static string commandAliasAssignWellPlatesText = "Assign Racks";
        
        private static string commandAliasMoveName = "CommandAliasMove";
        private static string commandAliasMoveText = "Move";
        
        private static string commandAliasHomeName = "CommandAliasHome";
        private static string commandAliasHomeText = "Home";
                
        /// <summary>
        /// The rack and needle exchange names are "CommandExchangeRack" and
        /// "CommandExchangeNeedle", without Alias. The matching properties are
        /// CommandAliasRackExchange and CommandAliasNeedleExchange, with the words in a different
        /// order.
        /// </summary>
        private static string commandAliasExchangeRackName = "CommandExchangeRack";
        private static string commandAliasExchangeRackText = "Exchange Rack";


        private static string commandAliasExchangeNeedleName = "CommandExchangeNeedle";
        private static string commandAliasExchangeNeedleText = "Exchange Needle";

        private static string commandAliasCoolingOnName = "CommandAliasCoolingOn";
        private static string commandAliasCoolingOnText = "Cooling on";

        private static string commandAliasCoolingOffName = "CommandAliasCoolingOff";
        private static string commandAliasCoolingOffText = "Cooling off";
        
        private static string commandAliasCoolingSetTempName = "CommandAliasCoolingSetTemp";
        private static string commandAliasCoolingSetTempText = "Cooling set temperature";

        private static string commandAliasInjectorInjectName = "CommandAliasInjectorInject";
        private static string commandAliasInjectorInjectText = "Injector Inject";

        /// <summary>
        /// The alias injector fill text is declared here, but its name is declared further down
        /// beside the syringe fields. Both reach the constructor only through
        /// CommandAliasInjectorFill.
        /// </summary>
        private static string commandAliasInjectorFillText = "Injector Fill";

        /// <summary>
        /// The syringe and compressor name values end in "Name" inside the string itself, so the
        /// RoutedCommand.Name of CommandAliasAspirate, for example, is "CommandAliasAspirateName".
        /// </summary>
        private static string commandAliasAspirateText = "Syringe Aspirate";
        private static string commandAliasAspirateName = "CommandAliasAspirateName";

        private static string commandAliasCompressorOffText = "Compressor Off";
        private static string commandAliasCompressorOffName = "CommandAliasCompressorOffName";

        private static string commandAliasCompressorOnText = "Compressor On";
        private static string commandAliasCompressorOnName = "CommandAliasCompressorOnName";

        private static string commandAliasDispenseText = "Syringe Dispense";
        private static string commandAliasDispenseName = "CommandAliasDispenseName";

        private static string commandAliasInjectorFillName = "CommandAliasInjectorFillName";

        private static string commandAliasEjectText = "Syringe Eject";
        private static string commandAliasEjectName = "CommandAliasEjectName";

        private static string commandAliasFillText = "Syringe Fill";
        private static string commandAliasFillName = "CommandAliasFillName";

        private static string commandAliasWashStartText = "Start Wash";
        private static string commandAliasWashStopText = "Stop Wash";
        private static string commandAliasWashStartName = "CommandAliasWashStartName";
        private static string commandAliasWashStopName = "CommandAliasWashStopName" ;

        private static string commandAliasResetText = "Reset";
        private static string commandAliasResetName = "CommandAliasResetName";

        /// <summary>
        /// The Lumen lamp, channel and baseline names start with a lowercase "command" and end with
        /// "Name", matching the field identifiers rather than the "Command..." style used
        /// elsewhere.
        /// </summary>
        private static string commandLumenSwitchUVLampOnName = "commandLumenSwitchUVLampOnName";
        private static string commandLumenSwitchUVLampOnText = "UV lamp On";
        private static string commandLumenSwitchUVLampOffName = "commandLumenSwitchUVLampOffName";
        private static string commandLumenSwitchUVLampOffText = "UV lamp Off";
        private static string commandLumenSwitchVISLampOnName = "commandLumenSwitchVISLampOnName";
        private static string commandLumenSwitchVISLampOnText = "VIS lamp On";
        private static string commandLumenSwitchVISLampOffName = "commandLumenSwitchVISLampOffName";
        private static string commandLumenSwitchVISLampOffText = "VIS lamp Off";
        /// <summary>
        /// This field supplies the name of CommandLumenSelectChannel, and its value is
        /// "commandLumenSelectChannelText". Any comparison against that command's Name must use
        /// this exact string.
        /// </summary>
        private static string commandLumenSelectChannelName = "commandLumenSelectChannelText";
        private static string commandLumenSelectChannelText = "Select channel";
        private static string commandLumenResetBaseLineName = "commandLumenResetBaseLineName";
        private static string commandLumenResetBaseLineText = "Reset Baseline";

        /// <summary>
        /// Each property is a get-only auto-property whose initializer runs once during static
        /// initialization, in textual order, after all the string fields above. Moving a property
        /// above the fields it reads would hand the constructor null strings; RoutedCommand rejects
        /// a null name, which would fail type initialization. The three-argument constructor leaves
        /// InputGestures empty, so these commands carry no keyboard gestures of their own.
        /// </summary>
        public static RoutedUICommand CommandEPMStartEluentProduction { get; } = new RoutedUICommand(commandEPMStartEluentProductionText, commandEPMStartEluentProductionName, typeof(CommandLibrary));
        public static RoutedUICommand CommandEPMStopEluentProduction { get; } = new RoutedUICommand(commandEPMStopEluentProductionText, commandEPMStopEluentProductionName, typeof(CommandLibrary));
        /// <summary>
        /// Apply and Ok are not tied to any device. Every view that binds them shares these two
        /// instances, so their CanExecute answer comes from the first binding that handles it along
        /// the route from the command target.
        /// </summary>
        public static RoutedUICommand CommandApply { get; } = new RoutedUICommand(commandApplyText, commandApplyName, typeof(CommandLibrary));
        public static RoutedUICommand CommandOk { get; } = new RoutedUICommand(commandOkText, commandOkName, typeof(CommandLibrary));

        /// <summary>
        /// ShowCurrent is initialized before ShowCharge, although the fields list charge first.
        /// Only the fields that each initializer names decide the result, not their position.
        /// </summary>
        public static RoutedUICommand CommandAmperometricDetectorShowCurrent { get; } = new RoutedUICommand(commandAmperometricDetectorShowCurrentText, commandAmperometricDetectorShowCurrentName, typeof(CommandLibrary));
        public static RoutedUICommand CommandAmperometricDetectorShowCharge { get; } = new RoutedUICommand(commandAmperometricDetectorShowChargeText, commandAmperometricDetectorShowChargeName, typeof(CommandLibrary));
        public static RoutedUICommand CommandAmperometricDetectorCellOff { get; } = new RoutedUICommand(commandAmperometricDetectorCellOffText, commandAmperometricDetectorCellOffName, typeof(CommandLibrary));
        public static RoutedUICommand CommandAmperometricDetectorSetTemp { get; } = new RoutedUICommand(commandAmperometricDetectorSetTempText, commandAmperometricDetectorSetTempName, typeof(CommandLibrary));

        /// <summary>
        /// Column heater, pump, injector, stirrer and move commands follow. Each property reads the
        /// two fields that carry its own name, except the injector pair, which uses the name fields
        /// without the suffix.
        /// </summary>
        public static RoutedUICommand CommandColumnHeaterOn { get; } = new RoutedUICommand(commandColumnHeaterOnText, commandColumnHeaterOnName, typeof(CommandLibrary));
        public static RoutedUICommand CommandColumnHeaterOff { get; } = new RoutedUICommand(commandColumnHeaterOffText, commandColumnHeaterOffName, typeof(CommandLibrary));
        public static RoutedUICommand CommandColumnHeaterSetTemp { get; } = new RoutedUICommand(commandColumnHeaterSetTempText, commandColumnHeaterSetTempName, typeof(CommandLibrary));
        public static RoutedUICommand CommandPeristalticPumpOn { get; } = new RoutedUICommand(commandPeristalticPumpOnText, commandPeristalticPumpOnName, typeof(CommandLibrary));
        public static RoutedUICommand CommandPeristalticPumpOff { get; } = new RoutedUICommand(commandPeristalticPumpOffText, commandPeristalticPumpOffName, typeof(CommandLibrary));
        public static RoutedUICommand CommandPumpOn { get; } = new RoutedUICommand(commandPumpOnText, commandPumpOnName, typeof(CommandLibrary));
        public static RoutedUICommand CommandPumpOff { get; } = new RoutedUICommand(commandPumpOffText, commandPumpOffName, typeof(CommandLibrary));
        public static RoutedUICommand CommandInjectorInject { get; } = new RoutedUICommand(commandInjectorInjectText, commandInjectorInject, typeof(CommandLibrary));
        public static RoutedUICommand CommandInjectorFill { get; } = new RoutedUICommand(commandInjectorFillText, commandInjectorFill, typeof(CommandLibrary));
        public static RoutedUICommand CommandStirrerOn { get; } = new RoutedUICommand(commandStirrerOnText, commandStirrerOnName, typeof(CommandLibrary));
        public static RoutedUICommand CommandStirrerOff { get; } = new RoutedUICommand(commandStirrerOffText, commandStirrerOffName, typeof(CommandLibrary));
        public static RoutedUICommand CommandMove { get; } = new RoutedUICommand(commandMoveText, commandMoveName, typeof(CommandLibrary));
        /// <summary>
        /// CommandRackInitialize is initialized among the general device commands, although its
        /// strings are declared beside the Dosino fields. Field position has no effect on the
        /// resulting command.
        /// </summary>
        public static RoutedUICommand CommandRackInitialize { get; } = new RoutedUICommand(commandRackInitializeText, commandRackInitializeName, typeof(CommandLibrary));
        public static RoutedUICommand CommandRemoteBoxSetLines { get; } = new RoutedUICommand(commandRemoteBoxSetLinesText, commandRemoteBoxSetLinesName, typeof(CommandLibrary));
        public static RoutedUICommand CommandMSMAutoStepTime { get; } = new RoutedUICommand(commandMSMAutoStepTimeText, commandMSMAutoStepTimeName, typeof(CommandLibrary));
        public static RoutedUICommand CommandMSMAutoStepOff { get; } = new RoutedUICommand(commandMSMAutoStepOffText, commandMSMAutoStepOffName, typeof(CommandLibrary));
        public static RoutedUICommand CommandMSMStepManual { get; } = new RoutedUICommand(commandMSMStepManualText, commandMSMStepManualName, typeof(CommandLibrary));
        public static RoutedUICommand CommandDegasserOn { get; } = new RoutedUICommand(commandDegasserOnText, commandDegasserOnName, typeof(CommandLibrary));
        public static RoutedUICommand CommandDegasserOff { get; } = new RoutedUICommand(commandDegasserOffText, commandDegasserOffName, typeof(CommandLibrary));
        public static RoutedUICommand CommandMCSOn { get; } = new RoutedUICommand(commandMCSOnText, commandMCSOnName, typeof(CommandLibrary));
        public static RoutedUICommand CommandMCSOff { get; } = new RoutedUICommand(commandMCSOffText, commandMCSOffName, typeof(CommandLibrary));

        /// <summary>
        /// The Dosino commands get plain Name values such as "DosinoAspirate". Their texts are
        /// single words such as "Aspirate" or "Fill" that do not name the device.
        /// </summary>
        public static RoutedUICommand CommandDosinoAspirate { get; } = new RoutedUICommand(commandDosinoAspirateText, commandDosinoAspirateName, typeof(CommandLibrary));
        public static RoutedUICommand CommandDosinoDosing { get; } = new RoutedUICommand(commandDosinoDosingText, commandDosinoDosingName, typeof(CommandLibrary));
        public static RoutedUICommand CommandDosinoEmpty { get; } = new RoutedUICommand(commandDosinoEmptyText, commandDosinoEmptyName, typeof(CommandLibrary));
        public static RoutedUICommand CommandDosinoFill { get; } = new RoutedUICommand(commandDosinoFillText, commandDosinoFillName, typeof(CommandLibrary));
        public static RoutedUICommand CommandDosinoMoveToExchangePos { get; } = new RoutedUICommand(commandDosinoMoveToExchangePosText, commandDosinoMoveToExchangePosName, typeof(CommandLibrary));
        public static RoutedUICommand CommandDosinoPrepare { get; } = new RoutedUICommand(commandDosinoPrepareText, commandDosinoPrepareName, typeof(CommandLibrary));
        public static RoutedUICommand CommandDosinoStop { get; } = new RoutedUICommand(commandDosinoStopText, commandDosinoStopName, typeof(CommandLibrary));

        /// <summary>
        /// The Alias commands are distinct objects from the similarly labelled device commands
        /// above. For example, CommandAliasInjectorInject and CommandInjectorInject have texts that
        /// differ only in a capital I.
        /// </summary>
        public static RoutedUICommand CommandAliasMove { get; } = new RoutedUICommand(commandAliasMoveText, commandAliasMoveName, typeof(CommandLibrary));
        public static RoutedUICommand CommandAliasHome { get; } = new RoutedUICommand(commandAliasHomeText, commandAliasHomeName, typeof(CommandLibrary));
        public static RoutedUICommand CommandAliasRackExchange { get; } = new RoutedUICommand(commandAliasExchangeRackText, commandAliasExchangeRackName, typeof(CommandLibrary));
        public static RoutedUICommand CommandAliasNeedleExchange { get; } = new RoutedUICommand(commandAliasExchangeNeedleText, commandAliasExchangeNeedleName, typeof(CommandLibrary));
        public static RoutedUICommand CommandAliasAssignWellPlates { get; } = new RoutedUICommand(commandAliasAssignWellPlatesText, commandAliasAssignWellPlatesName, typeof(CommandLibrary));
        public static RoutedUICommand CommandAliasInjectorFill { get; } = new RoutedUICommand(commandAliasInjectorFillText, commandAliasInjectorFillName, typeof(CommandLibrary));
        public static RoutedUICommand CommandAliasInjectorInject { get; } = new RoutedUICommand(commandAliasInjectorInjectText, commandAliasInjectorInjectName, typeof(CommandLibrary));
        public static RoutedUICommand CommandAliasAspirate { get; } = new RoutedUICommand(commandAliasAspirateText, commandAliasAspirateName, typeof(CommandLibrary));
        public static RoutedUICommand CommandAliasFill { get; } = new RoutedUICommand(commandAliasFillText, commandAliasFillName, typeof(CommandLibrary));
        public static RoutedUICommand CommandAliasEject { get; } = new RoutedUICommand(commandAliasEjectText, commandAliasEjectName, typeof(CommandLibrary));
        public static RoutedUICommand CommandAliasDispense { get; } = new RoutedUICommand(commandAliasDispenseText, commandAliasDispenseName, typeof(CommandLibrary));
        public static RoutedUICommand CommandAliasCoolingOn { get; } = new RoutedUICommand(commandAliasCoolingOnText, commandAliasCoolingOnName, typeof(CommandLibrary));
        public static RoutedUICommand CommandAliasCoolingOff { get; } = new RoutedUICommand(commandAliasCoolingOffText, commandAliasCoolingOffName, typeof(CommandLibrary));
        public static RoutedUICommand CommandAliasCompressorOn { get; } = new RoutedUICommand(commandAliasCompressorOnText, commandAliasCompressorOnName, typeof(CommandLibrary));
        public static RoutedUICommand CommandAliasCompressorOff { get; } = new RoutedUICommand(commandAliasCompressorOffText, commandAliasCompressorOffName, typeof(CommandLibrary));
        public static RoutedUICommand CommandAliasCoolingSetTemp { get; } = new RoutedUICommand(commandAliasCoolingSetTempText, commandAliasCoolingSetTempName, typeof(CommandLibrary));
        public static RoutedUICommand CommandAliasWashStart { get; } = new RoutedUICommand(commandAliasWashStartText, commandAliasWashStartName, typeof(CommandLibrary));
        public static RoutedUICommand CommandAliasWashStop { get; } = new RoutedUICommand(commandAliasWashStopText, commandAliasWashStopName, typeof(CommandLibrary));
        public static RoutedUICommand CommandAliasReset { get; } = new RoutedUICommand(commandAliasResetText, commandAliasResetName, typeof(CommandLibrary));
        /// <summary>
        /// The UV and VIS lamps each have separate On and Off commands rather than one toggle per
        /// lamp, so each of the four needs its own binding to do anything.
        /// </summary>
        public static RoutedUICommand CommandLumenSwitchUVLampOn { get; } = new RoutedUICommand(commandLumenSwitchUVLampOnText, commandLumenSwitchUVLampOnName, typeof(CommandLibrary));
        public static RoutedUICommand CommandLumenSwitchUVLampOff { get; } = new RoutedUICommand(commandLumenSwitchUVLampOffText, commandLumenSwitchUVLampOffName, typeof(CommandLibrary));
        public static RoutedUICommand CommandLumenSwitchVISLampOn { get; } = new RoutedUICommand(commandLumenSwitchVISLampOnText, commandLumenSwitchVISLampOnName, typeof(CommandLibrary));
        public static RoutedUICommand CommandLumenSwitchVISLampOff { get; } = new RoutedUICommand(commandLumenSwitchVISLampOffText, commandLumenSwitchVISLampOffName, typeof(CommandLibrary));
        public static RoutedUICommand CommandLumenSelectChannel { get; } = new RoutedUICommand(commandLumenSelectChannelText, commandLumenSelectChannelName, typeof(CommandLibrary));
        /// <summary>
        /// This is the last initializer. Once it has run, static initialization of the class is
        /// complete and every property returns a non-null command.
        /// </summary>
        public static RoutedUICommand CommandLumenResetBaseLine { get; } = new RoutedUICommand(commandLumenResetBaseLineText, commandLumenResetBaseLineName, typeof(CommandLibrary));
    }
}
