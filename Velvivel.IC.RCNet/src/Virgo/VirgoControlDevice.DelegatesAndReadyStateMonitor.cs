/*
 * Declares the event handler delegate types for the Virgo control device and part of its nested
 * ReadyStateMonitor, which checks whether a device property has reached a desired state. Ready
 * compares CurrentState with DesiredState and logs both. Ready and ToString both turn these
 * integer states into readable text through GetPropertyValueDescription. Only pump state and
 * column heater tolerance values get enum names. Other listed properties give empty text, and any
 * unlisted property throws.
 */
using System;
using System.IO.Ports;
using Velvivel.IC.RCNet.Communication;
using Velvivel.IC.RCNet.Helper;
using System.Diagnostics;
using Infragistics.Win;
using Velvivel.IC.Lumen;
using Velvivel.IC.Method;
using Agilent.RapidControl.Types;
using System.Xml.Serialization;
using Velvivel.IC.Control.Interfaces;
using Velvivel.IC.Method.TimeProgram;
using Velvivel.IC.Configuration;
using Velvivel.IC.RCNet.Virgo.Gradient;
using Velvivel.IC.RCNet.LogHelpers;
using Velvivel.IC.Method.ChannelData;


namespace Velvivel.IC.RCNet.Virgo
{
    /// <summary>
    /// This is the interface between RCNet and ICControl, specializing the work for the Virgo instrument
    /// </summary>
    public partial class VirgoControlDevice : IDisposable
    {
        /// <summary>
        /// Each delegate follows the standard (sender, args) event pattern and is paired with its
        /// own EventArgs type, so subscribers get data specific to the change being reported.
        /// </summary>
        public delegate void ChannelDataChangedEventHandler(object sender, ChannelDataChangedEventArgs e);
        public delegate void ConnectionChangedEventHandler(object sender, ConnectionChangedEventArgs e);
        public delegate void DosinoStatusChangedEventHandler(object sender, DosinoStatusChangedEventArgs e);
        public delegate void IcStateChangedEventHandler(object sender, IcStateChangedEventArgs e);
        public delegate void StatusChangedEventHandler(object sender, IcStatusChangedEventArgs e);
        private partial class ReadyStateMonitor
        {
            /// <summary>
            /// The result is plain equality of the two states. The log line formats both states
            /// before returning, so if Id is not handled in GetPropertyValueDescription, Ready
            /// throws even though the comparison itself succeeded.
            /// </summary>
            public bool Ready()
            {
                var result = CurrentState.Equals(DesiredState);
                Helper.Debug.Log(1, $"ID: {Id}, CurrentState: {GetPropertyValueDescription(Id, CurrentState)}, DesiredState: {GetPropertyValueDescription(Id, DesiredState)}, result: {result}");
                return result;
            }

            /// <summary>
            /// Uses the same state formatting as Ready, so it can throw for the same unhandled
            /// property ids.
            /// </summary>
            public override string ToString()
            {
                return $"Index: {Index}, DeviceProperty: {Id}, Current State: {GetPropertyValueDescription(Id, CurrentState)}, DesiredState: {GetPropertyValueDescription(Id, DesiredState)}";
            }

            /// <summary>
            /// Maps a raw integer state to text according to which property it belongs to. The
            /// result stays empty unless the property has a dedicated enum.
            /// </summary>
            private static string GetPropertyValueDescription(DeviceProperty deviceProperty, int state)
            {
                string result = string.Empty;
                switch (deviceProperty)
                {
                    // These properties carry counters, times or flags with no named values, so
                    // their descriptions are empty and the log shows blanks for them.
                    case DeviceProperty.Instrument_ExperimentTime:
                    case DeviceProperty.Instrument_RemainingTime:
                    case DeviceProperty.Instrument_MeasuredTimeFromStart:
                    case DeviceProperty.Instrument_RunCountValue:
                    case DeviceProperty.Gradient_Executed:
                    case DeviceProperty.Instrument_EventStatus:
                    case DeviceProperty.Instrument_ProfilingState:
                    case DeviceProperty.PostRun_Info:
                    case DeviceProperty.Instrument_State:
                    case DeviceProperty.PreRun_Info:
                    case DeviceProperty.MeasurementState:
                    case DeviceProperty.SSV_Countdown:
                    case DeviceProperty.Method_Limits:
                    case DeviceProperty.Gradient_ELC:
                    case DeviceProperty.AutomaticRun_Info:
                    case DeviceProperty.SampleCenter_Status:
                    case DeviceProperty.SystemMode:
                    case DeviceProperty.SuppressionState:
                    case DeviceProperty.SuppressionStateAfterRunStart:
                    case DeviceProperty.SuppressorBlockDelay:

                    case DeviceProperty.Configuration_ChargeWashState:
                    case DeviceProperty.Configuration_EluentProductionModuleState:
                    case DeviceProperty.Configuration_ExternalBackPressureState:
                    case DeviceProperty.Configuration_JacketTemperatureThermostatState:
                    case DeviceProperty.Configuration_MSDetectorState:
                    case DeviceProperty.Configuration_OverlapProtectionState:
                    case DeviceProperty.Configuration_SamplerPositionState:
                    case DeviceProperty.Configuration_SamplerProtectionState:
                    case DeviceProperty.Configuration_SamplerSyringeState:
                    case DeviceProperty.Configuration_SamplingPumpState:
                    case DeviceProperty.Configuration_RDE_State:
                    case DeviceProperty.Configuration_RESTORE_STATE:
                        // No specific state values assigned
                        break;
                    case DeviceProperty.PumpState:
                        // Enum.Parse accepts the number as a string. If it matches a defined
                        // PumpStateValue, the member name is returned. An undefined number does
                        // not fail here; the resulting value's ToString gives back the digits, so
                        // 99 becomes "99".
                        result = Enum.Parse(typeof(PumpStateValue), state.ToString()).ToString();
                        break;
                    case DeviceProperty.ColumnHeaterTolerance:
                        // Works the same way as the pump case, using ColumnHeaterToleranceValue
                        // member names.
                        result = Enum.Parse(typeof(ColumnHeaterToleranceValue), state.ToString()).ToString();
                        break;
                    default:
                        // Any property not listed above ends up here. A newly monitored property
                        // must be added to one of the cases, or every Ready and ToString call for
                        // it will throw.
                        throw new ArgumentOutOfRangeException();
                }

                return result;
            }
        }
    }
}
