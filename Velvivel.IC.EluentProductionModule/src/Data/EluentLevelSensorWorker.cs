/*
 * Drives a dosing device through a repeating eluent production cycle on a background thread, using
 * a level sensor state that is set from outside. Each 250 ms pass of the thread advances the cycle
 * by at most one step: eject the cylinder, aspirate from the eluent, water, concentrate and water
 * ports with pauses between, then push the whole contents out to the eluent port. Each hardware
 * move goes through the CMainControl and then blocks in WaitForIdle until the StateChanged handler
 * has recorded the device as DOS_STAT_IDLE. Setting ShouldStop, or calling Stop, wakes any pending
 * wait through the ManualResetEvent and pins ProductionStep at UNKNOWN. Property setters report
 * changes through StatusChanged. When there is no dosing device, sensor transitions raise
 * MessageEvent according to MonitoringAction.
 */
using System;
using System.Threading;

using Velvivel.IC.Control;
using Velvivel.IC.Control.Interfaces;
using Velvivel.IC.EluentProductionModule.Utility;
using Velvivel.IC.Method.Instruments.MSBDevices;
using Velvivel.IC.Method.Instruments.Modules;

using CockMove = Velvivel.IC.Control.Interfaces.CockMove;
using ValveCockMove = Velvivel.IC.Method.Instruments.MSBDevices.CockMove;

namespace Velvivel.IC.EluentProductionModule.Data
{
	/// <summary>
	/// Owns one worker thread and one ManualResetEvent. Dispose(true) also unsubscribes from and
	/// disposes the CMainControl handed to the constructor.
	/// </summary>
	internal class EluentLevelSensorWorker : IDisposable
	{
		#region Enumerations

		/// <summary>
		/// RaiseMessageEvent casts these values to EluentLevelSensor.ProductionMode, and the
		/// ProductionMode setter reports them as int, so the numbers 1 and 2 pass through
		/// unchanged.
		/// </summary>
		public enum EluentProductionMode
		{
			Full = 1,
			Empty = 2
		}

		/// <summary>
		/// IDLE through END_PRODUCTION_STEP are listed in the order ProcessEluentProductionSteps
		/// walks them. The ProductionStep setter raises no StatusChanged for the last two members;
		/// those steps report their own progress.
		/// </summary>
		public enum EluentProductionSteps
		{
			/// <summary>
			/// Latching state: while ProductionStep is UNKNOWN, the setter ignores every new value
			/// except IDLE.
			/// </summary>
			UNKNOWN,
			IDLE,
			EJECTING,
			ASPIRATE_ELUENT,
			WAIT_2_SEC,
			ASPIRATE_FIRSTWATER,
			WAIT_5_SEC,
			ASPIRATE_CONCENTRATE,
			WAIT_5_SEC_MIXING_CONCENTRATE,
			ASPIRATE_MAINWATER,
			WAIT_5_SEC_MIXING_ELUENT,
			DOSE_ELUENT,
			END_PRODUCTION_STEP,
			/// <summary>
			/// Reached only from END_PRODUCTION_STEP in Empty mode, when ManualControl is off and
			/// TotalVolume has reached EluentVolume.
			/// </summary>
			ELUENTPRODUCTION_WAITTIME_STARTED,
			ELUENTPRODUCTION_WAITING
		}

		/// <summary>
		/// Bits of the remote box input word that carry the level sensors: the sensor with Index n
		/// is on bit n + 3.
		/// </summary>
		public enum InputPort
		{
			INPUT1 = 4,
			INPUT2,
			INPUT3,
			INPUT4
		}

		#endregion

		#region Delegates

		/// <summary>
		/// Raised only by RaiseMessageEvent, with DeviceID, Index and the current mode cast to
		/// EluentLevelSensor.ProductionMode.
		/// </summary>
		public delegate void MessageEventHandler(Int32 device, Int32 index, EluentLevelSensor.ProductionMode productionMode, DeviceProperty itemID, Object value, ItemValueType type);

		/// <summary>
		/// Raised by RaiseStatusChanged from the tracked property setters, the step reports and
		/// every caught exception.
		/// </summary>
		public delegate void StatusChangedEventHandler(Int32 device, Int32 index, DeviceProperty itemID, Object value, ItemValueType type);

		#endregion

		public event MessageEventHandler MessageEvent;

		public event StatusChangedEventHandler StatusChanged;

		#region Declarations

		private static class LogSources
		{
			public const Int32 EluentProduction = 1;
		}

		/// <summary>
		/// Share of the cylinder volume aspirated from the eluent port first. For a Volume of 10
		/// this gives 0.04.
		/// </summary>
		private const Single FACTOR_COMPENSATION = 0.004f;

		/// <summary>
		/// Share of the cylinder volume aspirated as first water. For a Volume of 10 this gives
		/// 1.0.
		/// </summary>
		private const Single FACTOR_FIRSTWATERVOLUME = 0.1f;

		/// <summary>
		/// Share of the cylinder volume that CalculateVolumes leaves unfilled. For a Volume of 10
		/// this gives 0.06.
		/// </summary>
		private const Single FACTOR_SECURITYVOLUME = 0.006f;

		/// <summary>
		/// Initial value of both LevelSensorState and WatchSensorState. Because it differs from LOW
		/// and HIGH, the first real reading counts as a change.
		/// </summary>
		private const Int32 LEVELSENSOR_UNKNOWN = -1;

		private const Int32 LEVELSENSOR_LOW = 0;

		private const Int32 LEVELSENSOR_HIGH = 1;

		/// <summary>
		/// Valve port numbers passed to DU_Cock and DU_MakeStep and shown through the Port
		/// property.
		/// </summary>
		private const Int32 PORT_CONCENTRATE = 1;

		private const Int32 PORT_WATER = 2;

		private const Int32 PORT_ELUENT = 3;

		private const Int32 PORT_EJECT = 4;

		/// <summary>
		/// Milliseconds DoWork sleeps between passes. Each pass moves the state machine at most one
		/// step, so a cycle has at least this pause between any two steps.
		/// </summary>
		private const Int32 ProcessJobTimeout = 250;

		/// <summary>
		/// Infinity means full speed: Aspirate and EjectToEnd replace an infinite rate with
		/// DosingDevice.MaxRate before calling the control.
		/// </summary>
		private const Single SPEED_ASPIRATE_MAX = Single.PositiveInfinity;

		/// <summary>
		/// Taken only in Start, so two concurrent Start calls cannot both create and start a
		/// thread.
		/// </summary>
		private readonly Object lockBackgroundnWorkerObject = new Object();

		private Boolean activeValue;

		private Thread backgroundWorker;

		private Boolean determinationRunning;

		private Dosino dosingDeviceValue;

		private Single eluentVolumeValue;

		private Int32 levelSensorStateValue;

		private CMainControl velvivelICControl;

		private Int32 portValue;

		private EluentProductionMode productionMode;

		private EluentProductionSteps productionStepValue;
		/// <summary>
		/// Used by Wait for interruptible pauses. Setting ShouldStop to true sets the event, which
		/// ends a running Wait early. Dispose sets it, disposes it and nulls it.
		/// </summary>
		private ManualResetEvent manualResetWait = new ManualResetEvent(false);

		/// <summary>
		/// Read on the worker thread by DoWork, Wait and WaitForIdle, and written by Start, Stop
		/// and outside callers.
		/// </summary>
		private Boolean shouldStop;

		private Single totalVolumeValue;

