/*
 * Converts time-table entries between their stored fields, display text and instruction strings,
 * and supplies the choice lists that the editor binds to its drop-downs. The outer class holds
 * MapEnum overloads that return a known enum member unchanged and throw ArgumentException for any
 * other value. Each nested static class serves one kind of entry. The list builders pair a
 * resource display text with an int or enum value in DataBindingHelper.EnumerationValue and build
 * a new list on every call. GetParameter methods join resource format strings with a shared
 * separator into a readable summary, while the pump, rate and regeneration instruction methods
 * write comma-separated text with -1 as a wild card, and the Set...Data methods parse string
 * arrays back into entries using the invariant culture.
 */
using System;
using System.Text;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Infragistics.Win.UltraWinGrid;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Flamingo;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Virgo;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.TTPump;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Virgo.Injector;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.RemoteBox;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Events;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.General;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias.Injector;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable
{
    /// <summary>
    /// Mapping logic class for FlecCube
    /// </summary>
    public class Helper
    {

        /// <summary>
        /// Returns the same enum value it receives. Any value outside the listed members throws
        /// ArgumentException.
        /// </summary>
        public static FlexCubeStatusPumpStateEnum MapEnum(FlexCubeStatusPumpStateEnum enumItem)
        {
            // The switch returns the matching member unchanged, so the method works only as a
            // check. An integer cast such as (FlexCubeStatusPumpStateEnum)99 matches no case and
            // reaches the throw in default, with the value's text in the message.
            switch (enumItem)
            {
                case FlexCubeStatusPumpStateEnum.On:
                    return FlexCubeStatusPumpStateEnum.On;

                case FlexCubeStatusPumpStateEnum.Off:
                    return FlexCubeStatusPumpStateEnum.Off;

                case FlexCubeStatusPumpStateEnum.Initializing:
                    return FlexCubeStatusPumpStateEnum.Initializing;

                case FlexCubeStatusPumpStateEnum.Busy:
                    return FlexCubeStatusPumpStateEnum.Busy;

                case FlexCubeStatusPumpStateEnum.Locked:
                    return FlexCubeStatusPumpStateEnum.Locked;


                default:
                    throw new ArgumentException(string.Format("Invalid valve version enum {0}", enumItem));
            }
        }


        /// <summary>
        /// Passes None, PumOnForTime and PumpOnForVolume through unchanged. Any other value, for
        /// example an integer cast that matches no member, falls to default and throws
        /// ArgumentException with that value in the message.
        /// </summary>
        public static PumpExecutionEnum MapEnum(PumpExecutionEnum enumItem)
        {
            switch (enumItem)
            {
                case PumpExecutionEnum.None:
                    return PumpExecutionEnum.None;

                case PumpExecutionEnum.PumOnForTime:
                    return PumpExecutionEnum.PumOnForTime;

                case PumpExecutionEnum.PumpOnForVolume:
                    return PumpExecutionEnum.PumpOnForVolume;


                default:
                    throw new ArgumentException(string.Format("Invalid valve version enum {0}", enumItem));
            }
        }

        /// <summary>
        /// Same five-member check as the FlexCubeStatusPumpStateEnum overload, but for
        /// PumpSwitchStateEnum. On, Off, Initializing, Busy and Locked come back unchanged, and
        /// anything else throws.
        /// </summary>
        public static PumpSwitchStateEnum MapEnum(PumpSwitchStateEnum enumItem)
        {
            switch (enumItem)
            {
                case PumpSwitchStateEnum.On:
                    return PumpSwitchStateEnum.On;

                case PumpSwitchStateEnum.Off:
                    return PumpSwitchStateEnum.Off;

                case PumpSwitchStateEnum.Initializing:
                    return PumpSwitchStateEnum.Initializing;

                case PumpSwitchStateEnum.Busy:
                    return PumpSwitchStateEnum.Busy;

                case PumpSwitchStateEnum.Locked:
                    return PumpSwitchStateEnum.Locked;


                default:
                    throw new ArgumentException(string.Format("Invalid valve version enum {0}", enumItem));
            }
        }

        /// <summary>
        /// Only Unlocked and Locked pass through; any other value throws ArgumentException.
        /// </summary>
        public static FlexCubeStatusLockStateEnum MapEnum(FlexCubeStatusLockStateEnum enumItem)
        {
            // Equals on an enum compares both type and value, so this behaves like ==. Only a
            // value that matches neither branch reaches the throw at the end of the method.
            if (enumItem.Equals(FlexCubeStatusLockStateEnum.Unlocked))
            {
                return FlexCubeStatusLockStateEnum.Unlocked;
            }
            else if (enumItem.Equals(FlexCubeStatusLockStateEnum.Locked))
            {
                return FlexCubeStatusLockStateEnum.Locked;
            }

            throw new ArgumentException(string.Format("Invalid valve version enum {0}", enumItem));
        }

        /// <summary>
        /// Lets only Unlocked and Locked through for the diagnostic lock state. Any other value
        /// skips both branches and throws ArgumentException.
        /// </summary>
        public static FlexCubeDiagLockStateEnum MapEnum(FlexCubeDiagLockStateEnum enumItem)
        {
            if (enumItem.Equals(FlexCubeDiagLockStateEnum.Unlocked))
            {
                return FlexCubeDiagLockStateEnum.Unlocked;
            }
            else if (enumItem.Equals(FlexCubeDiagLockStateEnum.Locked))
            {
                return FlexCubeDiagLockStateEnum.Locked;
            }

            throw new ArgumentException(string.Format("Invalid valve version enum {0}", enumItem));
        }

        /// <summary>
        /// Only Position1 and Position2 pass through; any other value throws ArgumentException.
        /// </summary>
        public static TTSolventChannelEnum MapEnum(TTSolventChannelEnum enumItem)
        {
            if (enumItem.Equals(TTSolventChannelEnum.Position1))
            {
                return TTSolventChannelEnum.Position1;
            }
            else if (enumItem.Equals(TTSolventChannelEnum.Position2))
            {
                return TTSolventChannelEnum.Position2;
            }

            throw new ArgumentException(string.Format("Invalid valve version enum {0}", enumItem));
        }


        /// <summary>
        /// Same two-value check as the time-table channel overload above, but for the
        /// device-settings channel enum. Both enums name their members Position1 and Position2, and
        /// TTPumpForHelper.MapEnum converts between the two.
        /// </summary>
        public static FlexCubeDeviceSettingsSolventChannelEnum MapEnum(FlexCubeDeviceSettingsSolventChannelEnum enumItem)
        {
            if(enumItem.Equals(FlexCubeDeviceSettingsSolventChannelEnum.Position1))
            {
                return FlexCubeDeviceSettingsSolventChannelEnum.Position1;
            }
            else if (enumItem.Equals(FlexCubeDeviceSettingsSolventChannelEnum.Position2))
            {
                return FlexCubeDeviceSettingsSolventChannelEnum.Position2;
            }

            throw new ArgumentException(string.Format("Invalid valve version enum {0}", enumItem));
        }

        /// <summary>
        /// Supplies the TTDosinoVolumeInput choice list and turns a stored volume-input integer
        /// back into its display text.
        /// </summary>
        public class TTDosinoHelper
        {
            /// <summary>
            /// Forwards to the private builder, so each call returns a new list that the caller may
            /// change without affecting other callers.
            /// </summary>
            public static List<DataBindingHelper.EnumerationValue> GetVolumeInputList()
            {
                return GetVolumeInputEnumList();
            }

            private static List<DataBindingHelper.EnumerationValue> GetVolumeInputEnumList()
            {
                // Entries come in the order FromMethod, InjectionVolume,
                // InjectionVolumeNextSample. Each one pairs a resource text with the enum member
                // cast to int, so a bound control stores the int value.
                return new List<DataBindingHelper.EnumerationValue>
                    (
                        new DataBindingHelper.EnumerationValue[] 
							    { 
								    new DataBindingHelper.EnumerationValue(FlexCubeMethodResources.Enum_TTDosinoEnum_FromMethod, (int)UserControls.Dosino.TTDosinoVolumeInput.FromMethod), 
								    new DataBindingHelper.EnumerationValue(FlexCubeMethodResources.Enum_TTDosinoEnum_InjectionVolume, (int)UserControls.Dosino.TTDosinoVolumeInput.InjectionVolume), 
								    new DataBindingHelper.EnumerationValue(FlexCubeMethodResources.Enum_TTDosinoEnum_InjectionVolumeNextSample, (int)UserControls.Dosino.TTDosinoVolumeInput.InjectionVolumeNextSample)
							    }
                    );
            }



            /// <summary>
            /// string.Format uses the current culture. For an Int32 this gives plain digits with a
            /// leading minus for negatives, for example 42 gives "42" and -1 gives "-1".
            /// </summary>
            public static string GetString(Int32 input)
            {
                return string.Format(@"{0}", input);
            }

            /// <summary>
            /// string.Format uses the current culture, so the decimal separator follows the user's
            /// locale. For example, 1.5 gives "1.5" under an English culture and "1,5" under a
            /// German one, which differs from the invariant text that the Set...Data methods parse.
            /// </summary>
            public static string GetString(double input)
            {
                return string.Format(@"{0}", input);
            }

            /// <summary>
            /// Unknown values and missing resources both give an empty string.
            /// </summary>
            public static string GetVolumeInputTypeString(int volumeInput)
            {
                // Compares the raw integer with each enum member cast to int. It therefore accepts
                // exactly the values that GetVolumeInputEnumList stores.
                switch (volumeInput)
                {
                    case (int)UserControls.Dosino.TTDosinoVolumeInput.InjectionVolume:
                        return FlexCubeMethodResources.Enum_TTDosinoEnum_InjectionVolume ?? string.Empty;
                    case (int)UserControls.Dosino.TTDosinoVolumeInput.InjectionVolumeNextSample:
                        return FlexCubeMethodResources.Enum_TTDosinoEnum_InjectionVolumeNextSample ?? string.Empty;
                    case (int)UserControls.Dosino.TTDosinoVolumeInput.FromMethod:
                        return FlexCubeMethodResources.Enum_TTDosinoEnum_FromMethod ?? string.Empty;
                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// Supplies the syringe speed, volume-input and port choice lists. Each method builds a new
        /// list on every call.
        /// </summary>
        public class TTAliasSyringeHelper
        {

            public static List<DataBindingHelper.EnumerationValue> GetSyringeSpeedEnumList()
            {
                // The order Slow, Normal, Fast is the order in which a bound drop-down shows the
                // choices. Each value is the TTAliasSyringeSpeed member cast to int.
                return new List<DataBindingHelper.EnumerationValue>
                    (
                        new DataBindingHelper.EnumerationValue[] 
							    { 
								    new DataBindingHelper.EnumerationValue(FlexCubeMethodResources.Enum_TTAliasSyringeSpeed_Slow, (int)UserControls.Alias.TTAliasSyringeSpeed.Slow), 
								    new DataBindingHelper.EnumerationValue(FlexCubeMethodResources.Enum_TTAliasSyringeSpeed_Normal, (int)UserControls.Alias.TTAliasSyringeSpeed.Normal), 
								    new DataBindingHelper.EnumerationValue(FlexCubeMethodResources.Enum_TTAliasSyringeSpeed_Fast, (int)UserControls.Alias.TTAliasSyringeSpeed.Fast)
							    }
                    );
            }


            public static List<DataBindingHelper.EnumerationValue> GetSyringeVolumeInputList()
            {
                // Offers the same three volume-input sources as the dosing list, but uses the
                // TTAliasSyringeVolumeInput enum and its own resource texts. Values from this list
                // belong to that enum, not to TTDosinoVolumeInput.
                return new List<DataBindingHelper.EnumerationValue>
                    (
                        new DataBindingHelper.EnumerationValue[] 
							    { 
								    new DataBindingHelper.EnumerationValue(FlexCubeMethodResources.Enum_TTAliasSyringeVolumeInput_FromMethod, (int)UserControls.Alias.TTAliasSyringeVolumeInput.FromMethod), 
								    new DataBindingHelper.EnumerationValue(FlexCubeMethodResources.Enum_TTAliasSyringeVolumeInput_InjectionVolume, (int)UserControls.Alias.TTAliasSyringeVolumeInput.InjectionVolume), 
								    new DataBindingHelper.EnumerationValue(FlexCubeMethodResources.Enum_TTAliasSyringeVolumeInput_InjectionVolumeNextSample, (int)UserControls.Alias.TTAliasSyringeVolumeInput.InjectionVolumeNextSample)
							    }
                    );
            }


            public static List<DataBindingHelper.EnumerationValue> GetSyringePortEnumList()
            {
                // Ports are listed in the order Needle, Wash, Waste and stored as their
                // TTAliasSyringePort int values.
                return new List<DataBindingHelper.EnumerationValue>
                    (
                        new DataBindingHelper.EnumerationValue[] 
							    { 
								    new DataBindingHelper.EnumerationValue(FlexCubeMethodResources.Enum_TTAliasSyringePort_Needle, (int)UserControls.Alias.Syringe.TTAliasSyringePort.Needle), 
								    new DataBindingHelper.EnumerationValue(FlexCubeMethodResources.Enum_TTAliasSyringePort_Wash, (int)UserControls.Alias.Syringe.TTAliasSyringePort.Wash), 
								    new DataBindingHelper.EnumerationValue(FlexCubeMethodResources.Enum_TTAliasSyringePort_Waste, (int)UserControls.Alias.Syringe.TTAliasSyringePort.Waste)
							    }
                    );

            }



        }

        public class TTAliasInjectionHelper
        {
            /// <summary>
            /// Only two choices are offered: sample data first, then method. Both are stored as
            /// TTAliasInjectionVolumeInput int values.
            /// </summary>
            public static List<DataBindingHelper.EnumerationValue> GetInjectionVolumeInputList()
            {
                return new List<DataBindingHelper.EnumerationValue>
                    (
                        new DataBindingHelper.EnumerationValue[] 
							    { 
								    new DataBindingHelper.EnumerationValue(FlexCubeMethodResources.Enum_TTAliasInjectionVolumeInput_FromSampleData, (int)UserControls.Alias.TTAliasInjectionVolumeInput.FromSampleData),
								    new DataBindingHelper.EnumerationValue(FlexCubeMethodResources.Enum_TTAliasInjectionVolumeInput_FromMethod, (int)UserControls.Alias.TTAliasInjectionVolumeInput.FromMethod)
							    }
                    );
            }
        }

        /// <summary>
        /// Supplies the position choices for the move step. Rack side and needle position come from
        /// their own enums and methods.
        /// </summary>
        public class TTAliasHelper
        {

            /// <summary>
            /// The order of entries sets the order shown in the editor. Left and right rack entries
            /// are supplied separately by GetLeftRackPosition and GetRightRackPosition.
            /// </summary>
            public static List<DataBindingHelper.EnumerationValue> GetPositionTypeEnumList()
            {
                return new List<DataBindingHelper.EnumerationValue>
                    (
                        new DataBindingHelper.EnumerationValue[] 
							    { 
								    new DataBindingHelper.EnumerationValue(FlexCubeMethodResources.Enum_TTAliasMoveEnum_VialFromSequence, (int)UserControls.Alias.TTAliasPositionType.VialFromSequence), 
								    new DataBindingHelper.EnumerationValue(FlexCubeMethodResources.Enum_TTAliasMoveEnum_RackPosition, (int)UserControls.Alias.TTAliasPositionType.RackPosition), 
								    new DataBindingHelper.EnumerationValue(FlexCubeMethodResources.Enum_TTAliasMoveEnum_WastePosition, (int)UserControls.Alias.TTAliasPositionType.WastePosition), 
								    new DataBindingHelper.EnumerationValue(FlexCubeMethodResources.Enum_TTAliasMoveEnum_WashPosition, (int)UserControls.Alias.TTAliasPositionType.WashPosition),
								    new DataBindingHelper.EnumerationValue(FlexCubeMethodResources.Enum_TTAliasMoveEnum_VialFromSequencePlusOne, (int)UserControls.Alias.TTAliasPositionType.VialFromSequencePlusOne),
								    new DataBindingHelper.EnumerationValue(FlexCubeMethodResources.Enum_TTAliasMoveEnum_NextVialFromSequence, (int)UserControls.Alias.TTAliasPositionType.NextVialFromSequence),  
							    }
                    );
            }

            /// <summary>
            /// Returns one entry, not a list, built fresh on each call. Its value is
            /// TTRackPosition.Left cast to int, taken from a different enum than the position types
            /// in GetPositionTypeEnumList.
            /// </summary>
            public static DataBindingHelper.EnumerationValue GetLeftRackPosition()
            {
                return new DataBindingHelper.EnumerationValue(FlexCubeMethodResources.Enum_TTAliasMoveEnum_LeftRackPosition, (int)UserControls.Alias.TTRackPosition.Left);
            }

            /// <summary>
            /// Counterpart of GetLeftRackPosition that uses TTRackPosition.Right and the right-rack
            /// resource text.
            /// </summary>
            public static DataBindingHelper.EnumerationValue GetRightRackPosition()
            {
                return new DataBindingHelper.EnumerationValue(FlexCubeMethodResources.Enum_TTAliasMoveEnum_RightRackPosition, (int)UserControls.Alias.TTRackPosition.Right);
            }

            /// <summary>
            /// Home comes first, then Work. Both are stored as TTNeedlePosition int values.
            /// </summary>
            public static List<DataBindingHelper.EnumerationValue> GetNeedlePositionList()
            {
                return new List<DataBindingHelper.EnumerationValue>
                    (
                        new DataBindingHelper.EnumerationValue[] 
							    { 
								    new DataBindingHelper.EnumerationValue(FlexCubeMethodResources.Enum_TTAliasMoveEnum_NeedleHomePosition, (int)UserControls.Alias.TTNeedlePosition.Home), 
								    new DataBindingHelper.EnumerationValue(FlexCubeMethodResources.Enum_TTAliasMoveEnum_NeedleWorkPosition, (int)UserControls.Alias.TTNeedlePosition.Work)
							    }
                    );
            }
        }


        /// <summary>
        /// Builds the lift, position-type and external-position choices for the move step, and
        /// formats a move entry's summary text.
        /// </summary>
        public class TTFlamingoHelper
        {
            /// <summary>
            /// Forwards to the private builder, so each call gets its own list.
            /// </summary>
            public static List<DataBindingHelper.EnumerationValue> GetLiftPositionList()
            {
                return GetLiftPositionEnumList();
            }

            private static List<DataBindingHelper.EnumerationValue> GetLiftPositionEnumList()
            {
                // Home, Work and UserDefined, each stored as its TTLiftPosition int value.
                // GetLiftPositionString(int) maps these same values back to text.
                return new List<DataBindingHelper.EnumerationValue>
                    (
                        new DataBindingHelper.EnumerationValue[] 
							    { 
                                    new DataBindingHelper.EnumerationValue(FlexCubeMethodResources.Enum_TTMoveEnum_LiftHome, (int) TTLiftPosition.Home),
							        new DataBindingHelper.EnumerationValue(FlexCubeMethodResources.Enum_TTMoveEnum_LiftWork, (int) TTLiftPosition.Work),
                                    new DataBindingHelper.EnumerationValue(FlexCubeMethodResources.Enum_TTMoveEnum_LiftUserDefined, (int) TTLiftPosition.UserDefined)
							    }
                    );
            }

            /// <summary>
            /// When not specified, the method-parameter text is shown instead of the enum name.
            /// </summary>
            private static string GetLiftPositionString(TTPositionType value, bool specified)
            {
                if (!specified)
                {
                    return FlexCubeMethodResources.Enum_TTLiftPositionEnum_MethodParameter;
                }

                // value.ToString() gives the enum member name, for example "VialFromMethod",
                // rather than a localised resource text.
                return value.ToString();
            }

            /// <summary>
            /// Forwards to the private builder, so each caller receives a new list.
            /// </summary>
            public static List<DataBindingHelper.EnumerationValue> GetPositionTypeList()
            {
                return GetPositionTypeEnumList();
            }

            private static List<DataBindingHelper.EnumerationValue> GetPositionTypeEnumList()
            {
                // The order is VialFromSequence, VialFromMethod, ExternalPosition,
                // NextVialFromSequence, VialFromSequencePlusOne. GetPositionTypeString(int)
                // recognises exactly these five values.
                return new List<DataBindingHelper.EnumerationValue>
                    (
                        new DataBindingHelper.EnumerationValue[]
                        {
                            new DataBindingHelper.EnumerationValue(FlexCubeMethodResources.Enum_TTMoveEnum_VialFromSequence, (int)TTPositionType.VialFromSequence),
                            new DataBindingHelper.EnumerationValue(FlexCubeMethodResources.Enum_TTMoveEnum_VialFromMethod, (int)TTPositionType.VialFromMethod),
                            new DataBindingHelper.EnumerationValue(FlexCubeMethodResources.Enum_TTMoveEnum_ExternalPosition, (int)TTPositionType.ExternalPosition),
                            new DataBindingHelper.EnumerationValue(FlexCubeMethodResources.Enum_TTMoveEnum_NextVialFromSequence, (int)TTPositionType.NextVialFromSequence),
                            new DataBindingHelper.EnumerationValue(FlexCubeMethodResources.Enum_TTMoveEnum_VialFromSequencePlusOne, (int)TTPositionType.VialFromSequencePlusOne)
					    }
                    );
            }

            /// <summary>
            /// Forwards to the private builder for the external-position choices.
            /// </summary>
            public static List<DataBindingHelper.EnumerationValue> GetExternalPositionList()
            {
                return GetExternalPositionEnumList();
            }

            private static List<DataBindingHelper.EnumerationValue> GetExternalPositionEnumList()
            {
                // Rinse, Disposal, Special and Standard, each stored as its TTExternalPositionType
                // int value.
                return new List<DataBindingHelper.EnumerationValue>
                    (
                        new DataBindingHelper.EnumerationValue[] 
							    { 
                                    new DataBindingHelper.EnumerationValue(FlexCubeMethodResources.Enum_TTMoveEnum_ExternalPositionRinse, (int) TTExternalPositionType.Rinse), 
                                    new DataBindingHelper.EnumerationValue(FlexCubeMethodResources.Enum_TTMoveEnum_ExternalPositionDisposal, (int) TTExternalPositionType.Disposal), 
                                    new DataBindingHelper.EnumerationValue(FlexCubeMethodResources.Enum_TTMoveEnum_ExternalPositionSpecial, (int) TTExternalPositionType.Special), 
                                    new DataBindingHelper.EnumerationValue(FlexCubeMethodResources.Enum_TTMoveEnum_ExternalPositionStandard, (int) TTExternalPositionType.Standard) 
							    }
                    );
            }

            /// <summary>
            /// This two-argument overload returns the position-type method-parameter text when not
            /// specified and the enum member name otherwise. The public int overload further down
            /// is a separate method, chosen by argument count and type.
            /// </summary>
            private static string GetPositionTypeString(TTPositionType value, bool specified)
            {
                if (!specified)
                {
                    return FlexCubeMethodResources.Enum_TTPositionTypeEnum_MethodParameter;
                }

                return value.ToString();
            }

            /// <summary>
            /// Each part is preceded by the separator, so the summary starts with one. The order is
            /// lift, position type, vial, external position and depth.
            /// </summary>
            public static object GetParameter(FlexCubeMethod.Flamingo.Move.Move ttentry)
            {
                // Each resource format receives one string that is already formatted. A lift or
                // position type that the int overloads do not know becomes an empty string inside
                // its format rather than an exception, so the summary still builds.
                StringBuilder sb = new StringBuilder();

                sb.Append(FlexCubeMethodResources.String_TTParameterSeparator);
                sb.AppendFormat(FlexCubeMethodResources.String_TTMoveParameterLiftPosition, GetLiftPositionString(ttentry.LiftPosition));
                sb.Append(FlexCubeMethodResources.String_TTParameterSeparator);
                sb.AppendFormat(FlexCubeMethodResources.String_TTMoveParameterPositionType, GetPositionTypeString(ttentry.PositionType));
                sb.Append(FlexCubeMethodResources.String_TTParameterSeparator);
                // Vial, ExternalPosition and Depth are written as plain numbers through
                // GetString(Int32). An external position therefore shows as its integer, not as
                // the Rinse, Disposal, Special or Standard text.
                sb.AppendFormat(FlexCubeMethodResources.String_TTMoveParameterVial, GetString(ttentry.Vial));
                sb.Append(FlexCubeMethodResources.String_TTParameterSeparator);
                sb.AppendFormat(FlexCubeMethodResources.String_TTMoveParameterExternalPosition, GetString(ttentry.ExternalPosition));
                sb.Append(FlexCubeMethodResources.String_TTParameterSeparator);
                sb.AppendFormat(FlexCubeMethodResources.String_TTMoveParameterDepth, GetString(ttentry.Depth));


                return sb.ToString();
            }

            /// <summary>
            /// Formats an integer with the current culture, which for Int32 gives plain digits and
            /// an optional minus sign.
            /// </summary>
            public static string GetString(Int32 input)
            {
                return string.Format(@"{0}", input);
            }

            /// <summary>
            /// Unknown values give an empty string rather than throwing, so a summary still builds.
            /// </summary>
            public static string GetPositionTypeString(int positionType)
            {
                // Compares the raw integer with each TTPositionType member cast to int. The ??
                // keeps a missing resource from putting null into the summary.
                switch (positionType)
                {
                    case (int)TTPositionType.VialFromSequence:
                        return FlexCubeMethodResources.Enum_TTMoveEnum_VialFromSequence ?? string.Empty;
                    case (int)TTPositionType.VialFromMethod:
                        return FlexCubeMethodResources.Enum_TTMoveEnum_VialFromMethod ?? string.Empty;
                    case (int)TTPositionType.ExternalPosition:
                        return FlexCubeMethodResources.Enum_TTMoveEnum_ExternalPosition ?? string.Empty;
                    case (int)TTPositionType.NextVialFromSequence:
                        return FlexCubeMethodResources.Enum_TTMoveEnum_NextVialFromSequence ?? string.Empty;
                    case (int)TTPositionType.VialFromSequencePlusOne:
                        return FlexCubeMethodResources.Enum_TTMoveEnum_VialFromSequencePlusOne ?? string.Empty;
                    default:
                        return string.Empty;
                }
            }

            /// <summary>
            /// The lift values are members of TTPositionType, not a separate enum. Unknown values
            /// give an empty string.
            /// </summary>
            public static string GetLiftPositionString(int liftPosition)
            {
                // Compares against TTLiftPosition members, the same values that
                // GetLiftPositionEnumList stores. A lift position saved from that list therefore
                // maps back to its own resource text.
                switch (liftPosition)
                {
                    case (int)TTLiftPosition.Home:
                        return FlexCubeMethodResources.Enum_TTMoveEnum_LiftHome ?? string.Empty;
                    case (int)TTLiftPosition.Work:
                        return FlexCubeMethodResources.Enum_TTMoveEnum_LiftWork ?? string.Empty;
                    case (int)TTLiftPosition.UserDefined:
                        return FlexCubeMethodResources.Enum_TTMoveEnum_LiftUserDefined ?? string.Empty;
                    default:
                        return string.Empty;
                }
            }
        }


        /// <summary>
        /// Builds numbered index choices and looks up the rate range for a cylinder volume.
        /// </summary>
        public class TTGeneralHelper
        {
            /// <summary>
            /// Builds choices 1..max with text matching the value. max outside 1..8, including 0
            /// and negatives, gives an empty list.
            /// </summary>
            public static List<DataBindingHelper.EnumerationValue> GetIndexList(int max)
            {
                // Each case builds a new list, so returned lists are not shared between calls. For
                // example, max 3 gives the entries "1", "2" and "3" with the values 1, 2 and 3.
                switch (max)
                {
                    case 1:
                        return new List<DataBindingHelper.EnumerationValue>
                    (
                        new DataBindingHelper.EnumerationValue[] 
							    { 
								    new DataBindingHelper.EnumerationValue("1", 1),
							    }
                    );
                    case 2:
                        return new List<DataBindingHelper.EnumerationValue>
                    (
                        new DataBindingHelper.EnumerationValue[] 
							    { 
								    new DataBindingHelper.EnumerationValue("1", 1),
								    new DataBindingHelper.EnumerationValue("2", 2),
							    }
                    );
                    case 3:
                        return new List<DataBindingHelper.EnumerationValue>
                    (
                        new DataBindingHelper.EnumerationValue[] 
							    { 
								    new DataBindingHelper.EnumerationValue("1", 1),
								    new DataBindingHelper.EnumerationValue("2", 2),
								    new DataBindingHelper.EnumerationValue("3", 3),
							    }
                    );
                    case 4:
                        return new List<DataBindingHelper.EnumerationValue>
                    (
                        new DataBindingHelper.EnumerationValue[] 
							    { 
								    new DataBindingHelper.EnumerationValue("1", 1),
								    new DataBindingHelper.EnumerationValue("2", 2),
								    new DataBindingHelper.EnumerationValue("3", 3),
								    new DataBindingHelper.EnumerationValue("4", 4),
							    }
                    );
                    case 5:
                        return new List<DataBindingHelper.EnumerationValue>
                    (
                        new DataBindingHelper.EnumerationValue[] 
							    { 
								    new DataBindingHelper.EnumerationValue("1", 1),
								    new DataBindingHelper.EnumerationValue("2", 2),
								    new DataBindingHelper.EnumerationValue("3", 3),
								    new DataBindingHelper.EnumerationValue("4", 4),
								    new DataBindingHelper.EnumerationValue("5", 5),
							    }
                    );
                    case 6:
                        return new List<DataBindingHelper.EnumerationValue>
                    (
                        new DataBindingHelper.EnumerationValue[] 
							    { 
								    new DataBindingHelper.EnumerationValue("1", 1),
								    new DataBindingHelper.EnumerationValue("2", 2),
								    new DataBindingHelper.EnumerationValue("3", 3),
								    new DataBindingHelper.EnumerationValue("4", 4),
								    new DataBindingHelper.EnumerationValue("5", 5),
								    new DataBindingHelper.EnumerationValue("6", 6),
							    }
                    );
                    case 7:
                        return new List<DataBindingHelper.EnumerationValue>
                    (
                        new DataBindingHelper.EnumerationValue[] 
							    { 
								    new DataBindingHelper.EnumerationValue("1", 1),
								    new DataBindingHelper.EnumerationValue("2", 2),
								    new DataBindingHelper.EnumerationValue("3", 3),
								    new DataBindingHelper.EnumerationValue("4", 4),
								    new DataBindingHelper.EnumerationValue("5", 5),
								    new DataBindingHelper.EnumerationValue("6", 6),
								    new DataBindingHelper.EnumerationValue("7", 7),
							    }
                    );
                    case 8:
                        return new List<DataBindingHelper.EnumerationValue>
                    (
                        new DataBindingHelper.EnumerationValue[] 
							    { 
								    new DataBindingHelper.EnumerationValue("1", 1),
								    new DataBindingHelper.EnumerationValue("2", 2),
								    new DataBindingHelper.EnumerationValue("3", 3),
								    new DataBindingHelper.EnumerationValue("4", 4),
								    new DataBindingHelper.EnumerationValue("5", 5),
								    new DataBindingHelper.EnumerationValue("6", 6),
								    new DataBindingHelper.EnumerationValue("7", 7),
								    new DataBindingHelper.EnumerationValue("8", 8),
							    }
                    );
                    default:
                        return new List<DataBindingHelper.EnumerationValue>();
                }
            }

            /// <summary>
            /// Returns the maximum rate for a cylinder volume and also writes it to max. min is
            /// always 0.01. A volume that is not listed gives a maximum of 0, for example 10 gives
            /// 33.0 and 7 gives 0.
            /// </summary>
            public static double GetMaxRate(int cylinderVolume, ref double min, ref double max)
            {
                // Starts at 0, so any volume not listed in the switch leaves the maximum at 0.
                double maxRate = 0;

                // min is set before the switch, so callers receive 0.01 even when the volume is
                // unknown.
                min = 0.01;

                // Supported volumes are 2, 5, 10, 20 and 50. For example, 2 gives 6.0, 20 gives
                // 66.0 and 50 gives 166.0.
                switch (cylinderVolume)
                {
                    case 2:
                        maxRate = 6.0;
                        break;
                    case 5:
                        maxRate = 16.0;
                        break;
                    case 10:
                        maxRate = 33.0;
                        break;
                    case 20:
                        maxRate = 66.0;
                        break;
                    case 50:
                        maxRate = 166.0;
                        break;
                    default:
                        break;
                }
                // The same value is written to max and returned, so a caller can use either one.
                max = maxRate;
                return maxRate;
            }
        }

        /// <summary>
        /// Builds the start-position choices for the injector step and the text of its summary.
        /// </summary>
        public class TTInjectorHelper
        {
            public static List<DataBindingHelper.EnumerationValue> GetStartPositionList()
            {
                return GetStartPositionEnumList();
            }

            private static List<DataBindingHelper.EnumerationValue> GetStartPositionEnumList()
            {
                // Display text comes from GetStartPositionString with specified set to true, so
                // the method-parameter text is never used in this list. The values are
                // TTInjectorStartPosition members cast to int.
                return new List<DataBindingHelper.EnumerationValue>
                    (
                        new DataBindingHelper.EnumerationValue[] 
							    { 
								    new DataBindingHelper.EnumerationValue(GetStartPositionString(TTInjectorStartPosition.Inject,true), (int)TTInjectorStartPosition.Inject),
								    new DataBindingHelper.EnumerationValue(GetStartPositionString(TTInjectorStartPosition.Fill,true), (int)TTInjectorStartPosition.Fill),
							    }
                    );
            }

            /// <summary>
            /// The list text is the enum member name, not a resource string, so it is not
            /// localised.
            /// </summary>
            private static string GetStartPositionString(TTInjectorStartPosition value, bool specified)
            {
                if (!specified)
                {
                    return FlexCubeMethodResources.Enum_TTStartPostionEnum_MethodParameter;
                }

                return value.ToString();
            }

            /// <summary>
            /// -1 and unknown values return false, meaning no start position is set. The out value
            /// then stays Inject and must not be used.
            /// </summary>
            private static bool GetStartPosition(int startPosition, out TTInjectorStartPosition startPositionEnum)
            {
                // Assigned first because an out parameter must be set on every path, including the
                // paths that return false.
                startPositionEnum = TTInjectorStartPosition.Inject;

                switch (startPosition)
                {
                    case -1:
                        return false;
                    case (int)TTInjectorStartPosition.Inject:
                        startPositionEnum = TTInjectorStartPosition.Inject;
                        return true;
                    case (int)TTInjectorStartPosition.Fill:
                        startPositionEnum = TTInjectorStartPosition.Fill;
                        return true;
                    default:
                        return false;
                }
            }

            /// <summary>
            /// The summary starts with the index, with no separator in front. For example, index 2
            /// with start position Fill gives "2", the separator, then String_TTStartParameter
            /// filled with "Fill"; when the start position is -1 or unknown, the result is just
            /// "2".
            /// </summary>
            public static string GetParameter(ITTInjectorStartPosition ttentry)
            {
                StringBuilder sb = new StringBuilder();

                // The index is written first with no leading separator. The start position is
                // appended only when it is valid.
                sb.Append(ttentry.Index);

                TTInjectorStartPosition startposition;

                if (GetStartPosition(ttentry.StartPosition, out startposition))
                {
                    sb.Append(FlexCubeMethodResources.String_TTParameterSeparator);
                    // AppendFormat formats the enum argument through its ToString, so the member
                    // name, for example "Fill", is inserted rather than a number.
                    sb.AppendFormat(FlexCubeMethodResources.String_TTStartParameter, startposition);
                }

                return sb.ToString();
            }
        }

        /// <summary>
        /// Builds the summary for a set-lines entry: a separator, the formatted index, then another
        /// separator.
        /// </summary>
        public class TTRemoteBoxSetLinesHelper
        {
            /// <summary>
            /// Wraps the index in separators on both sides.
            /// </summary>
            public static string GetParameter(ITTSetLines ttentry)
            {
                StringBuilder sb = new StringBuilder();

                sb.Append(FlexCubeMethodResources.String_TTParameterSeparator);
                sb.AppendFormat(FlexCubeMethodResources.String_TTRemoteBoxIndexParameter, ttentry.Index);
                sb.Append(FlexCubeMethodResources.String_TTParameterSeparator);

                return sb.ToString();
            }
        }

        /// <summary>
        /// Gives the same layout as TTRemoteBoxSetLinesHelper, using the scan-lines entry's index.
        /// </summary>
        public class TTRemoteBoxScanLinesHelper
        {
            /// <summary>
            /// Wraps the index in separators on both sides.
            /// </summary>
            public static string GetParameter(ITTScanLines ttentry)
            {
                StringBuilder sb = new StringBuilder();

                sb.Append(FlexCubeMethodResources.String_TTParameterSeparator);
                sb.AppendFormat(FlexCubeMethodResources.String_TTRemoteBoxIndexParameter, ttentry.Index);
                sb.Append(FlexCubeMethodResources.String_TTParameterSeparator);

                return sb.ToString();
            }
        }

        /// <summary>
        /// Reads and writes the name of event entries and formats summaries for event, event-wait
        /// and wait entries.
        /// </summary>
        public class TTEventsHelper
        {
            public static void SetITTNameData(string[] strParamArray, ITTEvent ttentry)
            {
                // Only the first element is used, so the array must not be empty.
                ttentry.Name = strParamArray[0];
            }

            /// <summary>
            /// Returns the name unchanged. A null name gives an empty string, because
            /// StringBuilder.Append ignores a null string.
            /// </summary>
            public static string GetEventNameInstruction(ITTEvent ttentry)
            {
                var sb = new StringBuilder();
                sb.Append(ttentry.Name);
                return sb.ToString();
            }

            /// <summary>
            /// Formats the name into String_TTNameParameter. GetEventWaitParameters does the same
            /// for an event-wait entry.
            /// </summary>
            public static string GetParameter(ITTEvent ttentry)
            {
                StringBuilder sb = new StringBuilder();

                sb.AppendFormat(FlexCubeMethodResources.String_TTNameParameter, ttentry.Name);

                return sb.ToString();
            }

            public static string GetEventWaitParameters(ITTEventWait ttentry)
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendFormat(FlexCubeMethodResources.String_TTNameParameter, ttentry.Name);
                return sb.ToString();
            }

            /// <summary>
            /// AppendFormat formats WaitTime with the current culture, so any decimal separator in
            /// it follows the user's locale.
            /// </summary>
            public static string GetWaitParameters(ITTWait ttentry)
            {
                var sb = new StringBuilder();
                sb.AppendFormat(FlexCubeMethodResources.String_TTWaitTimeParameter, ttentry.WaitTime);
                return sb.ToString();
            }
        }

        public class TTGradientHelper
        {
            /// <summary>
            /// Nothing is appended, so the result is an empty string whatever the entry holds.
            /// </summary>
            public static string GetParameter(FlexCubeMethod.Virgo.Gradient.StartGradient ttentry)
            {
                StringBuilder sb = new StringBuilder();

                return sb.ToString();
            }
        }

        public class TTDetectorHelper
        {
            /// <summary>
            /// The summary is only the entry's Index, written by StringBuilder.Append with no label
            /// or separator.
            /// </summary>
            public static string GetParameter(FlexCubeMethod.Virgo.ConductivityDetector.MeasureConductivity ttentry)
            {
                StringBuilder sb = new StringBuilder();

                sb.Append(ttentry.Index);

                return sb.ToString();
            }
        }

        public class TTVADetectorHelper
        {
            /// <summary>
            /// Like the conductivity helper, the summary is just the Index text with no label.
            /// </summary>
            public static string GetParameter(FlexCubeMethod.Virgo.AmperometricDetector.MeasureCurrent ttentry)
            {
                StringBuilder sb = new StringBuilder();

                sb.Append(ttentry.Index);

                return sb.ToString();
            }

            /// <summary>
            /// Same Index-only summary as the MeasureCurrent overload, chosen by the entry's type.
            /// </summary>
            public static string GetParameter(FlexCubeMethod.Virgo.AmperometricDetector.MeasureCharge ttentry)
            {
                StringBuilder sb = new StringBuilder();

                sb.Append(ttentry.Index);

                return sb.ToString();
            }
        }

        public class TTPumpHelper
        {
            /// <summary>
            /// The pressure summary is the Index text alone, in the same way as the detector
            /// helpers.
            /// </summary>
            public static string GetParameter(FlexCubeMethod.Virgo.Pump.MeasurePressure ttentry)
            {
                StringBuilder sb = new StringBuilder();

                sb.Append(ttentry.Index);

                return sb.ToString();
            }
        }

        public class TTAbsorbanceDetectorHelper
        {
            /// <summary>
            /// Unlike the other detector helpers, this summary is built from Channel rather than
            /// Index, again with no label.
            /// </summary>
            public static string GetParameter(FlexCubeMethod.Lumen.AbsorbanceDetector.MeasureAbsorbance ttentry)
            {
                StringBuilder sb = new StringBuilder();

                sb.Append(ttentry.Channel);

                return sb.ToString();
            }
        }

        /// <summary>
        /// Parses and writes the regeneration time of an MSM step and builds its on/off summary.
        /// </summary>
        public class TTMsmStepHelper
        {
            private const double FLOW_WILD_CARD = 0.0;

            #region Constants

            private static double TOLERANCE;

            #endregion

            public static void SetITTRegenerationTimeData(string[] strParamArray, FlexCubeMethod.Virgo.MSM.ITTMsmStep ttentry)
            {

                // Only index 1 is read, so the array needs at least two entries. Parsing uses the
                // invariant culture.
                double regenerationTime = Convert.ToDouble(strParamArray[1], CultureInfo.InvariantCulture);

                // TOLERANCE is never assigned in this class, so it stays 0. Any nonzero time is
                // stored, and exactly 0 leaves the current RegenerationTime unchanged.
                if (Math.Abs(regenerationTime) > TOLERANCE)
                {
                    ttentry.RegenerationTime = regenerationTime;
                }
            }

            /// <summary>
            /// Formats a double with the current culture, so 2.5 may show as "2,5".
            /// GetMsmRegenerationTimeInstruction instead writes the invariant form "2.5".
            /// </summary>
            public static string GetString(double input)
            {
                return string.Format(@"{0}", input);
            }

            /// <summary>
            /// A bool formats as "True" or "False".
            /// </summary>
            public static string GetBoolString(bool value)
            {
                return string.Format(@"{0}", value);
            }

            /// <summary>
            /// Produces "time,-1", for example "2.5,-1". The second field is always the wild card
            /// -1, and only index 1 is read back by SetITTRegenerationTimeData.
            /// </summary>
            public static string GetMsmRegenerationTimeInstruction(FlexCubeMethod.Virgo.MSM.ITTMsmStep ttentry)
            {
                var sb = new StringBuilder();
                // The double is formatted with the invariant culture, matching
                // SetITTRegenerationTimeData, which parses with the invariant culture.
                sb.Append(ttentry.RegenerationTime.ToString(CultureInfo.InvariantCulture));
                sb.Append(@",");
				const Int32 VALVE_WILD_CARD = -1;
                sb.Append(VALVE_WILD_CARD);
                return sb.ToString();
            }

            /// <summary>
            /// For example, ExecutionCondition true with a time of 2.5 gives the regeneration
            /// format filled with "2.5", then the separator, then the on text. False gives only the
            /// off text.
            /// </summary>
            public static string GetParameter(FlexCubeMethod.Virgo.MSM.ITTMsmStep ttentry)
            {
                StringBuilder sb = new StringBuilder();
                // The regeneration time is shown only when the step is on; otherwise the summary
                // is just the off text.
                if (ttentry.ExecutionCondition)
                {
                    sb.AppendFormat(FlexCubeMethodResources.String_TTRegenerationTimeParameter, GetString(ttentry.RegenerationTime));
                    sb.Append(FlexCubeMethodResources.String_TTParameterSeparator);
                }

                sb.Append(ttentry.ExecutionCondition ? FlexCubeMethodResources.String_TTOn : FlexCubeMethodResources.String_TTOff);
                return sb.ToString();
            }
        }

        /// <summary>
        /// Follows the same rate parsing, instruction and on/off summary pattern as the stirrer and
        /// peristaltic pump helpers. The difference is that this summary starts with the index.
        /// </summary>
        public class TTPeristalticMsmHelper
        {
            private const double FLOW_WILD_CARD = 0.0;

            #region Constants

            private static double TOLERANCE;

            #endregion

            public static void SetITTRateData(string[] strParamArray, UserControls.BaseControls.ITTModule ttentry)
            {

                // Rate is parsed as an integer with the invariant culture, so a value with a
                // fractional part throws FormatException.
                int rate = Convert.ToInt32(strParamArray[1], CultureInfo.InvariantCulture);

                // TOLERANCE is 0 here, so any nonzero rate is stored and 0 keeps the previous
                // Rate.
                if (Math.Abs(rate) > TOLERANCE)
                {
                    ttentry.Rate = rate;
                }
            }

            public static string GetString(Int32 input)
            {
                return string.Format(@"{0}", input);
            }

            public static string GetBoolString(bool value)
            {
                return string.Format(@"{0}", value);
            }

            /// <summary>
            /// Produces "rate,-1", for example "30,-1". SetITTRateData reads the rate back from
            /// index 1.
            /// </summary>
            public static string GetPeristalticMsmRateInstruction(UserControls.BaseControls.ITTModule ttentry)
            {
                var sb = new StringBuilder();
                // StringBuilder.Append(int) writes plain digits, so a rate of 30 followed by the
                // comma and wild card gives "30,-1".
                sb.Append(ttentry.Rate);
                sb.Append(@",");
				const Int32 VALVE_WILD_CARD = -1;
                sb.Append(VALVE_WILD_CARD);
                return sb.ToString();
            }


            /// <summary>
            /// For example, index 1, on, rate 30 gives the index text, separator, rate text,
            /// separator and on text. When off, the rate part is left out but the index and its
            /// separator remain.
            /// </summary>
            public static string GetParameter(UserControls.Virgo.PeristalticMsm.ITTPeristalticMsm ttentry)
            {
                StringBuilder sb = new StringBuilder();

                sb.AppendFormat(FlexCubeMethodResources.String_TTIndexParameter, GetString(ttentry.Index));
                sb.Append(FlexCubeMethodResources.String_TTParameterSeparator);

                // The rate appears only when the module is on.
                if (ttentry.OnOff)
                {
                    sb.AppendFormat(FlexCubeMethodResources.String_TTRateParameter, GetString(ttentry.Rate));
                    sb.Append(FlexCubeMethodResources.String_TTParameterSeparator);
                }

                sb.Append(ttentry.OnOff ? FlexCubeMethodResources.String_TTOn : FlexCubeMethodResources.String_TTOff);

                return sb.ToString();
            }
        }

        /// <summary>
        /// Rate helper for the peristaltic pump, with the same structure as TTStirrerHelper.
        /// </summary>
        public class TTPeristalticPumpHelper
        {
            private const double FLOW_WILD_CARD = 0.0;

            #region Constants

            private static double TOLERANCE;

            #endregion

            public static void SetITTRateData(string[] strParamArray, UserControls.BaseControls.ITTModule ttentry)
            {

                // Rate is parsed as an integer with the invariant culture. Index 1 must exist.
                int rate = Convert.ToInt32(strParamArray[1], CultureInfo.InvariantCulture);

                // TOLERANCE is 0 here, so a rate of 0 never overwrites the current Rate.
                if (Math.Abs(rate) > TOLERANCE)
                {
                    ttentry.Rate = rate;
                }
            }

            public static string GetString(Int32 input)
            {
                return string.Format(@"{0}", input);
            }

            public static string GetBoolString(bool value)
            {
                return string.Format(@"{0}", value);
            }

            /// <summary>
            /// Produces "rate,-1". The -1 fills the second field in the same layout as the other
            /// rate instructions.
            /// </summary>
            public static string GetPeristalticPumpRateInstruction(UserControls.BaseControls.ITTModule ttentry)
            {
                var sb = new StringBuilder();
                sb.Append(ttentry.Rate);
                sb.Append(@",");
				const Int32 VALVE_WILD_CARD = -1;
                sb.Append(VALVE_WILD_CARD);
                return sb.ToString();
            }

            /// <summary>
            /// When on, the summary is the rate text, the separator and the on text. When off, it
            /// is only the off text, with no leading index.
            /// </summary>
            public static string GetParameter(UserControls.BaseControls.ITTModule ttentry)
            {
                StringBuilder sb = new StringBuilder();

                if (ttentry.OnOff)
                {
                    sb.AppendFormat(FlexCubeMethodResources.String_TTRateParameter, GetString(ttentry.Rate));
                    sb.Append(FlexCubeMethodResources.String_TTParameterSeparator);
                }

                sb.Append(ttentry.OnOff ? FlexCubeMethodResources.String_TTOn : FlexCubeMethodResources.String_TTOff);

                return sb.ToString();
            }
        }

        /// <summary>
        /// Rate helper for stirrer entries: parses the rate, writes the rate instruction and builds
        /// the on/off summary.
        /// </summary>
        public class TTStirrerHelper
        {
            private const double FLOW_WILD_CARD = 0.0;

            #region Constants

            private static double TOLERANCE;

            #endregion

            public static void SetITTRateData(string[] strParamArray, UserControls.BaseControls.ITTModule ttentry)
            {

                // Rate is parsed as an integer with the invariant culture. Index 1 must exist.
                int rate = Convert.ToInt32(strParamArray[1], CultureInfo.InvariantCulture);

                // TOLERANCE is 0 here, so a rate of 0 never overwrites the current Rate.
                if (Math.Abs(rate) > TOLERANCE)
                {
                    ttentry.Rate = rate;
                }
            }

            public static string GetString(Int32 input)
            {
                return string.Format(@"{0}", input);
            }

            public static string GetBoolString(bool value)
            {
                return string.Format(@"{0}", value);
            }

            /// <summary>
            /// Produces "rate,-1", for example "200,-1". Index 1 is read back by SetITTRateData.
            /// </summary>
            public static string GetStirrerRateInstruction(UserControls.BaseControls.ITTModule ttentry)
            {
                var sb = new StringBuilder();
                sb.Append(ttentry.Rate);
                sb.Append(@",");
				const Int32 VALVE_WILD_CARD = -1;
                sb.Append(VALVE_WILD_CARD);
                return sb.ToString();
            }

            /// <summary>
            /// Same layout as TTPeristalticPumpHelper.GetParameter: the rate appears only when the
            /// module is on.
            /// </summary>
            public static string GetParameter(UserControls.BaseControls.ITTModule ttentry)
            {
                StringBuilder sb = new StringBuilder();
                if (ttentry.OnOff)
                {
                    sb.AppendFormat(FlexCubeMethodResources.String_TTRateParameter, GetString(ttentry.Rate));
                    sb.Append(FlexCubeMethodResources.String_TTParameterSeparator);
                }

                sb.Append(ttentry.OnOff ? FlexCubeMethodResources.String_TTOn : FlexCubeMethodResources.String_TTOff);

                return sb.ToString();
            }
        }

        /// <summary>
        /// Parses, writes and describes pump-for entries that carry a flow and two optional solvent
        /// channels, and builds the channel choices.
        /// </summary>
        public class TTPumpForHelper
        {
            #region Constants

            /// <summary>
            /// Threshold for treating a parsed flow as zero. It is only used by SetITTPumpForData.
            /// </summary>
            private static double TOLERANCE = 0.001;

            #endregion

            /// <summary>
            /// Written to the instruction for an unspecified channel and recognised again by
            /// GetSolventChannelPosition, which returns false for it.
            /// </summary>
            private const int SOLVENT_CHANNEL_WILD_CARD = -1;
            /// <summary>
            /// Written as the flow when FlowSpecified is false. SetITTPumpForData treats any flow
            /// within TOLERANCE of zero as unspecified.
            /// </summary>
            private const double FLOW_WILD_CARD = 0.0;

            /// <summary>
            /// Converts the instrument's 0-based channel number to the enum. The return value says
            /// whether a real channel was given; solventEnum is always assigned but only means
            /// something when true is returned.
            /// </summary>
            private static bool GetSolventChannelPosition(int fwPosition, out TTSolventChannelEnum solventEnum)
            {
                solventEnum = TTSolventChannelEnum.Position1;

                // Only 0 and 1 are real channels. For example, 1 gives Position2 and true, while 2
                // gives false with solventEnum left at Position1.
                switch (fwPosition)
                {
                    case SOLVENT_CHANNEL_WILD_CARD:
                        return false;
                    case 0:
                        solventEnum = TTSolventChannelEnum.Position1;
                        return true;
                    case 1:
                        solventEnum = TTSolventChannelEnum.Position2;
                        return true;
                    default:
                        return false;
                }
            }

            public static void SetITTPumpForData(string[] strParamArray, ITTPumpFor ttentry)
            {
                // Index 2 holds the flow, and indexes 3 and 4 hold the solvent channels A and B.
                // Indexes 0 and 1 are not read here, so the array must have at least five entries
                // or an IndexOutOfRangeException is thrown. Parsing uses the invariant culture, so
                // a decimal point is always expected, whatever the user's locale.
                double flow = Convert.ToDouble(strParamArray[2], CultureInfo.InvariantCulture);

                // A flow within 0.001 of zero counts as the wild card written by
                // GetPumpInstruction (0.0). It clears FlowSpecified and leaves Flow as it was, so
                // a round trip keeps "from method" rather than storing a flow of 0.
                if (Math.Abs(flow) < TOLERANCE)
                {
                    ttentry.FlowSpecified = false;
                }
                else
                {
                    ttentry.Flow = flow;
                    ttentry.FlowSpecified = true;
                }


                // Channel A comes from index 3. Convert.ToInt32 throws FormatException for
                // non-integer text such as "0.5".
                var fwPosition = Convert.ToInt32(strParamArray[3], CultureInfo.InvariantCulture);

                TTSolventChannelEnum solventEnum;

                // -1 (the wild card) or any value other than 0 or 1 makes the channel unspecified.
                // In that case the previous SolventChannelA is kept rather than overwritten with
                // the Position1 default from the out parameter.
                ttentry.SolventChannelASpecified = GetSolventChannelPosition(fwPosition, out solventEnum);
                // Trace: "-1" gives SolventChannelASpecified false and leaves SolventChannelA
                // unchanged, while "1" gives true and Position2.
                ttentry.SolventChannelA = ttentry.SolventChannelASpecified ? solventEnum : ttentry.SolventChannelA;

                // The same local is reused for channel B; the value read for A has already been
                // applied.
                fwPosition = Convert.ToInt32(strParamArray[4], CultureInfo.InvariantCulture);

                ttentry.SolventChannelBSpecified = GetSolventChannelPosition(fwPosition, out solventEnum);
                // Follows the same rule as channel A, so each channel's specified flag is set
                // independently of the other.
                ttentry.SolventChannelB = ttentry.SolventChannelBSpecified ? solventEnum : ttentry.SolventChannelB;
            }

            /// <summary>
            /// Uses the channel A format string so that the texts read as channel A positions. The
            /// values are the same two enum members as in the B list.
            /// </summary>
            public static List<DataBindingHelper.EnumerationValue> GetSolventChannelAList()
            {
                return GetSolventChannelEnumList(FlexCubeMethodResources.String_SolventChannelA);
            }

            public static List<DataBindingHelper.EnumerationValue> GetSolventChannelBList()
            {
                return GetSolventChannelEnumList(FlexCubeMethodResources.String_SolventChannelB);
            }

            /// <summary>
            /// Item values are the enum members themselves, not int casts as in the other lists.
            /// GenerateSolventEnumItems relies on this when it casts Value back to
            /// TTSolventChannelEnum.
            /// </summary>
            public static List<DataBindingHelper.EnumerationValue> GetSolventChannelEnumList(string formatString)
            {
                return new List<DataBindingHelper.EnumerationValue>
                    (
                        new DataBindingHelper.EnumerationValue[]
                        {
                            new DataBindingHelper.EnumerationValue(GetSolventChannelString(formatString, TTSolventChannelEnum.Position1, true), TTSolventChannelEnum.Position1),
                            new DataBindingHelper.EnumerationValue(GetSolventChannelString(formatString, TTSolventChannelEnum.Position2, true), TTSolventChannelEnum.Position2)
                        }
                    );
            }

            /// <summary>
            /// The format string receives the 1-based channel number, so Position1 shows as 1 and
            /// Position2 as 2. Any other enum value throws ArgumentException.
            /// </summary>
            public static string GetSolventChannelString(string positionFormatString, TTSolventChannelEnum value, bool specified)
            {
                if (!specified)
                {
                    return FlexCubeMethodResources.Enum_TTSolventChannelEnum_MethodParameter;
                }

                if (TTSolventChannelEnum.Position1.Equals(value))
                {
                    // For example, a format of "A{0}" gives "A1". Position2 below gives "A2" with
                    // the same format.
                    return string.Format(positionFormatString, 1);
                }

                if (TTSolventChannelEnum.Position2.Equals(value))
                {
                    return string.Format(positionFormatString, 2);
                }

                throw new ArgumentException(string.Format("Unknown Enum value {0}", value));
            }

            /// <summary>
            /// The flow is formatted with the current culture and the unit is appended with no
            /// space, for example 1.5 and "ml/min" give "1.5ml/min".
            /// </summary>
            public static string GetFlowString(double flow, string flowUnit, bool specified)
            {
                if (specified)
                {
                    // Unlike GetPumpInstruction, which writes invariant text for parsing, this
                    // uses the current culture. 1.5 may therefore show as "1,5ml/min".
                    return string.Format("{0}{1}", flow, flowUnit);
                }
                else
                {
                    // An unspecified flow shows the same method-parameter resource as an
                    // unspecified solvent channel.
                    return FlexCubeMethodResources.Enum_TTSolventChannelEnum_MethodParameter;
                }
            }


            /// <summary>
            /// Converts between the time-table channel enum and the device-settings channel enum.
            /// Only Position1 and Position2 are supported; any other value throws
            /// ArgumentException.
            /// </summary>
            public static FlexCubeDeviceSettingsSolventChannelEnum MapEnum(TTSolventChannelEnum enumItem)
            {
                if (enumItem.Equals(TTSolventChannelEnum.Position1))
                {
                    return FlexCubeDeviceSettingsSolventChannelEnum.Position1;
                }
                else if (enumItem.Equals(TTSolventChannelEnum.Position2))
                {
                    return FlexCubeDeviceSettingsSolventChannelEnum.Position2;
                }

                throw new ArgumentException(string.Format("Invalid valve version enum {0}", enumItem));
            }

            /// <summary>
            /// The inverse of the mapping above, with the same two supported values.
            /// </summary>
            public static TTSolventChannelEnum MapEnum(FlexCubeDeviceSettingsSolventChannelEnum enumItem)
            {
                if (enumItem.Equals(FlexCubeDeviceSettingsSolventChannelEnum.Position1))
                {
                    return TTSolventChannelEnum.Position1;
                }
                else if (enumItem.Equals(FlexCubeDeviceSettingsSolventChannelEnum.Position2))
                {
                    return TTSolventChannelEnum.Position2;
                }

                throw new ArgumentException(string.Format("Invalid valve version enum {0}", enumItem));
            }

            /// <summary>
            /// Produces "flow,A,B", for example "1.5,0,-1" for flow 1.5, channel A at Position1 and
            /// channel B unspecified. The layout must stay in step with the indexes read back by
            /// SetITTPumpForData.
            /// </summary>
            public static string GetPumpInstruction(ITTPumpFor ttentry)
            {
                var sb = new StringBuilder();

                // An unspecified flow is written as 0.0, and SetITTPumpForData reads a value below
                // 0.001 back as unspecified. A real flow of 0 therefore cannot be stored as
                // specified.
                sb.Append((ttentry.FlowSpecified ? ttentry.Flow : FLOW_WILD_CARD).ToString(CultureInfo.InvariantCulture));
                sb.Append(@",");
				const Int32 VALVE_WILD_CARD = -1;
                // Position1 maps to 0 and Position2 to 1, the reverse of
                // GetSolventChannelPosition. Any other enum value, or an unspecified channel,
                // stays at -1.
                var fwPosition = VALVE_WILD_CARD;
                // Only a specified channel can replace the wild card. A specified value other than
                // Position1 or Position2 still writes -1, which SetITTPumpForData reads back as
                // unspecified.
                if (ttentry.SolventChannelASpecified)
                {
                    TTSolventChannelEnum solvent = ttentry.SolventChannelA;
                    if (TTSolventChannelEnum.Position1.Equals(solvent))
                    {
                        fwPosition = 0;
                    }
                    else if (TTSolventChannelEnum.Position2.Equals(solvent))
                    {
                        fwPosition = 1;
                    }
                }
                sb.Append(fwPosition);
                sb.Append(@",");

                // Reset to the wild card so that channel B does not inherit channel A's value when
                // B is unspecified.
                fwPosition = VALVE_WILD_CARD;
                if (ttentry.SolventChannelBSpecified)
                {
                    TTSolventChannelEnum solvent = ttentry.SolventChannelB;
                    if (TTSolventChannelEnum.Position1.Equals(solvent))
                    {
                        fwPosition = 0;
                    }
                    else if (TTSolventChannelEnum.Position2.Equals(solvent))
                    {
                        fwPosition = 1;
                    }
                }
                // Trace: flow 2 specified, A unspecified and B at Position2 gives "2,-1,1";
                // SetITTPumpForData then leaves A unspecified and sets B to Position2.
                sb.Append(fwPosition);

                return sb.ToString();
            }

            /// <summary>
            /// Generates the enum entries.
            /// </summary>
            /// <param name="validEnums">The valid enums.</param>
            /// <returns>List of values needed for the solvents table entry</returns>
            public static List<EnumEntry> GenerateSolventEnumItems(IEnumerable<DataBindingHelper.EnumerationValue> validEnums)
            {
                // Entries are added in the same order as validEnums. An empty input gives an empty
                // list, and a null input throws NullReferenceException when the foreach starts.
                List<EnumEntry> solventEnums = new List<EnumEntry>();
                foreach (DataBindingHelper.EnumerationValue enumerationValue in validEnums)
                {
                    string entryKey = string.Empty;

                    // Each Value must hold a TTSolventChannelEnum; the cast throws
                    // InvalidCastException otherwise. Values that are neither Position1 nor
                    // Position2 are skipped.
                    TTSolventChannelEnum entryValue = (TTSolventChannelEnum)enumerationValue.Value;

                    // entryKey stays empty for any other value, and the check below uses that to
                    // skip the item. The keys are the member names as fixed text.
                    if (entryValue.Equals(TTSolventChannelEnum.Position1))
                        entryKey = "Position1";
                    else if (entryValue.Equals(TTSolventChannelEnum.Position2))
                        entryKey = "Position2";

                    if (!string.IsNullOrEmpty(entryKey))
                        solventEnums.Add(new EnumEntry(entryKey, (TTSolventChannelEnum)enumerationValue.Value, enumerationValue.DisplayText));
                }
                return solventEnums;
            }

            /// <summary>
            /// Every part, including the first, is preceded by the separator, so the result starts
            /// with a separator.
            /// </summary>
            public static string GetParameter(ITTPumpFor ttentry)
            {
                StringBuilder sb = new StringBuilder();

                sb.Append(FlexCubeMethodResources.String_TTParameterSeparator);
                // Flow text comes from GetFlowString and each channel text from
                // GetSolventChannelString with its own A or B format, so an unspecified part shows
                // the method-parameter text. A specified channel other than Position1 or Position2
                // makes GetSolventChannelString throw ArgumentException.
                sb.AppendFormat(FlexCubeMethodResources.String_TTPumpParameterFlow, GetFlowString(ttentry.Flow, ttentry.Flow_Unit, ttentry.FlowSpecified));
                sb.Append(FlexCubeMethodResources.String_TTParameterSeparator);
                sb.AppendFormat(FlexCubeMethodResources.String_TTPumpParameterSolventChannelA, GetSolventChannelString(FlexCubeMethodResources.String_SolventChannelA, ttentry.SolventChannelA, ttentry.SolventChannelASpecified));
                sb.Append(FlexCubeMethodResources.String_TTParameterSeparator);
                sb.AppendFormat(FlexCubeMethodResources.String_TTPumpParameterSolventChannelB, GetSolventChannelString(FlexCubeMethodResources.String_SolventChannelB, ttentry.SolventChannelB, ttentry.SolventChannelBSpecified));

                return sb.ToString();
            }
        }

        /// <summary>
        /// Counterpart of TTInjectorHelper for TTAliasInjectorStartPosition. Its summary carries no
        /// index.
        /// </summary>
        public class TTAliasInjectorHelper
        {
            public static List<DataBindingHelper.EnumerationValue> GetStartPositionList()
            {
                return GetStartPositionEnumList();
            }

            private static List<DataBindingHelper.EnumerationValue> GetStartPositionEnumList()
            {
                // As in TTInjectorHelper, the texts are the Inject and Fill member names and the
                // values are their ints.
                return new List<DataBindingHelper.EnumerationValue>
                    (
                        new DataBindingHelper.EnumerationValue[] 
							    { 
								    new DataBindingHelper.EnumerationValue(GetStartPositionString(TTAliasInjectorStartPosition.Inject,true), (int)TTAliasInjectorStartPosition.Inject),
								    new DataBindingHelper.EnumerationValue(GetStartPositionString(TTAliasInjectorStartPosition.Fill,true), (int)TTAliasInjectorStartPosition.Fill),
							    }
                    );
            }

            /// <summary>
            /// The list text is the enum member name, not a resource string.
            /// </summary>
            private static string GetStartPositionString(TTAliasInjectorStartPosition value, bool specified)
            {
                if (!specified)
                {
                    return FlexCubeMethodResources.Enum_TTStartPostionEnum_MethodParameter;
                }

                return value.ToString();
            }

            /// <summary>
            /// -1 and unknown values return false, and the out value is left at Inject.
            /// </summary>
            private static bool GetStartPosition(int startPosition, out TTAliasInjectorStartPosition startPositionEnum)
            {
                // Assigned first so that the out parameter is set on every return path.
                startPositionEnum = TTAliasInjectorStartPosition.Inject;

                switch (startPosition)
                {
                    case -1:
                        return false;
                    case (int)TTAliasInjectorStartPosition.Inject:
                        startPositionEnum = TTAliasInjectorStartPosition.Inject;
                        return true;
                    case (int)TTAliasInjectorStartPosition.Fill:
                        startPositionEnum = TTAliasInjectorStartPosition.Fill;
                        return true;
                    default:
                        return false;
                }
            }

            public static string GetParameter(ITTAliasInjectorSwitchPosition ttentry)
            {
                StringBuilder sb = new StringBuilder();

                TTAliasInjectorStartPosition startposition;

                // When the start position is -1 or unknown, the result is an empty string.
                if (GetStartPosition(ttentry.StartPosition, out startposition))
                {
                    // The separator comes first, so a non-empty result starts with it. In
                    // TTInjectorHelper the index comes first instead.
                    sb.Append(FlexCubeMethodResources.String_TTParameterSeparator);
                    sb.AppendFormat(FlexCubeMethodResources.String_TTStartParameter, startposition);
                }

                return sb.ToString();
            }
        }
    }
}
