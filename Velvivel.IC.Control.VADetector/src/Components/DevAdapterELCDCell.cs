using System;
using System.Collections.Generic;

namespace Velvivel.IC.Control.VADetector.Components
{
	/// <summary>
	/// Deviceadapter fuer die ELCD Zelle des E-Chem Detektors.
	/// 
	/// </summary>
	public class DevAdapterELCDCell : DevAdapterMUsbBase, DevAdapterELCDCellIF
	{
		/// <summary>
		/// Stays null when the parameterless constructor is used, so the chip read and write
		/// methods then fail.
		/// </summary>
		private readonly ELCDCellDataManager cellDataManager;

		/// <summary>
		/// The two maps must stay exact inverses. A raw value or action missing from one of them
		/// throws CommunicationErrorException on conversion.
		/// </summary>
		private static readonly Dictionary<string, DevAdapterELCDCellIF_MonitoringAction> rawToMonitoringAction = new Dictionary<string, DevAdapterELCDCellIF_MonitoringAction>();
		private static readonly Dictionary<DevAdapterELCDCellIF_MonitoringAction, string> monitoringActionToRaw = new Dictionary<DevAdapterELCDCellIF_MonitoringAction, string>();

		/// <summary>
		/// Knoten-IDs der ELCD Zelle.
		/// </summary>
		private static class NodeID
		{
			public const int ELCD_NAME = 11612;
			public const int ELCD_CONNECTION_STATE = 11614;
			public const int ELCD_TYPE = 11630;
			public const int ELCD_ORDER_N = 11631;
			public const int ELCD_SERIAL_N = 11632;
			public const int ELCD_INIT_DATE = 11633;
			public const int ELCD_COMMENT = 11634;
			public const int ELCD_DATESTAMP = 11635;
			public const int ELCD_TYPE_W_EL = 11637;
			public const int ELCD_ORDER_N_W_EL = 11638;
			public const int ELCD_SERIAL_N_W_EL = 11639;
			public const int ELCD_INIT_DATE_W_EL = 11640;
			public const int ELCD_COMMENT_W_EL = 11641;
			public const int ELCD_TYPE_R_EL = 11643;
			public const int ELCD_ORDER_N_R_EL = 11644;
			public const int ELCD_SERIAL_N_R_EL = 11645;
			public const int ELCD_INIT_DATE_R_EL = 11646;
			public const int ELCD_COMMENT_R_EL = 11647;
			public const int ELCD_TYPE_SPACER = 11649;
			public const int ELCD_ORDER_N_SPACER = 11650;
			public const int ELCD_OP_H_W_EL = 11653;
			public const int ELCD_OP_H_LIMIT_W_EL = 11654;
			public const int ELCD_OP_H_R_EL = 11655;
			public const int ELCD_OP_H_LIMIT_R_EL = 11656;
			public const int ELCD_SHOULD_BEEP = 11657;
			public const int ELCD_ACTION = 11658;
			public const int ELCD_GLP_STATE = 11660;
			public const int ELCD_GLP_BEEP = 11661;
			public const int ELCD_GLP_ACTION = 11662;
			public const int ELCD_GLP_LAST = 11663;
			public const int ELCD_GLP_NEXT = 11664;
			public const int ELCD_INTERVAL = 11665;
			public const int ELCD_MNTR_W_EL = 11671;
			public const int ELCD_MNTR_R_EL = 11673;
		}

		/// <summary>
		/// Fills both lookup tables once, before first use. The device strings are STOP, DOC and
		/// SHOW.
		/// </summary>
		static DevAdapterELCDCell()
		{
			rawToMonitoringAction.Add("STOP", DevAdapterELCDCellIF_MonitoringAction.STOP);
			rawToMonitoringAction.Add("DOC", DevAdapterELCDCellIF_MonitoringAction.REPORT);
			rawToMonitoringAction.Add("SHOW", DevAdapterELCDCellIF_MonitoringAction.DISPLAY);

			monitoringActionToRaw.Add(DevAdapterELCDCellIF_MonitoringAction.STOP, "STOP");
			monitoringActionToRaw.Add(DevAdapterELCDCellIF_MonitoringAction.REPORT, "DOC");
			monitoringActionToRaw.Add(DevAdapterELCDCellIF_MonitoringAction.DISPLAY, "SHOW");
		}

		/// <summary>
		/// Null-Konstruktor.
		/// </summary>
		public DevAdapterELCDCell() : base("0", 0)
		{
		}