		/// <summary>
		/// The VOLUME_ASPIRATE_* fields are recomputed inside the aspirate steps. FIRSTWATER and
		/// CONCENTRATE feed the MAINWATER value. The amounts passed to Aspirate come from the
		/// Volume* properties that CalculateVolumes fills.
		/// </summary>
		private Single VOLUME_ASPIRATE_CONCENTRATE;

		private Single VOLUME_ASPIRATE_ELUENT;

		private Single VOLUME_ASPIRATE_FIRSTWATER;

		private Single VOLUME_ASPIRATE_MAINWATER;

		#endregion

		#region Constructors

		/// <summary>
		/// Subscribes to the control's StateChanged first, so device state updates arrive from the
		/// start. The defaults are assigned while no StatusChanged subscriber can exist yet, so
		/// they raise nothing outside. DosingDevice ends up as a new Dosino, not null, so the watch
		/// branches only run once a caller sets it to null.
		/// </summary>
		public EluentLevelSensorWorker(CMainControl icMainControl)
		{
			this.velvivelICControl = icMainControl;
			if (this.velvivelICControl != null)
			{
				this.velvivelICControl.StateChanged += this.VelvivelICControl_StateChanged;
			}

			this.Concentration = 0f;
			this.DeviceID = 0;
			this.DeterminationRunning = false;
			this.DosingDevice = new Dosino();
			this.EluentVolume = 0f;
			this.Index = 0;
			this.LevelSensorState = LEVELSENSOR_UNKNOWN;
			this.ManualControl = false;
			this.ShouldStop = false;
			this.StartTime = DateTime.Now;
			this.ProductionStep = EluentProductionSteps.UNKNOWN;
			this.TargetConcentration = 0f;
			this.TotalVolume = 0f;
			this.WatchSensorState = LEVELSENSOR_UNKNOWN;
			this.DosinoState = DeviceState.DOS_STAT_UNDEFINED;
		}

		/// <summary>
		/// Dispose(false) returns immediately, so finalization releases neither the event nor the
		/// control subscription.
		/// </summary>
		~EluentLevelSensorWorker()
		{
			this.Dispose(false);
		}

		#endregion

		#region Properties

		/// <summary>
		/// Setting true puts the machine at IDLE and setting false puts it at UNKNOWN. Setting true
		/// is therefore the usual way out of the UNKNOWN latch. Setting it true again mid-cycle
		/// jumps back to IDLE.
		/// </summary>
		public Boolean Active
		{
			get
			{
				return this.activeValue;
			}

			set
			{
				this.activeValue = value;
				this.ProductionStep = this.activeValue == false ? EluentProductionSteps.UNKNOWN : EluentProductionSteps.IDLE;
			}
		}

		public Single Concentration { get; set; }

		public String Description { get; set; }

		/// <summary>
		/// The requested value is always kept in TempDeterminationRunningState. True is applied at
		/// once only when IsProcessActive is false; otherwise it takes effect when the Empty-mode
		/// waiting step finishes. False is always applied at once. Example: in Empty mode at
		/// DOSE_ELUENT, setting true leaves the getter at false until ELUENTPRODUCTION_WAITING
		/// completes.
		/// </summary>
		public Boolean DeterminationRunning
		{
			get
			{
				return this.determinationRunning;
			}

			set
			{
				this.TempDeterminationRunningState = value;
				if (value && this.IsProcessActive())
				{
					return;
				}

				this.determinationRunning = value;
			}
		}

		public Int32 DeviceID { get; set; }

		/// <summary>
		/// A null value is reported with an empty description. It also switches both modes from
		/// running the cycle to the sensor watch procedure.
		/// </summary>
		public Dosino DosingDevice
		{
			get
			{
				return this.dosingDeviceValue;
			}

			set
			{
				this.dosingDeviceValue = value;
				String dosingDeviceDescription = String.Empty;
				if (this.dosingDeviceValue != null)
				{
					dosingDeviceDescription = this.dosingDeviceValue.Description;
				}

				this.RaiseStatusChanged(DeviceProperty.EluentProductionModuleDosingDevice, dosingDeviceDescription, ItemValueType.String);
			}
		}

		public Single EluentVolume
		{
			get
			{
				return this.eluentVolumeValue;
			}

			set
			{
				this.eluentVolumeValue = value;
				this.RaiseStatusChanged(DeviceProperty.EluentProductionModuleEluentVolume, this.eluentVolumeValue, ItemValueType.Float);
			}
		}

		public Int32 Index { get; set; }

		/// <summary>
		/// Raises StatusChanged only on an actual change, so repeated writes of the same reading
		/// stay silent. Expected values are the LEVELSENSOR_* constants.
		/// </summary>
		public Int32 LevelSensorState
		{
			get
			{
				return this.levelSensorStateValue;
			}

			set
			{
				if (this.levelSensorStateValue != value)
				{
					this.levelSensorStateValue = value;
					this.RaiseStatusChanged(DeviceProperty.EluentProductionModuleSensorStatus, this.levelSensorStateValue, ItemValueType.Integer);
				}
			}
		}

		public Boolean ManualControl { get; set; }

		/// <summary>
		/// Chooses which message ProcessWatchProcedure raises when the watched sensor state is
		/// reached.
		/// </summary>
		public EluentLevelSensor.MonitoringAction MonitoringAction { get; set; }

		public EluentProductionMode ProductionMode
		{
			get
			{
				return this.productionMode;
			}

			set
			{
				this.productionMode = value;
				this.RaiseStatusChanged(DeviceProperty.EluentProductionModuleProductionMode, (int)this.productionMode, ItemValueType.Integer);
			}
		}

		public String ProductionModule { get; set; }

		/// <summary>
		/// Each step has its own StatusChanged property, except that UNKNOWN and IDLE share
		/// EluentProductionModuleStateIdle. The two wait-time steps raise nothing here.
		/// </summary>
		public EluentProductionSteps ProductionStep
		{
			get
			{
				return this.productionStepValue;
			}

			set
			{
				// This latch lets Stop or StopDosino freeze the cycle. A step running on the
				// worker thread that afterwards assigns its next step is ignored, so the cycle
				// cannot restart until IDLE is set.
				if (this.productionStepValue == EluentProductionSteps.UNKNOWN
					&& value != EluentProductionSteps.IDLE)
				{
					return;
				}

				this.productionStepValue = value;
				switch (this.productionStepValue)
				{
					case EluentProductionSteps.UNKNOWN:
						{
							this.RaiseStatusChanged(DeviceProperty.EluentProductionModuleStateIdle, this.productionStepValue, ItemValueType.Enum);
						}

						break;
					case EluentProductionSteps.IDLE:
						{
							this.RaiseStatusChanged(DeviceProperty.EluentProductionModuleStateIdle, this.productionStepValue, ItemValueType.Enum);
						}

						break;
					case EluentProductionSteps.EJECTING:
						{
							this.RaiseStatusChanged(DeviceProperty.EluentProductionModuleStateEjecting, this.productionStepValue, ItemValueType.Enum);
						}

						break;
					case EluentProductionSteps.ASPIRATE_ELUENT:
						{
							this.RaiseStatusChanged(DeviceProperty.EluentProductionModuleStateAspirateEluent, this.productionStepValue, ItemValueType.Enum);
						}

						break;
					case EluentProductionSteps.WAIT_2_SEC:
						{
							this.RaiseStatusChanged(DeviceProperty.EluentProductionModuleStateWait2Sec, this.productionStepValue, ItemValueType.Enum);
						}

						break;
					case EluentProductionSteps.ASPIRATE_FIRSTWATER:
						{
							this.RaiseStatusChanged(DeviceProperty.EluentProductionModuleStateAspiratingFirstwater, this.productionStepValue, ItemValueType.Enum);
						}

						break;
					case EluentProductionSteps.WAIT_5_SEC:
						{
							this.RaiseStatusChanged(DeviceProperty.EluentProductionModuleStateWait5Sec, this.productionStepValue, ItemValueType.Enum);
						}

						break;
					case EluentProductionSteps.ASPIRATE_CONCENTRATE:
						{
							this.RaiseStatusChanged(DeviceProperty.EluentProductionModuleStateAspirateConcentrate, this.productionStepValue, ItemValueType.Enum);
						}

						break;
					case EluentProductionSteps.WAIT_5_SEC_MIXING_CONCENTRATE:
						{
							this.RaiseStatusChanged(DeviceProperty.EluentProductionModuleStateWait5SecMixingConcentrate, this.productionStepValue, ItemValueType.Enum);
						}

						break;
					case EluentProductionSteps.ASPIRATE_MAINWATER:
						{
							this.RaiseStatusChanged(DeviceProperty.EluentProductionModuleStateAspiratingMainWater, this.productionStepValue, ItemValueType.Enum);
						}

						break;
					case EluentProductionSteps.WAIT_5_SEC_MIXING_ELUENT:
						{
							this.RaiseStatusChanged(DeviceProperty.EluentProductionModuleStateWait5SecMixingEluent, this.productionStepValue, ItemValueType.Enum);
						}

						break;
					case EluentProductionSteps.DOSE_ELUENT:
						{
							this.RaiseStatusChanged(DeviceProperty.EluentProductionModuleStateDoseEluent, this.productionStepValue, ItemValueType.Enum);
						}

						break;
					case EluentProductionSteps.END_PRODUCTION_STEP:
						{
							this.RaiseStatusChanged(DeviceProperty.EluentProductionModuleStateEndProductionStep, this.productionStepValue, ItemValueType.Enum);
						}

						break;
				}
			}
		}

