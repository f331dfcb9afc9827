using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using Velvivel.IC.Control.Interfaces;
using Velvivel.IC.Control.Utility;
using Velvivel.IC.Method.TimeProgram.TimeProgramData.Dosino;

namespace Velvivel.IC.Control.ReferenceDevices
{
    using MSBDosino = Velvivel.IC.Method.Instruments.MSBDevices.Dosino;

    /// <summary>
    /// Runs the time table of a dose-in gradient on a Dosino. Once a second it takes the ratio the
    /// table gives for the elapsed time (linear between two rows, or held until the next row for a
    /// Step row) and doses at flow x ratio / 100 mL/min: it passes rate changes on, holds the unit
    /// while the ratio is 0 and continues it afterwards. When the cylinder is used up the unit is
    /// refilled (Dosino fills at its fill port, then is set back to its dosing port); with a tandem
    /// unit the other unit doses meanwhile. At the end of the table the dosing unit is stopped.
    /// Times are in minutes, volumes in mL.
    /// </summary>
    internal class DosinoGradient : IDisposable
    {
        private const int TickMilliseconds = 1000;

        private readonly object syncRoot = new object();
        private readonly ManualResetEvent stopRequested = new ManualResetEvent(false);
        private List<GradientStep> steps;
        private float flow;
        private double endTime;
        private Unit gradientUnit;
        private Unit tandemUnit;
        private Unit activeUnit;
        private double dosingRate;
        private double dosedVolume;
        private Thread worker;
        private volatile bool running;

        internal delegate void DosingEventHandler(int deviceID, int index, bool endOfRun);

        internal delegate void DosingRateEventHandler(int deviceID, int index, double dosingRate);

        internal delegate void DosingFillEventHandler(int deviceID, int index, int fillPort, double fillRate);

        internal delegate void DosingInitializeEventHandler(int deviceID, int index, int dosingPort);

        internal delegate void StatusEventHandler(int deviceID, int index, DeviceProperty propertyID, object value, ItemValueType valueType);

        internal event DosingEventHandler ContinueDosingEvent;

        internal event DosingEventHandler PauseDosingEvent;

        internal event DosingEventHandler StopDosingEvent;

        internal event DosingRateEventHandler DosingRateChangedEvent;

        internal event DosingFillEventHandler DosingFillEvent;

        internal event DosingInitializeEventHandler DosingInitializeEvent;

        internal event StatusEventHandler StatusChangedEvent;

        /// <summary>True from StartThread until the table ends or Stop is called.</summary>
        internal bool Running => running;

        /// <summary>When the table was started; the run time is counted from here.</summary>
        internal DateTime StartTime { get; private set; }

        public void Dispose()
        {
            Stop();
        }

        /// <summary>
        /// The running gradient's data; it carries no member yet.
        /// </summary>
        internal DosinoGradientData GetDosinoGradientData()
        {
            return new DosinoGradientData();
        }

        /// <summary>
        /// Takes the table to run. actualVolume and actualTandemVolume are the volumes the gradient
        /// and the tandem unit hold now, which they dose before their first refill. Returns
        /// InvalidAction while a table runs, without a gradient unit, without rows or without flow.
        /// </summary>
        internal ReturnState RunGradientProgram(double actualVolume, double actualTandemVolume, DosinoGradientTimeTableData data)
        {
            lock (syncRoot)
            {
                if (Running || data?.GradientDosino == null || data.TimeTable == null || data.TimeTable.Count == 0 || data.Flow <= 0)
                {
                    Debug.GetInstance().LogError(Debug.LEVEL1, "The dose-in gradient program cannot be run.");
                    return ReturnState.InvalidAction;
                }

                steps = data.TimeTable.ToList();
                flow = data.Flow;
                endTime = Math.Max(data.Time, steps[steps.Count - 1].Time);
                gradientUnit = new Unit(data.GradientDosino, actualVolume, data.GradientDosino.MaxRate);
                tandemUnit = data.TandemActive && data.TandemDosino != null
                    ? new Unit(data.TandemDosino, actualTandemVolume, data.TandemFillingRate)
                    : null;
                activeUnit = gradientUnit;
                dosingRate = 0;
                dosedVolume = 0;
                return ReturnState.Ok;
            }
        }

