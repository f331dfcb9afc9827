using System;

namespace Velvivel.IC.Control.VADetector.mireria.device.mdevices
{
	
	/// <summary> access functions for the multilevel error tree (device specific defined)
	/// with 32 bit integer access, highest byte is the error type,
	/// 1. Byte: type 0: SYSTEM, 1: PhotoMeter, 4: MEAS 5: DOSE 6: PROCESS 7: STIRRER etc.
	/// 2. Byte: depends on type, for measurement is priority,for dosing is device type, 
	/// 3. Byte: Group number like strip chart, dosimat
	/// 4. and 5. are an index which is usually +1 for display, display has to call devError to clear
	/// Because the above defines are sometimes hard to read, they are reversed at this faccade.
	/// </summary>
	public sealed class ErrorAccess
	{
		public int Type
		{
			get
			{
				// TYPE_MASK is negative, so when bit 31 is set the arithmetic shift sign-extends
				// the result and Type becomes negative.
				return (mCode & TYPE_MASK) >> TYPE_SHIFT;
			}
			
		}
		public int Group
		{
			get
			{
				return (mCode & GROUP_MASK) >> GROUP_SHIFT;
			}
			
		}
		public int Index
		{
			get
			{
				return (mCode & INDEX_MASK) >> INDEX_SHIFT;
			}
			
		}
		/// <summary> For display purpose a one based addressing,up to 255 </summary>
		/// <returns> display able index starting wih +1
		/// </returns>
		public string IndexAsString
		{
			get
			{
				// One-based for display, so a stored index of 0 shows as "1".
				return System.Convert.ToString(Index + 1);
			}
			
		}
		public int Detail
		{
			get
			{
				return (mCode & DETAIL_MASK);
			}
			
		}
        public bool Error
        {
            get
            {
                return Type == ERROR;
            }
        }
        public bool Warning
        {
            get
            {
                return Type == WARNING;
            }
        }
        public bool Message
        {
            get
            {
                return Type == MESSAGE;
            }
        }
		private readonly int mCode;
		
		public const int RS_ERROR = 0;
		public const int GENERAL_ERROR = 1;
		
		// error types
		public const int ERROR = 1;
		public const int WARNING = 2;
		public const int MESSAGE = 3;
		
		// groups
		public const int SYSTEM = 0;
		public const int PHOTO = 1;
		public const int DOSING = 5;
		public const int MEAS = 4;
		public const int STIRRER = 7;
		public const int PERIPHERAL = 10;
		public const int GENERAL = 12;
		public const int HEATER = 13;
		public const int EVAL = 14;
		public const int SAMPLE_PROC = 6;
		
		/// <summary>
		/// This is 0xF0000000 written as a negative int, so the mask keeps bits 28..31.
		/// </summary>
		private const int TYPE_MASK = - 0x10000000;
		private const int TYPE_SHIFT = 28;
		private const int GROUP_MASK = 0x0f000000;
		private const int GROUP_SHIFT = 24;
		private const int INDEX_MASK = 0x00ff0000;
		private const int INDEX_SHIFT = 16;
		private const int DETAIL_MASK = 0x0000ffff;
		
		// stirrer
		public const int CHECK_EXCHANGE_UNIT = 0x01;
		public const int CHECK_DRIVE_UNIT = 0x02;
		
		// general
		public const int MSB_INKOMPATIBLE = 0x0F;
		public const int DOS_MULTIPLE = 0x0E;
		public const int MSB_MORE_THAN_ONE_STIRRER = 0x02;
		public const int MSB_PORTCHANGE = 0x03;
		public const int MSB_MORE_THAN_ONE_REMBOX = 4;
		// HeatSensor
		public const int HIGH_TEMP = 0x07;
		
		public const int CHECK_STIRRER = 0x1; // GENERAL_ERROR
		public const int STIRRER_LOCKED = 0x2; // GENERAL_ERROR
		public const int CHECK_REMOTE_BOX = 1;
		public const int REMBOX_LOCKED = 2;
		// dosimat
		public const int CHECK_DOSIMAT = 1;
		public const int DOSIMAT_LOCKED = 2;
		public const int DOSIMAT_OVERLOAD = 0x05;
		public const int DOSIMAT_COCK_BLOCKED = 0x06;
		public const int DOSIMAT_NO_EXCHANGE_UNIT = 0x3;
		public const int KEIN_DOSINO = 0x4;
		public const int DOSRATE_ADJUSTED = 0x7;
		public const int FILLRATE_ADJUSTED = 0x8;
		
		// photometer
		public const int CHECK_ADC = 1;
		public const int ADC_LOCKED = 2;
		public const int POLARIZER_SHORT_CIRCUIT_OF_ELECTRODE = 6;
		public const int POLARIZER_BREAK_OF_ELECTRODE = 7;
		public const int CHECK_TEMP_SENSOR = 3;
		public const int CHECK_ADJUST_DATA = 8;
		
		
		// USB
		public const int ALREADY_LOCKED = 0;
		public const int NOT_LOCKED = 1;
		