		public Boolean ShouldStop
		{
			get { return this.shouldStop; }
			// Setting false only clears the flag; Wait resets the event itself before each pause.
			// Setting true also wakes a pending Wait and halts the Dosino through StopDosino.
			set
			{
				this.shouldStop = value;

				if (value)
				{
					if (this.manualResetWait != null)
					{
						this.manualResetWait.Set();
					}

					this.StopDosino();
				}
			}
		}

		public Single TargetConcentration { get; set; }

		public Single TotalVolume
		{
			get
			{
				return this.totalVolumeValue;
			}

			set
			{
				this.totalVolumeValue = value;
				this.RaiseStatusChanged(DeviceProperty.EluentProductionModuleEjectedVolume, this.totalVolumeValue, ItemValueType.Float);
			}
		}

		/// <summary>
		/// Milliseconds. Compared with elapsed milliseconds in ELUENTPRODUCTION_WAITING and
		/// formatted with TimeSpan.FromMilliseconds.
		/// </summary>
		public Double WaitingTime { get; set; }

		#endregion

		#region Properties with Hardware-Access

		/// <summary>
		/// Written by VelvivelICControl_StateChanged and polled by WaitForIdle.
		/// </summary>
		private DeviceState DosinoState { get; set; }

		/// <summary>
		/// Each write raises StatusChanged, so subscribers see the port before each valve move.
		/// </summary>
		private Int32 Port
		{
			get
			{
				return this.portValue;
			}

			set
			{
				this.portValue = value;
				this.RaiseStatusChanged(DeviceProperty.EluentProductionModulePort, this.portValue, ItemValueType.Integer);
			}
		}

		private DateTime StartTime { get; set; }

		/// <summary>
		/// Holds the last value requested through DeterminationRunning. It is copied to the field
		/// when the Empty-mode wait ends.
		/// </summary>
		private Boolean TempDeterminationRunningState { get; set; }

		/// <summary>
		/// Holds elapsed milliseconds since StartTime, cast from TotalMilliseconds, and is compared
		/// directly with WaitingTime.
		/// </summary>
		private Int32 TimeInSec { get; set; }

		/// <summary>
		/// The Volume* properties are set together by CalculateVolumes when each cycle starts.
		/// VolumeCompensation, VolumeFirstWater, VolumeConcentrate and VolumeSecondWater are the
		/// amounts Aspirate receives.
		/// </summary>
		private Single VolumeCompensation { get; set; }

		private Single VolumeConcentrate { get; set; }

		private Single VolumeDosing { get; set; }

		private Single VolumeEluent { get; set; }

		private Single VolumeFirstWater { get; set; }

		private Single VolumeSecondWater { get; set; }

		/// <summary>
		/// Last sensor state the watch logic has seen. A message fires once per transition into the
		/// trigger state, not on every pass.
		/// </summary>
		private Int32 WatchSensorState { get; set; }

		#endregion