		/// <summary>
		/// Konstruktor.
		/// </summary>
		/// <param name="deviceId"> UUID des Gerätes das angesprochen werden soll </param>
		/// <param name="index"> Index des Services </param>
		public DevAdapterELCDCell(string deviceId, int index) : base(deviceId, index)
		{
			cellDataManager = new ELCDCellDataManager(this);
		}


		/// <summary>
		/// Liefert den aktuellen Verbindungszustand der Zelle.
		/// </summary>
		/// <returns> true falls Zelle angeschlossen, ansonsten false </returns>
		public bool cellIsConnected()
		{
			// Throws if the device reports anything other than ON or OFF, in any case.
			// isCellConnected instead compares with "ON" case-sensitively and returns false for
			// anything else.
			return asSwitch(this.getValue(NodeID.ELCD_CONNECTION_STATE, index));
		}


		/// <summary>
		/// Liest alle Daten aus dem Chip im Kopf der Zelle und gibt diese zurueck.
		/// </summary>
		/// <returns> alle Felder aus dem Header des Zellenchips </returns>
		public ELCDCellIF readDataFromChip()
		{
			return cellDataManager.readDataFromChip();
		}

		/// <summary>
		/// Liest alle Daten aus dem Chip im Kopf der Zelle, und traegt sie in die
		/// als Parameter uebergebene ELCD Zelle ein.
		/// </summary>
		/// <param name="cell"> Zelle, in welche die Daten eingetragen werden. </param>
		public void readDataFromChip(ELCDCellIF cell)
		{
			cellDataManager.readDataFromChip(cell);
		}

		/// <summary>
		///  Schreibt Daten auf den Chip auf der Unterseite der Zelle
		/// </summary>
		/// <param name="cell"> Zelle, aus der die Daten gelesen werden </param>
		public void writeDataToChip(ELCDCellIF cell)
		{
			cellDataManager.writeDataToChip(cell);
		}

		/// <summary>
		/// Liefert den Namen (Bezeichnung) der Zelle.
		/// </summary>
		/// <returns> den Namen der Zelle. </returns>
		public string name()
		{
			return this.getValue(NodeID.ELCD_NAME, index);
		}

		/// <summary>
		/// Liefert den Zelltyp.
		/// </summary>
		/// <returns> den Zelltyp. </returns>
		public string type()
		{
			return this.getValue(NodeID.ELCD_TYPE, index);
		}

		/// <summary>
		/// Liefert die Bestellnummer.
		/// </summary>
		/// <returns> die Bestellnummer. </returns>
		public string orderNumber()
		{
			return this.getValue(NodeID.ELCD_ORDER_N, index);
		}

		/// <summary>
		/// Liefert die Seriennummer.
		/// </summary>
		/// <returns> die Seriennummer. </returns>
		public string serialNumber()
		{
			return this.getValue(NodeID.ELCD_SERIAL_N, index);
		}

		/// <summary>
		/// Liefert den Kommentar.
		/// </summary>
		/// <returns> den kommentar. </returns>
		public string comment()
		{
			return this.getValue(NodeID.ELCD_COMMENT, index);
		}
		/// <summary>
		/// Liefert den Zeitpunkt der letzten Aenderung.
		/// </summary>
		/// <returns> den Zeitpunkt der letzten Änderung in der Einheit unit. </returns>
		public long lastSaveDate(TimeUnit unit)
		{
			// The device stores seconds since 1970 as an int; they are returned in the requested
			// unit.
			int secondsSince1970 = this.getValueAsInt(NodeID.ELCD_DATESTAMP, index);
			return TimeUtility.fromSeconds(secondsSince1970, unit);
		}

		/// <summary>
		/// Liefert den Zeitpunkt der Inbetriebnahme.
		/// </summary>
		/// <returns> den Zeitpunkt der Inbetriebnahme in der Einheit unit. </returns>
		public long initialOperationDate(TimeUnit unit)
		{
			// Same as lastSaveDate: the value is read as int seconds and returned in the
			// requested unit.
			int secondsSince1970 = this.getValueAsInt(NodeID.ELCD_INIT_DATE, index);
			return TimeUtility.fromSeconds(secondsSince1970, unit);
		}
		/// <summary>
		/// Gibt zurück, ob der Beeper statt eines Signaltons
		/// beeper (1 Ton: Messung wird gestartet, 2 Töne: Messung wird gestoppt) abgespielt werden soll.
		/// </summary>
		/// <returns> true falls beeper, ansonsten false </returns>
		public bool shouldBeep()
		{
			return asSwitch(this.getValue(NodeID.ELCD_SHOULD_BEEP, index));
		}