		// multiple errors stored
		public const int FATAL = 13;
		public const int TRIGGER_NOT_ALLOWED = 14;
		public const int PROCESS_NOT_DELETED = 15;
		// measurement
		/* error types for photometer related errors*/
		public const int ERRORADCONV = 1;
		public const int OVERFLOWMW = 2;
		public const int ERRORTITRDOS = 3;
		public const int ERTXERRADCTEMPSENS = 3; //ERRORNOEP
		public const int ERRNOSAMPLE = 5; // error when answering the question for a sampletray-definition (decatower)
		public const int ERTXERRARITHERRORSINDATA = 8; //ERROREVAL
		public const int ERRORNOEP = 7;
		public const int ERRORWRSMPL = 6; // error when user replaces sample by changers
		public const int DOSNREADY = 11; // error when dosing is not available
		public const int TOMUCHEP = 3; /* OBSOLETE write protected evaluation file */
		public const int MORETHANONEEP = 1; /* OBSOLETE used to indicate multiple evaluations of in our case slope*/
		// codes for MM-value requested to be stopped
		public const int MANUALSTOP = 1;
		public const int STOPVREACHED = 2;
		public const int STOPEPREACHED = 3;
		public const int STOPPOTREACHED = 4;
		public const int STOPTIMEREACHED = 5;
		public const int STOPDRIFTREACHED = 6;
		public const int MININCR_ADJUSTED = 9;
		// measurement busy
		public const int TANDEM_INTERRUPT = 23;
		
		//eeprom
		public const int SENSOR_WRITE_ERROR = 24;
		public const int SENSOR_READ_ERROR = 25;
		public const int EEPROM_WRITEX_ERROR = 27;
		public const int EEPROM_READX_ERROR = 28;
		
		//photometer
		public const int GENERATOR_OPEN = 9;
		public const int GENERATOR_DEFEKT = 10;
		public const int GENERATOR_HIGH_IMPEDANZ = 11;
		
		// ChangerErrors
		public const int SP_RACKDATA_MISSING = 0x01; // must be a mask
		public const int SP_MISSING_BEAKER = 0x02; // must be a mask
		public const int SP_INVALID_POSITION = 0x03;
		public const int SP_CHANGER_OVERLOAD = 0x04;
		public const int SP_BEAKER_TOO_SMALL = 0x05;
		public const int SP_CHANGER_NOT_READY = 0x06;
		public const int SP_COMMAND_NOT_EXECUTABLE = 0x07;
		public const int SP_OPERATING_TIME = 0x08;
		public const int SP_INVALID_RACKCODE = 0x09;
		
		//heater
		public const int HEATER_COMM_ERROR = 1; // ERRHTRNMRL = 1
		public const int HEATER_FORMAT_ERROR = 2; // ERRHTRPARA = 2
		public const int HEATER_TEST_TIMEOUT_ = 3; // ERRHTRNRDY = 3
		public const int HEATER_FLOWRATE_ERROR = 4; // ERRHTRFLOW = 4
		public const int HEATER_INITADC_ERROR = 5; // ERRHTRTSND = 5
		public const int HEATER_MAXTEMP_ERROR = 6; // ERRHTRMXTP = 6
		public const int HEATER_NOTEMPSENSOR_ERROR = 7; // ERRHTRNSMP = 7
		public const int HEATER_ADJUSTDATA_ERROR = 8; // ERRHTRSACC = 8
		public const int HEATER_MEASTEMP_ERROR = 9; // ERRHTRTUNC = 9
		public const int HEATER_OVERTEMP_ERROR = 10; // ERRHTRTOVER = 10
		public const int HEATER_SETPGEN_ERROR = 11; // ERRHTRPGEN = 11
		public const int HEATER_CTRLSTART_ERROR = 12; // ERRHTRCSTR = 12
		public const int HEATER_CTRLSTOP_ERROR = 13; // ERRHTRCSTP = 13
		
		// Photometer
		public const int PHOTO_INJECTION_ERROR = 0;
		public const int PHOTO_DRIVERNOTREADY_ERROR = 1;
		public const int PHOTO_WRONGPERIOD_ERROR = 2;
		public const int PHOTO_FETCHEDTOLATE_ERROR = 3;
		public const int PHOTO_LOSTINFO_ERROR = 4;
		public const int PHOTO_LOSTMEAS_ERROR = 5;
		public const int PHOTO_ANINPCOMM_ERROR = 6;
		public const int PHOTO_MEAS_ERROR = 7;
		public const int PHOTO_NOTREADYFORPROC_ERROR = 8;
		public const int PHOTO_CALIPROC_ERROR = 9;
		// MPROT_PHOTO_CALIPROC_ERROR
		public const int PHOTO_BADSENDLED_ERROR = 10;
		
		public ErrorAccess(int errorCode)
		{
			mCode = errorCode;
		}

		/// <summary>
		/// The error code with the given parts, laid out as Type, Group, Index and Detail read
		/// them back.
		/// </summary>
		public static int createErrorCode(int type, int group, int index, int detail)
		{
			return ((type << TYPE_SHIFT) & TYPE_MASK) | ((group << GROUP_SHIFT) & GROUP_MASK)
				| ((index << INDEX_SHIFT) & INDEX_MASK) | (detail & DETAIL_MASK);
		}

		/// <summary>
		/// The error code of an error number a serial (RS) device reports as "E&lt;number&gt;":
		/// an error of group RS_ERROR without index.
		/// </summary>
		public static int getErrorCode(string rsError)
		{
			return createErrorCode(ERROR, RS_ERROR, 0xff, int.Parse(rsError.Substring(1), System.Globalization.CultureInfo.InvariantCulture));
		}
		public ErrorAccess(ServiceItem si)
		{
			// Any item other than 0x100002, or a failed read of its value, is reported to the caller.
			if (si.ID != 0x100002)
			{
				throw new System.ArgumentException("Unexpected service item ID", "si");
			}
			try
			{
				mCode = si.GetInt();
			}
			catch (ServiceException)
			{
				throw;
			}
		}
		
		public bool HasIndex()
		{
			// An index byte of 0xFF means there is no index.
			return Index != 0xff;
		}
		public override string ToString()
		{
			return Type + "." + Group + "." + Index + "." + Detail;
		}
	}
}