		#region Public functions
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Performs the current step synchronously, blocking through hardware waits and pauses,
		/// then assigns the next step, so one call advances at most one step. Hardware errors
		/// inside Aspirate and EjectToEnd are only logged, and the cycle still moves on. An
		/// exception that escapes here leaves ProductionStep unchanged, so the next pass retries
		/// the same step.
		/// </summary>
		public void ProcessEluentProductionSteps()
		{
			try
			{
				switch (this.ProductionStep)
				{
					case EluentProductionSteps.IDLE:
						if (this.Active)
						{
							switch (this.ProductionMode)
							{
								case EluentProductionMode.Full:
									// Without a dosing device, Full mode only watches for HIGH.
									// WatchSensorState tracks other readings, so the next HIGH
									// counts as a new transition.
									if (this.DosingDevice == null)
									{
										if (this.LevelSensorState == LEVELSENSOR_HIGH)
										{
											this.ProcessWatchProcedure();
										}
										else if (this.WatchSensorState != this.LevelSensorState)
										{
											this.WatchSensorState = this.LevelSensorState;
										}
									}
									else
									{
										// With a device, a LOW sensor starts a cycle. Full mode
										// does not consult DeterminationRunning.
										if (this.LevelSensorState == LEVELSENSOR_LOW)
										{
											this.ProductionStep = EluentProductionSteps.EJECTING;
										}
									}
									break;
								case EluentProductionMode.Empty:
									// ManualControl starts a cycle whatever the sensor reads.
									// Otherwise only LOW starts one. Both paths require a device
									// and no running determination.
									if (this.ManualControl && this.DosingDevice != null
										&& this.DeterminationRunning == false)
									{
										this.ProductionStep = EluentProductionSteps.EJECTING;
									}
									else if (this.LevelSensorState == LEVELSENSOR_LOW
										&& this.DosingDevice != null
										&& this.DeterminationRunning == false)
									{
										this.ProductionStep = EluentProductionSteps.EJECTING;
									}
									break;
							}
						}

						break;

					case EluentProductionSteps.EJECTING:
						// InitDosingDevice first recomputes the Volume* values from the current
						// Concentration and TargetConcentration. A failure drops to UNKNOWN, and
						// the cycle only resumes after IDLE is set again, for example through
						// Active.
						if (this.InitDosingDevice() == ReturnState.Ok)
						{
							this.Port = PORT_EJECT;
							// Moves the piston to position 10000, where CheckAspirateVolume allows
							// the whole cylinder volume. This leaves the cylinder ready for the
							// aspirate steps.
							this.EjectToEnd(this.Port, SPEED_ASPIRATE_MAX);

							this.ProductionStep = EluentProductionSteps.ASPIRATE_ELUENT;
						}
						else
						{
							this.ProductionStep = EluentProductionSteps.UNKNOWN;
							this.RaiseStatusChanged(DeviceProperty.EluentProductionModuleStateError, "InitDosingDevice Failed", ItemValueType.String);
						}
						break;
					case EluentProductionSteps.ASPIRATE_ELUENT:
						this.Port = PORT_ELUENT;
						// The field and VolumeCompensation are both FACTOR_COMPENSATION times the
						// cylinder volume, for example 0.04 for a Volume of 10.
						this.VOLUME_ASPIRATE_ELUENT = this.DosingDevice.Volume * FACTOR_COMPENSATION;
						this.Aspirate(this.Port, this.VolumeCompensation, SPEED_ASPIRATE_MAX);

						this.ProductionStep = EluentProductionSteps.WAIT_2_SEC;
						break;
					case EluentProductionSteps.WAIT_2_SEC:
						// Pauses 2000 ms, or less if a stop request sets the event.
						this.Wait(2000);

						this.ProductionStep = EluentProductionSteps.ASPIRATE_FIRSTWATER;
						break;
					case EluentProductionSteps.ASPIRATE_FIRSTWATER:
						this.Port = PORT_WATER;
						// Both this field and VolumeFirstWater are 0.1 of the cylinder volume, for
						// example 1.0 for a Volume of 10.
						this.VOLUME_ASPIRATE_FIRSTWATER = this.DosingDevice.Volume * FACTOR_FIRSTWATERVOLUME;
						this.Aspirate(this.Port, this.VolumeFirstWater, SPEED_ASPIRATE_MAX);

						this.ProductionStep = EluentProductionSteps.WAIT_5_SEC;
						break;
					case EluentProductionSteps.WAIT_5_SEC:
						this.Wait(5000);

						this.ProductionStep = EluentProductionSteps.ASPIRATE_CONCENTRATE;
						break;
					case EluentProductionSteps.ASPIRATE_CONCENTRATE:
						this.Port = PORT_CONCENTRATE;
						// Float division, so a zero Concentration yields infinity or NaN rather
						// than an exception. Example: Concentration 100, TargetConcentration 5 and
						// Volume 10 give 0.5, and one percent less is 0.495.
						this.VOLUME_ASPIRATE_CONCENTRATE = (this.TargetConcentration / this.Concentration) * this.DosingDevice.Volume;
						this.VOLUME_ASPIRATE_CONCENTRATE -= this.VOLUME_ASPIRATE_CONCENTRATE / 100;
						this.Aspirate(this.Port, this.VolumeConcentrate, SPEED_ASPIRATE_MAX);

						this.ProductionStep = EluentProductionSteps.WAIT_5_SEC_MIXING_CONCENTRATE;
						break;
					case EluentProductionSteps.WAIT_5_SEC_MIXING_CONCENTRATE:
						this.Wait(5000);

						this.ProductionStep = EluentProductionSteps.ASPIRATE_MAINWATER;
						break;
					case EluentProductionSteps.ASPIRATE_MAINWATER:
						this.Port = PORT_WATER;
						// Continuing the example: 10 - 1.0 - 0.1 - 0.495 = 8.405, which equals
						// VolumeSecondWater from CalculateVolumes for the same inputs.
						this.VOLUME_ASPIRATE_MAINWATER = this.DosingDevice.Volume - this.VOLUME_ASPIRATE_FIRSTWATER - this.VOLUME_ASPIRATE_FIRSTWATER / 10 - this.VOLUME_ASPIRATE_CONCENTRATE;
						this.Aspirate(this.Port, this.VolumeSecondWater, SPEED_ASPIRATE_MAX);

						this.ProductionStep = EluentProductionSteps.WAIT_5_SEC_MIXING_ELUENT;
						break;
					case EluentProductionSteps.WAIT_5_SEC_MIXING_ELUENT:
						this.Wait(5000);

						this.ProductionStep = EluentProductionSteps.DOSE_ELUENT;
						break;
					case EluentProductionSteps.DOSE_ELUENT:
						this.Port = PORT_ELUENT;
						// Pushes the piston back to 10000 through the eluent port, delivering
						// everything aspirated in this cycle.
						this.EjectToEnd(this.Port, SPEED_ASPIRATE_MAX);

						this.ProductionStep = EluentProductionSteps.END_PRODUCTION_STEP;
						break;
					case EluentProductionSteps.END_PRODUCTION_STEP:
						switch (this.ProductionMode)
						{
							case EluentProductionMode.Full:
								// TotalVolume grows by the full cylinder Volume per cycle, not by
								// the aspirated sum. In Full mode without manual control, cycles
								// repeat until the sensor reads HIGH.
								this.ProductionStep = this.LevelSensorState == LEVELSENSOR_HIGH ? EluentProductionSteps.IDLE : EluentProductionSteps.EJECTING;
								this.TotalVolume += this.DosingDevice.Volume;
								// Under ManualControl the run ends once TotalVolume reaches
								// EluentVolume, or when the sensor is HIGH, and then drops to
								// UNKNOWN rather than IDLE. Example: EluentVolume 25 with Volume
								// 10 stops after the third cycle at 30.
								if (this.ManualControl)
								{
									this.ProductionStep = this.TotalVolume < this.EluentVolume ? this.ProductionStep : EluentProductionSteps.IDLE;
								}

								if (this.ManualControl && this.ProductionStep == EluentProductionSteps.IDLE)
								{
									this.ProductionStep = EluentProductionSteps.UNKNOWN;
								}
								break;
							case EluentProductionMode.Empty:
								// Empty mode repeats cycles until TotalVolume reaches
								// EluentVolume, then starts the waiting period. ManualControl
								// skips the wait and latches UNKNOWN.
								this.TotalVolume += this.DosingDevice.Volume;
								this.ProductionStep = this.TotalVolume < this.EluentVolume ? EluentProductionSteps.EJECTING : EluentProductionSteps.ELUENTPRODUCTION_WAITTIME_STARTED;
								if (this.ManualControl && this.ProductionStep == EluentProductionSteps.ELUENTPRODUCTION_WAITTIME_STARTED)
								{
									this.ProductionStep = EluentProductionSteps.UNKNOWN;
								}
								break;
						}
						break;
					case EluentProductionSteps.ELUENTPRODUCTION_WAITTIME_STARTED:

						// Restarts the clock, so the first report shows roughly the full
						// WaitingTime.
						this.StartTime = DateTime.Now;
						TimeSpan timeSpan = TimeSpan.FromMilliseconds(this.WaitingTime - (DateTime.Now - this.StartTime).TotalMilliseconds);
						this.TimeInSec = (Int32)(DateTime.Now - this.StartTime).TotalMilliseconds;
						this.RaiseStatusChanged(DeviceProperty.EluentProductionModuleStateWaitTimeStarted, timeSpan.ToString(), ItemValueType.String);

						this.ProductionStep = EluentProductionSteps.ELUENTPRODUCTION_WAITING;

						break;

					case EluentProductionSteps.ELUENTPRODUCTION_WAITING:

						// Each pass reports the remaining time as a string. The remainder can go
						// negative when the check below is reached late.
						timeSpan = TimeSpan.FromMilliseconds(this.WaitingTime - (DateTime.Now - this.StartTime).TotalMilliseconds);
						this.TimeInSec = (Int32)(DateTime.Now - this.StartTime).TotalMilliseconds;
						this.RaiseStatusChanged(DeviceProperty.EluentProductionModuleStateWaiting, timeSpan.ToString(), ItemValueType.String);

						if (this.TimeInSec >= this.WaitingTime)
						{
							// Writes the field directly. The setter would refuse a deferred true
							// here, because IsProcessActive is still true while in this step.
							this.determinationRunning = this.TempDeterminationRunningState;
							this.ProductionStep = EluentProductionSteps.IDLE;
							// Clears the delivered total, so the next Empty-mode fill counts from
							// zero.
							this.TotalVolume = 0;
						}
						break;
				}
			}
			catch (Exception ex)
			{
				this.RaiseStatusChanged(DeviceProperty.EluentProductionModuleStateError, ex.Message, ItemValueType.String);
				Debug.GetInstance().LogErrorFormat(LogSources.EluentProduction, "{0}", ex);
			}
		}