		/// <summary>
		/// Liefert die Zugehoerige Monitoring-Aktion.
		/// </summary>
		/// <returns> Monitoring Aktion. </returns>
		public DevAdapterELCDCellIF_MonitoringAction action()
		{
			return asMonitoringAction(this.getValue(NodeID.ELCD_ACTION, index));
		}

		/// <summary>
		/// Definiert den Namen (Bezeichnung der Zelle).
		/// </summary>
		/// <param name="newName"> der Name der Zelle. </param>
		/// <returns> this </returns>
		public DevAdapterELCDCellIF name(string newName)
		{
			this.setValue(NodeID.ELCD_NAME, index, newName);
			return this;
		}

		/// <summary>
		/// Definiert den Zelltyp.
		/// </summary>
		/// <param name="newType"> der Zelltyp. </param>
		/// <returns> this </returns>
		public DevAdapterELCDCellIF type(string newType)
		{
			this.setValue(NodeID.ELCD_TYPE, index, newType);
			return this;
		}

		/// <summary>
		/// Definiert die Bestellnummer.
		/// </summary>
		/// <param name="newOrderNumber"> die Bestellnummer. </param>
		/// <returns> this </returns>
		public DevAdapterELCDCellIF orderNumber(string newOrderNumber)
		{
			this.setValue(NodeID.ELCD_ORDER_N, index, newOrderNumber);
			return this;
		}

		/// <summary>
		/// Definiert die Seriennummer.
		/// </summary>
		/// <param name="newSerialNumber"> die Seriennummer. </param>
		/// <returns> this </returns>
		public DevAdapterELCDCellIF serialNumber(string newSerialNumber)
		{
			this.setValue(NodeID.ELCD_SERIAL_N, index, newSerialNumber);
			return this;
		}

		/// <summary>
		/// Definiert den Kommentar.
		/// </summary>
		/// <param name="newComment"> der Kommentar. </param>
		/// <returns> this </returns>
		public DevAdapterELCDCellIF comment(string newComment)
		{
			this.setValue(NodeID.ELCD_COMMENT, index, newComment);
			return this;
		}

		public DevAdapterELCDCellIF lastSaveDate(long time, TimeUnit unit)
		{
			// Converts the given time and unit before writing, so the setter honours its unit
			// as the getter does.
			this.setValue(NodeID.ELCD_DATESTAMP, index, TimeUtility.convert(time, unit));
			return this;
		}

		public DevAdapterELCDCellIF initialOperationDate(long time, TimeUnit unit)
		{
			this.setValue(NodeID.ELCD_INIT_DATE, index, TimeUtility.convert(time, unit));
			return this;
		}

		/// <summary>
		/// Setzt den Wert, ob der Beeper statt eines Signaltons
		/// beeper (1 Ton: Messung wird gestartet, 2 Töne: Messung wird gestoppt) abgespielt werden soll.
		/// </summary>
		/// <param name="beep"> true falls beeper, ansonsten false </param>
		public DevAdapterELCDCellIF shouldBeep(bool beep)
		{
			this.setValue(NodeID.ELCD_SHOULD_BEEP, index, asRawSwitch(beep));
			return this;
		}

		/// <summary>
		/// Setzt die Monitoring-Aktion.
		/// </summary>
		/// <param name="action"> Monitoring Aktion. </param>
		/// <returns> this </returns>
		public DevAdapterELCDCellIF action(DevAdapterELCDCellIF_MonitoringAction action)
		{
			this.setValue(NodeID.ELCD_ACTION, index, asRawMonitoringAction(action));
			return this;
		}

		/// <summary>
		/// Liefert einen Wrapper der zur Arbeitselektrode
		/// </summary>
		/// <returns> den Wrapper </returns>
		public DevAdapterELCDCellIF_Electrode workingElectrode()
		{
			// A new wrapper is created on each call. It holds no state and accesses the device
			// through deviceId and index every time.
			return new WorkingElectrodeHelper(deviceId, index);
		}