        /// <summary>
        /// Starts dosing the table taken by RunGradientProgram.
        /// </summary>
        internal ReturnState StartThread()
        {
            lock (syncRoot)
            {
                if (Running || steps == null)
                {
                    return ReturnState.InvalidAction;
                }

                stopRequested.Reset();
                StartTime = DateTime.Now;
                running = true;
                worker = new Thread(Run) { Name = "DosinoGradient", IsBackground = true };
                worker.Start();
                return ReturnState.Ok;
            }
        }

        /// <summary>
        /// Stops the table and the dosing unit; a unit being refilled finishes its fill.
        /// </summary>
        internal void Stop()
        {
            // Takes no lock: the owner calls this under its own lock, which the status handlers of
            // a running tick wait for.
            if (!running)
            {
                return;
            }

            running = false;
            stopRequested.Set();
            Unit unit = activeUnit;
            if (!unit.Filling)
            {
                StopDosingEvent?.Invoke(unit.DeviceID, unit.Index, false);
            }
        }

        /// <summary>
        /// Reports the gradient unit as not programmed (-1 for port, flow, ratio and volume).
        /// </summary>
        internal void SendInitializeStatus()
        {
            var unit = gradientUnit;
            if (unit == null)
            {
                return;
            }

            StatusChangedEvent?.Invoke(unit.DeviceID, unit.Index, DeviceProperty.DosinoGradientPort, -1, ItemValueType.Integer);
            StatusChangedEvent?.Invoke(unit.DeviceID, unit.Index, DeviceProperty.DosinoGradientFlow, -1, ItemValueType.Float);
            StatusChangedEvent?.Invoke(unit.DeviceID, unit.Index, DeviceProperty.DosinoGradientRatio, -1, ItemValueType.Float);
            StatusChangedEvent?.Invoke(unit.DeviceID, unit.Index, DeviceProperty.DosinoGradientVolume, -1, ItemValueType.Float);
        }

        /// <summary>
        /// The ratio (percent) the table gives at the given minute: the first row's before it, the
        /// last row's after it, and between two rows the straight line to the later row, or the
        /// earlier row's ratio when the later row is a Step.
        /// </summary>
        private float RatioAt(double minutes)
        {
            if (minutes <= steps[0].Time)
            {
                return steps[0].Ratio;
            }

            for (int i = 1; i < steps.Count; i++)
            {
                GradientStep from = steps[i - 1];
                GradientStep to = steps[i];
                if (minutes > to.Time)
                {
                    continue;
                }

                if (to.Curve == Curve.Step || to.Time <= from.Time)
                {
                    return from.Ratio;
                }

                return (float)(from.Ratio + (to.Ratio - from.Ratio) * (minutes - from.Time) / (to.Time - from.Time));
            }

            return steps[steps.Count - 1].Ratio;
        }

        private void Run()
        {
            Debug.GetInstance().Log(Debug.LEVEL1, "Dosino gradient started");
            try
            {
                DateTime lastTick = StartTime;
                do
                {
                    DateTime now = DateTime.Now;
                    if (!Tick((now - StartTime).TotalMinutes, (now - lastTick).TotalMinutes))
                    {
                        break;
                    }

                    lastTick = now;
                }
                while (!stopRequested.WaitOne(TickMilliseconds));
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LEVEL1, "{0}", ex);
            }

            Debug.GetInstance().Log(Debug.LEVEL1, "Dosino gradient finished");
        }

        /// <summary>
        /// One step of the run: books the volume dosed since the last tick, finishes refills that
        /// are due, refills an empty unit and doses at the rate for the elapsed time. Returns false
        /// once the table has ended or was stopped.
        /// </summary>
        private bool Tick(double elapsedMinutes, double sinceLastTick)
        {
            lock (syncRoot)
            {
                if (!running)
                {
                    return false;
                }

                double dosed = Math.Min(dosingRate * sinceLastTick, Math.Max(activeUnit.Volume, 0));
                activeUnit.Volume -= dosed;
                dosedVolume += dosed;

                FinishRefill(gradientUnit);
                FinishRefill(tandemUnit);

                if (elapsedMinutes >= endTime)
                {
                    running = false;
                    if (!activeUnit.Filling)
                    {
                        StopDosingEvent?.Invoke(activeUnit.DeviceID, activeUnit.Index, true);
                    }

                    ReportStatus();
                    return false;
                }

                if (activeUnit.Volume <= 0 && !activeUnit.Filling)
                {
                    Refill(activeUnit);
                    Unit other = activeUnit == gradientUnit ? tandemUnit : gradientUnit;
                    if (other != null && !other.Filling)
                    {
                        activeUnit = other;
                        StatusChangedEvent?.Invoke(other.DeviceID, other.Index, DeviceProperty.DosinoGradientPort, other.DosingPort, ItemValueType.Integer);
                    }
                }

                double rate = activeUnit.Filling ? 0 : flow * RatioAt(elapsedMinutes) / 100.0;
                SetDosingRate(rate);
                ReportStatus();
                return true;
            }
        }