		#endregion

		#region NonPublic functions
		/// <summary>
		/// Only Empty mode counts as active. There, IDLE is active only while the sensor reads LOW,
		/// since a cycle is about to start, UNKNOWN is never active, and every other step is. Full
		/// mode and any exception return false.
		/// </summary>
		internal Boolean IsProcessActive()
		{
			Boolean returnValue;

			try
			{
				if (this.ProductionMode == EluentProductionMode.Empty)
				{
					switch (this.ProductionStep)
					{
						case EluentProductionSteps.IDLE:
							returnValue = this.LevelSensorState == LEVELSENSOR_LOW;
							break;
						case EluentProductionSteps.UNKNOWN:
							returnValue = false;
							break;
						default:
							returnValue = true;
							break;
					}
				}
				else
				{
					returnValue = false;
				}
			}
			catch (Exception ex)
			{
				returnValue = false;
				Debug.GetInstance().LogErrorFormat(LogSources.EluentProduction, "{0}", ex);
			}

			return returnValue;
		}

		/// <summary>
		/// Returns true once a worker thread reports alive, and false only when an exception is
		/// caught. A thread in any state other than Running, Stopped or Unstarted, such as
		/// WaitSleepJoin during its 250 ms sleep, falls through to the alive check unchanged.
		/// </summary>
		internal Boolean Start()
		{
			Boolean returnValue = false;

			try
			{
				lock (this.lockBackgroundnWorkerObject)
				{
					// Cleared before the thread starts; otherwise a new DoWork loop would exit on
					// its first check.
					this.ShouldStop = false;

					if (this.backgroundWorker == null)
					{
						this.backgroundWorker = new Thread(this.DoWork);
						this.backgroundWorker.Name = "backgroundWorker";
					}

					switch (this.backgroundWorker.ThreadState)
					{
						case ThreadState.Running:
							Debug.GetInstance().Log(LogSources.EluentProduction, "backgroundWorker is Running");
							break;
						case ThreadState.Stopped:
							// A finished thread cannot be restarted, so a fresh one is created.
							this.backgroundWorker = new Thread(this.DoWork);
							this.backgroundWorker.Priority = ThreadPriority.Normal;
							this.backgroundWorker.Start();
							break;
						case ThreadState.Unstarted:
							this.backgroundWorker.Priority = ThreadPriority.Normal;
							this.backgroundWorker.Start();
							break;
					}

					// Spins until the thread reports alive, so callers see a started thread on
					// return.
					while (this.backgroundWorker.IsAlive == false)
					{
					}

					returnValue = true;
				}
			}
			catch (Exception ex)
			{
				this.RaiseStatusChanged(DeviceProperty.EluentProductionModuleStateError, ex.Message, ItemValueType.String);
				Debug.GetInstance().LogErrorFormat(LogSources.EluentProduction, "{0}", ex);
			}

			return returnValue;
		}

		/// <summary>
		/// ShouldStop wakes any pause and halts the Dosino. UNKNOWN then makes the worker's pending
		/// step assignment ineffective. The thread gets 5000 ms to leave its loop before Abort is
		/// called.
		/// </summary>
		internal void Stop()
		{
			try
			{
				this.ShouldStop = true;
				this.ProductionStep = EluentProductionSteps.UNKNOWN;

				if (this.backgroundWorker != null)
				{
					if (this.backgroundWorker.IsAlive)
					{
						Debug.GetInstance().Log(LogSources.EluentProduction, " -  backgroundWorker.Join(5000)");
						this.backgroundWorker.Join(5000);

						if (this.backgroundWorker.IsAlive)
						{
							Debug.GetInstance().Log(LogSources.EluentProduction, " -  backgroundWorker.Abort()");
							this.backgroundWorker.Abort();
						}
						else
						{
							Debug.GetInstance().Log(LogSources.EluentProduction, " - backgroundWorker.Join()");
							this.backgroundWorker.Join();
						}
					}
				}
			}
			catch (Exception ex)
			{
				this.RaiseStatusChanged(DeviceProperty.EluentProductionModuleStateError, ex.Message, ItemValueType.String);
				Debug.GetInstance().LogErrorFormat(LogSources.EluentProduction, "{0}", ex);
			}
		}

		/// <summary>
		/// With disposing false nothing is released. The event is set before disposal so a thread
		/// blocked in Wait returns.
		/// </summary>
		protected virtual void Dispose(Boolean disposing)
		{
			if (disposing == false)
			{
				return;
			}

			if (this.velvivelICControl != null)
			{
				this.velvivelICControl.StateChanged -= this.VelvivelICControl_StateChanged;
				this.velvivelICControl.Dispose();
			}
			this.velvivelICControl = null;

			if (this.manualResetWait != null)
			{
				this.manualResetWait.Set();
				this.manualResetWait.Dispose();
			}
			this.manualResetWait = null;
		}

		/// <summary>
		/// First checks that the volume fits the piston travel still available, then turns the
		/// valve to the port. Next it waits for idle, steps the piston BACKWARD by the volume and
		/// waits again. Each failure is logged and ends the method early without telling the
		/// caller.
		/// </summary>
		private void Aspirate(Int32 port, Single volume, Single rate)
		{
			try
			{
				Debug.GetInstance().Log(LogSources.EluentProduction, "start");
				Debug.GetInstance().LogFormat(LogSources.EluentProduction, "port: {0}, volume: {1}, rate: {2}", port, volume, rate);

				if (this.velvivelICControl != null)
				{
					if (this.CheckAspirateVolume(volume))
					{
						CockMove valveRotation = this.GetValveRotation();

						Debug.GetInstance().Log(LogSources.EluentProduction, "DU_Cock");
						ReturnState returnState = this.velvivelICControl.DU_Cock(this.DosingDevice.DeviceID, this.DosingDevice.Index, port, valveRotation, (Int32)this.DosingDevice.ValveNotOverPort);
						if (returnState != ReturnState.Ok)
						{
							Debug.GetInstance().LogErrorFormat(LogSources.EluentProduction, "{0}: {1}", "DU_Cock", returnState);
						}
						else
						{
							this.WaitForIdle();

							Debug.GetInstance().Log(LogSources.EluentProduction, "DU_MakeStep");
							if (Single.IsInfinity(rate))
							{
								rate = this.DosingDevice.MaxRate;
							}

							// The literal 0.1f is passed to the control as given.
							returnState = this.velvivelICControl.DU_MakeStep(this.DosingDevice.DeviceID , this.DosingDevice.Index, port, volume, Direction.BACKWARD, 0.1f, rate);
							if (returnState != ReturnState.Ok)
							{
								Debug.GetInstance().LogErrorFormat(LogSources.EluentProduction, "{0}: {1}", "DU_MakeStep", returnState);
							}
							else
							{
								this.WaitForIdle();
							}
						}
					}
					else
					{
						Debug.GetInstance().LogErrorFormat(LogSources.EluentProduction, "{0}: {1}", "Volume error", volume);
					}
				}
				else
				{
					Debug.GetInstance().LogError(LogSources.EluentProduction, "velvivelICControl = null");
				}

				Debug.GetInstance().Log(LogSources.EluentProduction, "end");
			}
			catch (Exception ex)
			{
				this.RaiseStatusChanged(DeviceProperty.EluentProductionModuleStateError, ex.Message, ItemValueType.String);
				Debug.GetInstance().LogErrorFormat(LogSources.EluentProduction, "{0}", ex);
			}
		}