		/// <summary>
		/// Liefert einen Wrapper der zur Referenzelektrode
		/// </summary>
		/// <returns> den Wrapper </returns>
		public DevAdapterELCDCellIF_Electrode referenceElectrode()
		{
			return new ReferenceElectrodeHelper(deviceId, index);
		}

		/// <summary>
		/// Liefert einen Wrapper fuer den Spacer
		/// </summary>
		/// <returns> den Wrapper </returns>
		public Spacer spacer()
		{
			return new SpacerHelper(deviceId, index);
		}

		/// <summary>
		/// Liefert einen Wrapper fuer das GLP Modul
		/// </summary>
		/// <returns> den Wrapper </returns>
		public GLP glp()
		{
			return new GLPHelper(deviceId, index);
		}

		/// <summary>
		/// Direktzugriffsmethode: Gibt an, ob die Zelle angeschlossen ist.
		/// </summary>
		/// <returns> true falls die Zelle angeschlossen ist, ansonsten false. </returns>
		public bool isCellConnected()
		{
			// Unlike cellIsConnected, this never throws: any value other than an exact "ON" counts
			// as not connected.
			return this.getValue(NodeID.ELCD_CONNECTION_STATE, index).Equals("ON");
		}

		/// <summary>
		/// Soll aufgerufen werden wenn sich die Connection-State des VA-Detektors aendert,
		/// bsp:
		/// <pre>
		///  public void onEvent(Event event) {
		///      if (event instanceof DevEvent) {
		///          adapter.getCellConnectionEvent();
		///      }
		///  }
		/// </pre>
		/// </summary>
		public void getCellConnectionEvent()
		{
			// Fires an event for the connection-state node so that listeners read the new state
			// again.
			this.eventTrigger(NodeID.ELCD_CONNECTION_STATE);
		}

		protected override AdapterMsgEnum[] getSupportedMsgTypes()
		{
			// This adapter subscribes to no message types.
			return new AdapterMsgEnum[0];
		}

		protected override int getServiceType()
		{
			return 1;
		}

		private static DevAdapterELCDCellIF_MonitoringAction asMonitoringAction(string rawAction)
		{
			// Lookup is case-sensitive, unlike asSwitch. Unknown or differently cased strings
			// throw.
			if (rawToMonitoringAction.ContainsKey(rawAction))
			{
				return rawToMonitoringAction[rawAction];
			}
			throw new CommunicationErrorException("Unbekannte Monitoring Action fuer ELCD Zelle: " + rawAction);
		}

		private static string asRawMonitoringAction(DevAdapterELCDCellIF_MonitoringAction action)
		{
			if (monitoringActionToRaw.ContainsKey(action))
			{
				return monitoringActionToRaw[action];
			}
			throw new CommunicationErrorException("Unbekannte Monitoring Action fuer ELCD Zelle: " + action.ToString());
		}

		private static bool asSwitch(string rawSwitch)
		{
			// Accepts ON and OFF in any case. Every other value throws instead of defaulting to
			// false.
			if (rawSwitch.ToUpper().Equals("ON"))
			{
				return true;
			}
			else if (rawSwitch.ToUpper().Equals("OFF"))
			{
				return false;
			}
			throw new CommunicationErrorException("Unbekannter Schalter fuer ELCD Zelle: " + rawSwitch);
		}

		private static string asRawSwitch(bool value)
		{
			if (value)
			{
				return "ON";
			}
			else
			{
				return "OFF";
			}
		}

		/// <summary>
		/// Implementierung eines Wrappers der die Arbeitselektrode ansteuert.
		/// </summary>
		private class WorkingElectrodeHelper : DevAdapterELCDCellIF_Electrode
		{
			public WorkingElectrodeHelper(string deviceId, int index) : base(deviceId, index)
			{
			}

			/// <summary>
			/// This helper mirrors ReferenceElectrodeHelper and differs only in the node IDs for
			/// the working electrode.
			/// </summary>
			public DevAdapterELCDCellIF_Electrode type(string newType)
			{
				this.setValue(NodeID.ELCD_TYPE_W_EL, index, newType);
				return this;
			}

			public string type()
			{
				return this.getValue(NodeID.ELCD_TYPE_W_EL, index);
			}

			public DevAdapterELCDCellIF_Electrode serialNumber(string newSerialNumber)
			{
				this.setValue(NodeID.ELCD_SERIAL_N_W_EL, index, newSerialNumber);
				return this;
			}