        /// <summary>
        /// Passes a new rate to the dosing unit: a rate of 0 holds it, a rate after a hold (or after
        /// a change of unit) continues it.
        /// </summary>
        private void SetDosingRate(double rate)
        {
            bool changedUnit = activeUnit.Paused && rate > 0;
            if (!running || (Math.Abs(rate - dosingRate) < 0.0001 && !changedUnit))
            {
                return;
            }

            if (rate <= 0)
            {
                if (!activeUnit.Paused && !activeUnit.Filling)
                {
                    PauseDosingEvent?.Invoke(activeUnit.DeviceID, activeUnit.Index, false);
                }

                activeUnit.Paused = true;
            }
            else
            {
                DosingRateChangedEvent?.Invoke(activeUnit.DeviceID, activeUnit.Index, rate);
                if (activeUnit.Paused)
                {
                    ContinueDosingEvent?.Invoke(activeUnit.DeviceID, activeUnit.Index, false);
                    activeUnit.Paused = false;
                }
            }

            dosingRate = rate;
            StatusChangedEvent?.Invoke(activeUnit.DeviceID, activeUnit.Index, DeviceProperty.DosinoGradientFlow, (float)rate, ItemValueType.Float);
        }

        private void Refill(Unit unit)
        {
            Debug.GetInstance().LogFormat(Debug.LEVEL1, "Refilling Dosino {0}/{1} with {2} mL", unit.DeviceID, unit.Index, unit.CylinderVolume);
            unit.Filling = true;
            unit.Paused = true;
            unit.FilledAt = DateTime.Now.AddMinutes(unit.FillRate > 0 ? unit.CylinderVolume / unit.FillRate : 0);
            DosingFillEvent?.Invoke(unit.DeviceID, unit.Index, unit.FillPort, unit.FillRate);
        }

        private void FinishRefill(Unit unit)
        {
            if (unit == null || !unit.Filling || DateTime.Now < unit.FilledAt)
            {
                return;
            }

            unit.Filling = false;
            unit.Volume = unit.CylinderVolume;
            DosingInitializeEvent?.Invoke(unit.DeviceID, unit.Index, unit.DosingPort);
        }

        private void ReportStatus()
        {
            float ratio = (float)(dosingRate * 100.0 / flow);
            StatusChangedEvent?.Invoke(activeUnit.DeviceID, activeUnit.Index, DeviceProperty.DosinoGradientRatio, ratio, ItemValueType.Float);
            StatusChangedEvent?.Invoke(activeUnit.DeviceID, activeUnit.Index, DeviceProperty.DosinoGradientVolume, (float)dosedVolume, ItemValueType.Float);
        }

        /// <summary>
        /// A Dosino taking part in the gradient, with the volume it still holds.
        /// </summary>
        private class Unit
        {
            internal Unit(MSBDosino dosino, double volume, double fillRate)
            {
                DeviceID = dosino.DeviceID;
                Index = dosino.Index;
                DosingPort = (int)dosino.TubingDosingPort1.Port;
                FillPort = (int)dosino.TubingFillPort.Port;
                CylinderVolume = dosino.Volume;
                FillRate = fillRate > 0 ? fillRate : dosino.MaxRate;
                Volume = volume;
                Paused = true;
            }

            internal int DeviceID { get; }
            internal int Index { get; }
            internal int DosingPort { get; }
            internal int FillPort { get; }
            internal double CylinderVolume { get; }
            internal double FillRate { get; }
            internal double Volume { get; set; }
            internal bool Paused { get; set; }
            internal bool Filling { get; set; }
            internal DateTime FilledAt { get; set; }
        }
    }
}