		/// <summary>
		/// Example with cylinder 10, Concentration 100, TargetConcentration 5: compensation 0.04,
		/// security 0.06, eluent 9.9, dosing 9.94, main water 9.405, concentrate 0.495, first water
		/// 1.0, second water 8.405. The four aspirated parts add up to 9.94, the dosing volume.
		/// </summary>
		private void CalculateVolumes(Single volumeCylinder)
		{
			try
			{
				this.VolumeCompensation = 0;
				this.VolumeEluent = 0;
				this.VolumeFirstWater = 0;
				this.VolumeSecondWater = 0;
				this.VolumeConcentrate = 0;

				// A zero cylinder leaves the aspirated amounts at zero and skips the division
				// below.
				if (volumeCylinder.Equals(0f))
				{
					return;
				}

				this.VolumeCompensation = FACTOR_COMPENSATION * volumeCylinder;
				Single volumeSecurity = FACTOR_SECURITYVOLUME * volumeCylinder;
				this.VolumeEluent = volumeCylinder - this.VolumeCompensation - volumeSecurity;
				this.VolumeDosing = this.VolumeEluent + this.VolumeCompensation;

				// Equivalent to eluent times (1 - TargetConcentration / Concentration). A
				// TargetConcentration of 0 makes the divisor infinite, so main water equals the
				// eluent and no concentrate is taken.
				Single volumeMainWater = this.VolumeEluent - this.VolumeEluent / (this.Concentration / this.TargetConcentration);
				this.VolumeConcentrate = this.VolumeEluent - volumeMainWater;

				this.VolumeFirstWater = FACTOR_FIRSTWATERVOLUME * volumeCylinder;

				this.VolumeSecondWater = volumeMainWater - this.VolumeFirstWater;

				Debug.GetInstance().Log(LogSources.EluentProduction, "volumeCompensation: " + this.VolumeCompensation
					+ "\nvolumeEluent: " + this.VolumeEluent.ToString()
					+ "\nvolumeDosing: " + this.VolumeDosing.ToString()
					+ "\nvolumeFirstWater: " + this.VolumeFirstWater.ToString()
					+ "\nvolumeSecondWater: " + this.VolumeSecondWater.ToString()
					+ "\nvolumeConcentrate: " + this.VolumeConcentrate.ToString());
			}
			catch (Exception ex)
			{
				this.RaiseStatusChanged(DeviceProperty.EluentProductionModuleStateError, ex.Message, ItemValueType.String);
				Debug.GetInstance().LogErrorFormat(LogSources.EluentProduction, "{0}", ex);
			}
		}

		private Boolean CheckAspirateVolume(Int32 cylinderVolume, Single volume, Int32 position)
		{
			Boolean returnValue = false;

			try
			{
				Debug.GetInstance().Log(LogSources.EluentProduction, "start");

				// Casting position to Single first keeps the division in floating point. Example:
				// position 5000 with cylinder 10 allows up to 5.0. Position 0 allows nothing above
				// zero.
				Single allowedVolume = (Single)position * cylinderVolume / 10000;
				returnValue = volume <= allowedVolume;
				Debug.GetInstance().LogFormat(LogSources.EluentProduction, "volume: {0}, allowedVolume: {1}, compare: {2}", volume, allowedVolume, returnValue);

				Debug.GetInstance().Log(LogSources.EluentProduction, "end");
			}
			catch (Exception ex)
			{
				this.RaiseStatusChanged(DeviceProperty.EluentProductionModuleStateError, ex.Message, ItemValueType.String);
				Debug.GetInstance().LogErrorFormat(LogSources.EluentProduction, "{0}", ex);
			}

			return returnValue;
		}

		private Boolean CheckAspirateVolume(Single volume)
		{
			Boolean returnValue = false;

			try
			{
				Debug.GetInstance().Log(LogSources.EluentProduction, "start");

				// GetPistonPosition and GetCylVolume both return 0 without a control, so the
				// allowed volume is 0 and any positive volume is rejected.
				Int32 position = this.GetPistonPosition();
				Debug.GetInstance().LogFormat(LogSources.EluentProduction, "position: {0}", position);

				Int32 cylinderVolume = this.GetCylVolume();

				returnValue = this.CheckAspirateVolume(cylinderVolume, volume, position);

				Debug.GetInstance().Log(LogSources.EluentProduction, "end");

			}
			catch (Exception ex)
			{
				this.RaiseStatusChanged(DeviceProperty.EluentProductionModuleStateError, ex.Message, ItemValueType.String);
				Debug.GetInstance().LogErrorFormat(LogSources.EluentProduction, "{0}", ex);
			}

			return returnValue;
		}

		/// <summary>
		/// Runs one ProcessCurrentJob per pass and checks ShouldStop only between passes, so a long
		/// step finishes before the loop ends. Start can create a new thread after this one exits.
		/// </summary>
		private void DoWork()
		{
			try
			{
				while (this.ShouldStop == false)
				{
					this.ProcessCurrentJob();
					Thread.Sleep(ProcessJobTimeout);
				}

				Debug.GetInstance().Log(LogSources.EluentProduction, "[Terminated = true]");
			}
			catch (Exception ex)
			{
				this.RaiseStatusChanged(DeviceProperty.EluentProductionModuleStateError, ex.Message, ItemValueType.String);
				Debug.GetInstance().LogErrorFormat(LogSources.EluentProduction, "{0}", ex);
			}
		}

		/// <summary>
		/// Same valve and idle sequence as Aspirate, but without a volume check: the piston moves
		/// to absolute position 10000 instead of by a volume.
		/// </summary>
		private void EjectToEnd(Int32 port, Single rate)
		{
			try
			{
				Debug.GetInstance().Log(LogSources.EluentProduction, "start");
				Debug.GetInstance().LogFormat(LogSources.EluentProduction, " deviceID: {0}, index: {1}, port: {2}, rate: {3}", this.DosingDevice.DeviceID, this.DosingDevice.Index, port, rate);

				if (this.velvivelICControl != null)
				{
					CockMove valveRotation = this.GetValveRotation();
					Debug.GetInstance().Log(LogSources.EluentProduction, "DU_Cock");
					ReturnState returnState = this.velvivelICControl.DU_Cock(this.DosingDevice.DeviceID, this.DosingDevice.Index, port, valveRotation, (Int32)this.DosingDevice.ValveNotOverPort);
					if (returnState != ReturnState.Ok)
					{
						Debug.GetInstance().LogErrorFormat(LogSources.EluentProduction, "{0}: {1}", "DU_Cock", returnState);
					}
					else
					{
						this.WaitForIdle();

						Debug.GetInstance().Log(LogSources.EluentProduction, "GoPos");

						if (Single.IsInfinity(rate))
						{
							rate = this.DosingDevice.MaxRate;
						}

						returnState = this.velvivelICControl.GoPos(this.DosingDevice.DeviceID, this.DosingDevice.Index, 10000, rate);
						if (returnState != ReturnState.Ok)
						{
							Debug.GetInstance().LogErrorFormat(LogSources.EluentProduction, "{0}: {1}", "GoPos", returnState);
						}
						else
						{
							this.WaitForIdle();
						}
					}
				}
				else
				{
					Debug.GetInstance().LogError(LogSources.EluentProduction, "velvivelICControl = null");
				}

				Debug.GetInstance().Log(LogSources.EluentProduction, "end");
			}
			catch (Exception ex)
			{
				this.RaiseStatusChanged(DeviceProperty.EluentProductionModuleStateError, ex.Message, ItemValueType.String);
				Debug.GetInstance().LogErrorFormat(LogSources.EluentProduction, "{0}", ex);
			}
		}