			public string serialNumber()
			{
				return this.getValue(NodeID.ELCD_SERIAL_N_W_EL, index);
			}

			public DevAdapterELCDCellIF_Electrode orderNumber(string newOrderNumber)
			{
				this.setValue(NodeID.ELCD_ORDER_N_W_EL, index, newOrderNumber);
				return this;
			}

			public string orderNumber()
			{
				return this.getValue(NodeID.ELCD_ORDER_N_W_EL, index);
			}

			public DevAdapterELCDCellIF_Electrode operatingHoursLimit(double hours)
			{
				this.setValue(NodeID.ELCD_OP_H_LIMIT_W_EL, index, hours);
				return this;
			}

			public double operatingHoursLimit()
			{
				return this.getValueAsDouble(NodeID.ELCD_OP_H_LIMIT_W_EL, index);
			}

			public DevAdapterELCDCellIF_Electrode operatingHours(double hours)
			{
				this.setValue(NodeID.ELCD_OP_H_W_EL, index, hours);
				return this;
			}

			public double operatingHours()
			{
				return this.getValueAsDouble(NodeID.ELCD_OP_H_W_EL, index);
			}

			public DevAdapterELCDCellIF_Electrode monitoringIsEnabled(bool enabled)
			{
				this.setValue(NodeID.ELCD_MNTR_W_EL, index, asRawSwitch(enabled));
				return this;
			}

			public bool monitoringIsEnabled()
			{
				return asSwitch(this.getValue(NodeID.ELCD_MNTR_W_EL, index));
			}

			public DevAdapterELCDCellIF_Electrode initialOperationDate(long time, TimeUnit unit)
			{
				this.setValue(NodeID.ELCD_INIT_DATE_W_EL, index, TimeUtility.convert(time, unit));
				return this;
			}

			public long initialOperationDate(TimeUnit unit)
			{
				int secondsSince1970 = this.getValueAsInt(NodeID.ELCD_INIT_DATE_W_EL, index);
				return TimeUtility.fromSeconds(secondsSince1970, unit);
			}

			public WorkingElectrodeHelper finish()
			{
				return this;
			}

			public DevAdapterELCDCellIF_Electrode comment(string newComment)
			{
				this.setValue(NodeID.ELCD_COMMENT_W_EL, index, newComment);
				return this;
			}

			public string comment()
			{
				return this.getValue(NodeID.ELCD_COMMENT_W_EL, index);
			}
		}

		/// <summary>
		/// Helper-Klasse zur Ansteuerung der Referenzelektrode
		/// </summary>
		private class ReferenceElectrodeHelper : DevAdapterELCDCellIF_Electrode
		{
			public ReferenceElectrodeHelper(string deviceId, int index) : base(deviceId, index)
			{
			}

			public DevAdapterELCDCellIF_Electrode type(string newType)
			{
				this.setValue(NodeID.ELCD_TYPE_R_EL, index, newType);
				return this;
			}

			public string type()
			{
				return this.getValue(NodeID.ELCD_TYPE_R_EL, index);
			}

			public DevAdapterELCDCellIF_Electrode serialNumber(string newSerialNumber)
			{
				this.setValue(NodeID.ELCD_SERIAL_N_R_EL, index, newSerialNumber);
				return this;
			}

			public string serialNumber()
			{
				return this.getValue(NodeID.ELCD_SERIAL_N_R_EL, index);
			}

			public DevAdapterELCDCellIF_Electrode orderNumber(string newOrderNumber)
			{
				this.setValue(NodeID.ELCD_ORDER_N_R_EL, index, newOrderNumber);
				return this;
			}

			public string orderNumber()
			{
				return this.getValue(NodeID.ELCD_ORDER_N_R_EL, index);
			}

			public DevAdapterELCDCellIF_Electrode operatingHoursLimit(double hours)
			{
				this.setValue(NodeID.ELCD_OP_H_LIMIT_R_EL, index, hours);
				return this;
			}

			public double operatingHoursLimit()
			{
				return this.getValueAsDouble(NodeID.ELCD_OP_H_LIMIT_R_EL, index);
			}

			public DevAdapterELCDCellIF_Electrode operatingHours(double hours)
			{
				this.setValue(NodeID.ELCD_OP_H_R_EL, index, hours);
				return this;
			}

			public double operatingHours()
			{
				return this.getValueAsDouble(NodeID.ELCD_OP_H_R_EL, index);
			}