		/// <summary>
		/// Returns 0 when there is no control or an exception is caught.
		/// </summary>
		private Int32 GetCylVolume()
		{
			Int32 returnValue = 0;

			try
			{
				Debug.GetInstance().Log(LogSources.EluentProduction, "start");

				if (this.velvivelICControl != null)
				{
					ReturnState returnState = this.velvivelICControl.GetCylVolume(this.DosingDevice.DeviceID, this.DosingDevice.Index, out returnValue);
					if (returnState != ReturnState.Ok)
					{
						Debug.GetInstance().LogErrorFormat(LogSources.EluentProduction, "{0} ({1}-{2}): {3}", "GetCylVolume ", this.DosingDevice.DeviceID, this.DosingDevice.Index, returnState);
					}
				}

				Debug.GetInstance().Log(LogSources.EluentProduction, "end");
			}
			catch (Exception ex)
			{
				this.RaiseStatusChanged(DeviceProperty.EluentProductionModuleStateError, ex.Message, ItemValueType.String);
				Debug.GetInstance().LogErrorFormat(LogSources.EluentProduction, "{0}", ex);
			}

			return returnValue;
		}

		/// <summary>
		/// Returns 0 when there is no control or an exception is caught.
		/// </summary>
		private Int32 GetPistonPosition()
		{
			Int32 returnValue = 0;

			try
			{
				Debug.GetInstance().Log(LogSources.EluentProduction, "start");

				Debug.GetInstance().Log(LogSources.EluentProduction, "PistonPos");

				if (this.velvivelICControl != null)
				{
					ReturnState returnState = this.velvivelICControl.PistonPos(this.DosingDevice.DeviceID, this.DosingDevice.Index, out returnValue);
					if (returnState != ReturnState.Ok)
					{
						Debug.GetInstance().LogErrorFormat(LogSources.EluentProduction, "{0}: {1}", "PistonPos", returnState);
					}
				}

				Debug.GetInstance().Log(LogSources.EluentProduction, "end");
			}
			catch (Exception ex)
			{
				this.RaiseStatusChanged(DeviceProperty.EluentProductionModuleStateError, ex.Message, ItemValueType.String);
				Debug.GetInstance().LogErrorFormat(LogSources.EluentProduction, "{0}", ex);
			}

			return returnValue;
		}

		/// <summary>
		/// Maps the device's ValveCockMove setting onto the control's CockMove as the control's
		/// Dosino does (clockwise is CK_MV_Asc). Any other value falls back to CK_MV_Auto.
		/// </summary>
		private CockMove GetValveRotation()
		{
			CockMove valveRotation = CockMove.CK_MV_Auto;

			try
			{
				switch (this.DosingDevice.ValveRotatingDirection)
				{
					case ValveCockMove.ClockWise:
						valveRotation = CockMove.CK_MV_Asc;
						break;
					case ValveCockMove.CounterClockWise:
						valveRotation = CockMove.CK_MV_Desc;
						break;
					case ValveCockMove.ShortestWay:
						valveRotation = CockMove.CK_MV_Auto;
						break;
					case ValveCockMove.LongestWay:
						valveRotation = CockMove.CK_MV_NotOver;
						break;
				}
			}
			catch (Exception ex)
			{
				this.RaiseStatusChanged(DeviceProperty.EluentProductionModuleStateError, ex.Message, ItemValueType.String);
				Debug.GetInstance().LogErrorFormat(LogSources.EluentProduction, "{0}", ex);
			}

			return valveRotation;
		}

		/// <summary>
		/// Returns InvalidAction when no control is present or an exception is caught, which sends
		/// the EJECTING step to UNKNOWN.
		/// </summary>
		private ReturnState InitDosingDevice()
		{
			ReturnState returnState = ReturnState.InvalidAction;

			try
			{
				Debug.GetInstance().Log(LogSources.EluentProduction, "start");

				if (this.DosingDevice != null)
				{
					// Volumes are fixed here once per cycle, so changing Concentration mid-cycle
					// only affects the next cycle.
					this.CalculateVolumes(this.DosingDevice.Volume);
				}

				if (this.velvivelICControl != null)
				{
					Debug.GetInstance().Log(LogSources.EluentProduction, "DU_Init");
					returnState = this.velvivelICControl.DU_Init(this.DosingDevice);
					if (returnState != ReturnState.Ok)
					{
						Debug.GetInstance().LogErrorFormat(LogSources.EluentProduction, "{0}: {1}", "DU_Init", returnState);
					}
				}

				Debug.GetInstance().Log(LogSources.EluentProduction, "end");
			}
			catch (Exception ex)
			{
				returnState = ReturnState.InvalidAction;
				this.RaiseStatusChanged(DeviceProperty.EluentProductionModuleStateError, ex.Message, ItemValueType.String);
				Debug.GetInstance().LogErrorFormat(LogSources.EluentProduction, "{0}", ex);
			}

			return returnState;
		}

		/// <summary>
		/// Ignores other devices and translates controller states into the ones WaitForIdle checks.
		/// IDLE becomes DOS_STAT_IDLE, so WaitForIdle depends on this mapping. States not listed pass
		/// through unchanged. A null DosingDevice gives a null ID that never equals device, so
		/// every event is ignored.
		/// </summary>
		private void VelvivelICControl_StateChanged(Int32 device, DeviceState state)
		{
			try
			{
				if (this.DosingDevice?.DeviceID != device)
				{
					return;
				}

				Debug.GetInstance().LogFormat(LogSources.EluentProduction, "DosingDevice.DeviceState: {0}", state);
				DeviceState tempState = state;

				switch (state)
				{
					case DeviceState.IDLE:
						tempState = DeviceState.DOS_STAT_IDLE;
						break;
					case DeviceState.BUSY:
						tempState = DeviceState.DOS_STAT_BUSY;
						break;
					case DeviceState.TIMEOUT:
						tempState = DeviceState.DOS_STAT_TIMEOUT;
						break;
					case DeviceState.UNDEFINED:
						tempState = DeviceState.DOS_STAT_UNDEFINED;
						break;
				}

				this.DosinoState = tempState;
			}
			catch (Exception ex)
			{
				Debug.GetInstance().LogErrorFormat(LogSources.EluentProduction, "{0}", ex);
			}
		}

		/// <summary>
		/// Nothing runs while inactive. In Empty mode without a device, only the LOW watch runs.
		/// With a device, steps run only while no determination is running, so a determination
		/// started outside a cycle pauses production. Full mode always calls the step machine,
		/// which handles its own missing-device case.
		/// </summary>
		private void ProcessCurrentJob()
		{
			try
			{
				if (this.Active == false)
				{
					return;
				}

				switch (this.ProductionMode)
				{
					case EluentProductionMode.Empty:
						if (this.DosingDevice == null)
						{
							if (this.LevelSensorState == LEVELSENSOR_LOW)
							{
								this.ProcessWatchProcedure();
							}
							else if (this.WatchSensorState != this.LevelSensorState)
							{
								this.WatchSensorState = this.LevelSensorState;
							}
						}
						else if (this.DeterminationRunning == false)
						{
							this.ProcessEluentProductionSteps();
						}
						break;
					case EluentProductionMode.Full:
						this.ProcessEluentProductionSteps();

						break;
				}
			}
			catch (Exception ex)
			{
				this.RaiseStatusChanged(DeviceProperty.EluentProductionModuleStateError, ex.Message, ItemValueType.String);
				Debug.GetInstance().LogErrorFormat(LogSources.EluentProduction, "{0}", ex);
			}
		}

		/// <summary>
		/// Acts only when the sensor differs from WatchSensorState, so each transition raises at
		/// most one message. A MonitoringAction not listed below updates WatchSensorState without
		/// raising anything.
		/// </summary>
		private void ProcessWatchProcedure()
		{
			try
			{
				if (this.WatchSensorState != this.LevelSensorState)
				{
					this.WatchSensorState = this.LevelSensorState;
					switch (this.MonitoringAction)
					{
						case EluentLevelSensor.MonitoringAction.CancelDetermination:
							String messageValue1 = String.Format("The monitoring of the {0} on the {1} has responded.", this.Description, this.ProductionModule);
							this.RaiseMessageEvent(DeviceProperty.EluentProductionModuleMonitoringActionCancelDetermination, messageValue1, ItemValueType.String);

							Debug.GetInstance().LogFormat(LogSources.EluentProduction, "ProcessWatchProcedure: {0}, message: {1}", DeviceProperty.EluentProductionModuleMonitoringActionCancelDetermination, messageValue1);
							break;
						case EluentLevelSensor.MonitoringAction.DisplayMessage:
							String messageValue2 = String.Format("The monitoring of the {0} on the {1} has responded.", this.Description, this.ProductionModule);
							this.RaiseMessageEvent(DeviceProperty.EluentProductionModuleMonitoringActionDisplayMessage, messageValue2, ItemValueType.String);

							Debug.GetInstance().LogFormat(LogSources.EluentProduction, "ProcessWatchProcedure: {0}, message: {1}", DeviceProperty.EluentProductionModuleMonitoringActionDisplayMessage, messageValue2);
							break;
						case EluentLevelSensor.MonitoringAction.FinishDetermination:
							// FinishDetermination and RecordMessage use the longer text. They
							// differ only in the DeviceProperty they raise.
							String messageValue3 = String.Format("The monitoring of the {0} on the {1} has responded.\nThe instrument has been stopped.\nOngoing determination that use the instrument have been canceled\nand the associated hardware has also been stopped.", this.Description, this.ProductionModule);
							this.RaiseMessageEvent(DeviceProperty.EluentProductionModuleMonitoringActionFinishDetermination, messageValue3, ItemValueType.String);

							Debug.GetInstance().LogFormat(LogSources.EluentProduction, "ProcessWatchProcedure: {0}, message: {1}", DeviceProperty.EluentProductionModuleMonitoringActionFinishDetermination, messageValue3);
							break;
						case EluentLevelSensor.MonitoringAction.RecordMessage:
							String messageValue4 = String.Format("The monitoring of the {0} on the {1} has responded.\nThe instrument has been stopped.\nOngoing determination that use the instrument have been canceled\nand the associated hardware has also been stopped.", this.Description, this.ProductionModule);
							this.RaiseMessageEvent(DeviceProperty.EluentProductionModuleMonitoringActionRecordMessage, messageValue4, ItemValueType.String);

							Debug.GetInstance().LogFormat(LogSources.EluentProduction, "ProcessWatchProcedure: {0}, message: {1}", DeviceProperty.EluentProductionModuleMonitoringActionRecordMessage, messageValue4);
							break;
					}
				}
			}
			catch (Exception ex)
			{
				this.RaiseStatusChanged(DeviceProperty.EluentProductionModuleStateError, ex.Message, ItemValueType.String);
				Debug.GetInstance().LogErrorFormat(LogSources.EluentProduction, "{0}", ex);
			}
		}

		/// <summary>
		/// Subscriber exceptions are logged and swallowed, so a failing handler cannot stop the
		/// watch logic.
		/// </summary>
		private void RaiseMessageEvent(DeviceProperty itemID, Object value, ItemValueType type)
		{
			try
			{
				if (this.MessageEvent == null)
				{
					return;
				}

				this.MessageEvent(this.DeviceID, this.Index, (EluentLevelSensor.ProductionMode)this.ProductionMode, itemID, value, type);
			}
			catch (Exception ex)
			{
				Debug.GetInstance().LogErrorFormat(LogSources.EluentProduction, "{0}", ex);
			}
		}

		/// <summary>
		/// Subscriber exceptions are logged and swallowed, so property setters and the state
		/// machine go on after a failing handler.
		/// </summary>
		private void RaiseStatusChanged(DeviceProperty itemID, Object value, ItemValueType type)
		{
			try
			{
				if (this.StatusChanged == null)
				{
					return;
				}

				this.StatusChanged(this.DeviceID, this.Index, itemID, value, type);
			}
			catch (Exception ex)
			{
				Debug.GetInstance().LogErrorFormat(LogSources.EluentProduction, "{0}", ex);
			}
		}

		/// <summary>
		/// Latches UNKNOWN and halts the device by its DeviceID. Nothing happens when no control is
		/// present.
		/// </summary>
		private void StopDosino()
		{
			try
			{
				Debug.GetInstance().Log(LogSources.EluentProduction, "start");

				if (this.velvivelICControl != null)
				{
					this.ProductionStep = EluentProductionSteps.UNKNOWN;
					this.velvivelICControl.Stop(this.DosingDevice.DeviceID);
				}
				Debug.GetInstance().Log(LogSources.EluentProduction, "end");
			}
			catch (Exception ex)
			{
				this.RaiseStatusChanged(DeviceProperty.EluentProductionModuleStateError, ex.Message, ItemValueType.String);
				Debug.GetInstance().LogErrorFormat(LogSources.EluentProduction, "{0}", ex);
			}
		}

		/// <summary>
		/// Resets the event before waiting, so an earlier Set does not shorten this pause. Returns
		/// at once when a stop is already requested.
		/// </summary>
		private void Wait(Int32 milliSeconds)
		{
			if (this.ShouldStop == false)
			{
				this.manualResetWait.Reset();
				this.manualResetWait.WaitOne(milliSeconds, false);
			}
		}

		/// <summary>
		/// Polls every 100 ms until the StateChanged handler has mapped the device to DOS_STAT_IDLE, or
		/// until a stop is requested. There is no timeout. lastStatus starts as DOS_STAT_UNDEFINED, so at
		/// least one poll happens even if the device is already DOS_STAT_IDLE, unless a stop is already
		/// pending.
		/// </summary>
		private void WaitForIdle()
		{
			try
			{
				DeviceState lastStatus = DeviceState.DOS_STAT_UNDEFINED;
				while (lastStatus != DeviceState.DOS_STAT_IDLE && this.ShouldStop == false)
				{
					Debug.GetInstance().LogFormat(LogSources.EluentProduction, "lastStatus: {0}", this.DosinoState);
					// Uses Wait rather than Thread.Sleep, so a stop request ends the poll
					// immediately.
					this.Wait(100);
					lastStatus = this.DosinoState;
				}
			}
			catch (Exception ex)
			{
				this.RaiseStatusChanged(DeviceProperty.EluentProductionModuleStateError, ex.Message, ItemValueType.String);
				Debug.GetInstance().LogErrorFormat(LogSources.EluentProduction, "{0}", ex);
			}
		}

		#endregion
	}
}