			public DevAdapterELCDCellIF_Electrode monitoringIsEnabled(bool enabled)
			{
				this.setValue(NodeID.ELCD_MNTR_R_EL, index, asRawSwitch(enabled));
				return this;
			}

			public bool monitoringIsEnabled()
			{
				return asSwitch(this.getValue(NodeID.ELCD_MNTR_R_EL, index));
			}

			public DevAdapterELCDCellIF_Electrode initialOperationDate(long time, TimeUnit unit)
			{
				this.setValue(NodeID.ELCD_INIT_DATE_R_EL, index, TimeUtility.convert(time, unit));
				return this;
			}

			public long initialOperationDate(TimeUnit unit)
			{
				int secondsSince1970 = this.getValueAsInt(NodeID.ELCD_INIT_DATE_R_EL, index);
				return TimeUtility.fromSeconds(secondsSince1970, unit);
			}

			public ReferenceElectrodeHelper finish()
			{
				return this;
			}

			public DevAdapterELCDCellIF_Electrode comment(string newComment)
			{
				this.setValue(NodeID.ELCD_COMMENT_R_EL, index, newComment);
				return this;
			}

			public string comment()
			{
				return this.getValue(NodeID.ELCD_COMMENT_R_EL, index);
			}
		}


		private class SpacerHelper : Spacer
		{
			public SpacerHelper(string deviceId, int index) : base(deviceId, index)
			{
			}

			public string type()
			{
				return this.getValue(NodeID.ELCD_TYPE_SPACER, index);
			}

			public string orderNumber()
			{
				return this.getValue(NodeID.ELCD_ORDER_N_SPACER, index);
			}

			public Spacer type(string newType)
			{
				this.setValue(NodeID.ELCD_TYPE_SPACER, index, newType);
				return this;
			}

			public Spacer orderNumber(string newOrderNumber)
			{
				this.setValue(NodeID.ELCD_ORDER_N_SPACER, index, newOrderNumber);
				return this;
			}

			public SpacerHelper finish()
			{
				return this;
			}
		}

		private class GLPHelper : GLP
		{
			public GLPHelper(string deviceId, int index) : base(deviceId, index)
			{
			}

			public GLP shouldBeep(bool beep)
			{
				this.setValue(NodeID.ELCD_GLP_BEEP, index, asRawSwitch(beep));
				return this;
			}

			public bool shouldBeep()
			{
				return asSwitch(this.getValue(NodeID.ELCD_GLP_BEEP, index));
			}

			public GLP nextTest(long time, TimeUnit unit)
			{
				this.setValue(NodeID.ELCD_GLP_NEXT, index, TimeUtility.convert(time, unit));
				return this;
			}

			public long nextTest(TimeUnit unit)
			{
				// Read as int seconds and returned in the requested unit.
				return TimeUtility.fromSeconds(this.getValueAsInt(NodeID.ELCD_GLP_NEXT, index), unit);
			}

			public GLP lastTest(long time, TimeUnit unit)
			{
				this.setValue(NodeID.ELCD_GLP_LAST, index, TimeUtility.convert(time, unit));
				return this;
			}

			public long lastTest(TimeUnit unit)
			{
				return TimeUtility.fromSeconds(this.getValueAsInt(NodeID.ELCD_GLP_LAST, index), unit);
			}

			/// <summary>
			/// The interval is written as a raw int, with no unit conversion.
			/// </summary>
			public GLP interval(int newInterval)
			{
				this.setValue(NodeID.ELCD_INTERVAL, index, newInterval);
				return this;
			}

			public int interval()
			{
				return this.getValueAsInt(NodeID.ELCD_INTERVAL, index);
			}

			public GLPHelper finish()
			{
				return this;
			}

			public GLP enabled(bool enabled)
			{
				this.setValue(NodeID.ELCD_GLP_STATE, index, asRawSwitch(enabled));
				return this;
			}

			public bool enabled()
			{
				return asSwitch(this.getValue(NodeID.ELCD_GLP_STATE, index));
			}

			public GLP action(DevAdapterELCDCellIF_MonitoringAction newAction)
			{
				this.setValue(NodeID.ELCD_GLP_ACTION, index, asRawMonitoringAction(newAction));
				return this;
			}
			public DevAdapterELCDCellIF_MonitoringAction action()
			{
				return asMonitoringAction(this.getValue(NodeID.ELCD_GLP_ACTION, index));
			}
		}


	}

}
