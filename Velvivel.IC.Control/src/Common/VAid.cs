using System;
using System.Linq;

namespace Velvivel.IC.Control.Common
{
    /// <summary>
    /// Holds the fixed identifiers exchanged with the detector board. Every value here goes over
    /// the wire, so changing a number changes what the hardware is asked for, not just a name in
    /// this program.
    /// </summary>
    internal static class VAid
    {
        #region Identifier
        /// <summary>
        /// Mixes two kinds of members in one enum. Parameter identifiers sit mostly in the 100000
        /// range, while option codes such as _OFF or _ON are small values written into the
        /// parameter named just before them. Because of this, many members share a numeric value.
        /// Enum.GetName and ToString then return one of several names for it, and a switch cannot
        /// hold two case labels with the same value.
        /// </summary>
        internal enum VA_PARAM_ID
        {

            /* base section */
            ROOT = 0,             /**/
            /// <summary>
            /// The identifiers are not in numeric order. A new one needs a number checked against
            /// the whole list, not just the neighbouring lines.
            /// </summary>
            REPORT = 100000,                  /*! identifier call of a struct */
            REPORT_BINSTRING = 100001,            /*! struct as compresses binary string */
            /* root */
            IDENT = 11000,                   /*! identifier of hardware */
            IDENT_TYPE               = 100325,    /*! type of hardware */
            IDENT_SERIAL             = 100326,    /*! serial-number of device */
            IDENT_PCBSERIAL          = 100327,    /*! serial-number of PCB */
            IDENT_BAUGRUPPENNR       = 100328,    /*! hardware-identification */
            IDENT_SERVICEDATA        = 100329,    /*! servicedata-set */
            /// <summary>
            /// Sub-values ending in MEMORYPROTOCOL0 are 0. They name a block inside the parameter
            /// above, not a separate identifier.
            /// </summary>
            IDENT_SERVICEDATA_MEMORYPROTOCOL0 = 0,                   /*! block of 16 bytes servicedata */
            PARAM = 100002,                  /*! identifier of base-parameter */
            PARAM_DEVICE               = 100331,    /*! device-adress configuration */
            PARAM_DEVICE_TARGET        = 100333,     /*! destination address */
            /// <summary>
            /// Option codes for PARAM_DEVICE_TARGET. Zero addresses the device itself, and each
            /// detector takes the next value.
            /// </summary>
            PARAM_DEVICE_TARGET_DEVICE     = 0x0000,                           /*! destination is the device itself */
            PARAM_DEVICE_TARGET_DETECTOR_0 = 0x0001,                           /*! destinatiion Detector 0 */
            PARAM_DEVICE_TARGET_DETECTOR_1 = 0x0002,                           /*! destination Detector 1 */
            /// <summary>
            /// The fine and coarse settings below are separate identifiers. Each one is read or
            /// written on its own.
            /// </summary>
            PARAM_BASE                 = 100195,    /*! base value */
            PARAM_BASE_FINE            = 100196,       /*! digital fine setting */
            PARAM_BASE_COARSE          = 100197,       /*! digital coarse setting */
            PARAM_RANGEFINDER          = 100198,    /*! rangefinder parameter */
            PARAM_RANGEFINDER_SET      = 100199,    /*! rangefinder adjustment */
            PARAM_RANGEFINDER_PARK     = 100292,    /*! rangefinder adjust wait */
            /// <summary>
            /// Each measured quantity has its own group of index, start value, minimum and maximum.
            /// The identifiers of a group are consecutive, but the groups do not follow each other
            /// without gaps.
            /// </summary>
            PARAM_RANGEFINDER_I_DC_INDEX        = 100337,   /*! I-DC index of rangefinder table */
            PARAM_RANGEFINDER_I_DC_INDEX_START  = 100338,   /*! I-DC index startvalue */
            PARAM_RANGEFINDER_I_DC_INDEX_MIN    = 100339,   /*! I-DC index minimum limit */
            PARAM_RANGEFINDER_I_DC_INDEX_MAX    = 100340,   /*! I-DC index maximum limit */
            PARAM_RANGEFINDER_I_AC_INDEX        = 100342,   /*! I-AC index of rangefinder table */
            PARAM_RANGEFINDER_I_AC_INDEX_START  = 100343,   /*! I-AC index startvalue */
            PARAM_RANGEFINDER_I_AC_INDEX_MIN    = 100344,   /*! I-AC index minimum limit */
            PARAM_RANGEFINDER_I_AC_INDEX_MAX    = 100345,   /*! I-AC index maximum limit */
            /// <summary>
            /// Its number comes after the U-DC group even though it is listed before it.
            /// </summary>
            PARAM_RANGEFINDER_I_AC_INDEX_SENSEMAX  = 100350,   /*! I-AC max sens for comparison */
            PARAM_RANGEFINDER_U_DC_INDEX        = 100346,   /*! U-DC index of rangefinder table */
            PARAM_RANGEFINDER_U_DC_INDEX_START  = 100347,   /*! U-DC index startvalue */
            PARAM_RANGEFINDER_U_DC_INDEX_MIN    = 100348,   /*! U-DC index minimum limit */
            PARAM_RANGEFINDER_U_DC_INDEX_MAX    = 100349,   /*! U-DC index maximum limit */
            /// <summary>
            /// Cases A and B hold upper limits and cases C and D hold lower limits, for the current
            /// ADC and for the multiplexer ADC alike.
            /// </summary>
            PARAM_RANGEFINDER_IR_OVER_A = 100281,   /*! current ADC value limit over case A */
            PARAM_RANGEFINDER_IR_OVER_B = 100282,   /*! current ADC value limit over case B */
            PARAM_RANGEFINDER_IR_UNDER_C = 100283,   /*! current ADC value limit under case C */
            PARAM_RANGEFINDER_IR_UNDER_D = 100284,   /*! current ADC value limit under case D */
            PARAM_RANGEFINDER_MUX_OVER_A = 100285,   /*! multiplexer ADC value limit over case A */
            PARAM_RANGEFINDER_MUX_OVER_B = 100286,   /*! multiplexer ADC value limit over case B */
            PARAM_RANGEFINDER_MUX_UNDER_C = 100287,   /*! multiplexer ADC value limit under case C */
            PARAM_RANGEFINDER_MUX_UNDER_D = 100288,   /*! multiplexer ADC value limit under case D */
            /* rangefinder table */
            PARAM_RF_TAB               = 100247,    /*! item for 1 rangefinder table entrie */
            /// <summary>
            /// Selects which table entry the range, sense and wait identifiers below refer to.
            /// </summary>
            PARAM_RF_TAB_IDX           = 100256,     /*! arraylist access */
            PARAM_RF_TAB_RANGE         = 100254,     /*! rangefinder range parameter */
            PARAM_RF_TAB_SENSE         = 100255,     /*! rangefinder senseparameter */
            PARAM_RF_TAB_WAIT          = 100291,     /*! rangefinder time constant */
            /* GENI */
            PARAM_GENI                 = 100003,    /*! direct access to modulation engine */
            PARAM_GENI_PARAM           = 100004,       /*! direct access to modulation configuration */
            PARAM_GENI_PARAM_CONFIG    = 100005,      /*! modulation configuration register */
            PARAM_GENI_PARAM_PARAMA    = 100203,      /*! modulation parameter register A */
            PARAM_GENI_PARAM_PARAMB    = 100204,      /*! modulation parameter register B */
            PARAM_GENI_PARAM_FREQ      = 100007,      /*! modulation frequency register */
            /// <summary>
            /// Frequency codes for PARAM_GENI_PARAM_FREQ. Each step of the code halves the rate
            /// named in the member, so 0 is 100K, 1 is 50K and 12 (0x0c) is 24.
            /// </summary>
            PARAM_GENI_PARAM_FREQ_100K =  0x0000,
            PARAM_GENI_PARAM_FREQ_50K =  0x0001,
            PARAM_GENI_PARAM_FREQ_25K =  0x0002,
            PARAM_GENI_PARAM_FREQ_12K5 =  0x0003,
            PARAM_GENI_PARAM_FREQ_6K25 =  0x0004,
            PARAM_GENI_PARAM_FREQ_3K125 =  0x0005,
            PARAM_GENI_PARAM_FREQ_1563 =  0x0006,
            PARAM_GENI_PARAM_FREQ_781 =  0x0007,
            PARAM_GENI_PARAM_FREQ_392 =  0x0008,
            PARAM_GENI_PARAM_FREQ_195 =  0x0009,
            PARAM_GENI_PARAM_FREQ_98 =  0x000a,
            PARAM_GENI_PARAM_FREQ_49 =  0x000b,
            PARAM_GENI_PARAM_FREQ_24 =  0x000c,
            PARAM_GENI_PARAM_START     = 100008,      /*! modulation start value register */
            PARAM_GENI_PARAM_END       = 100009,      /*! modulation end value register */
            PARAM_GENI_PARAM_CYCLES    = 100010,      /*! modulation cycle register */
            PARAM_GENI_PARAM_STRETCH   = 100011,      /*! modulation working prescale */
            PARAM_GENI_PARAM_LOW       = 100012,      /*! modulation lowering */
            PARAM_GENI_VECTOR          = 100013,       /*! modulation vector table */
            /// <summary>
            /// The comment counts 32 words, while the block sub-value below counts 32 bytes. Both
            /// refer to the same parameter.
            /// </summary>
            PARAM_GENI_VECTOR_DATA     = 100205,        /*! block of 32 word data */
            PARAM_GENI_VECTOR_DATA_MEMORYPROTOCOL0 =   0,         /*! block of 32 byte data */
            /* MEAS */
            PARAM_MEAS                 = 100015,    /*! measurement */
            /// <summary>
            /// Other identifiers in this group are only grouped here by name, and their numbers are
            /// scattered through the range.
            /// </summary>
            PARAM_MEAS_CONTROLLER_CENTRE=  100206,     /*! central module address */
            PARAM_MEAS_SWEEPCONTROL    = 100016,       /*! sweep settings */
            PARAM_MEAS_SWEEPCONTROL_CHANNEL = 100208,      /*! channel (0: coarse; 1: fine) */
            /// <summary>
            /// Option codes for the sweep channel. 0 is coarse and 1 is fine, as the comment on the
            /// line above states.
            /// </summary>
            PARAM_MEAS_SWEEPCONTROL_CHANNEL_COARSE =    0x0000,
            PARAM_MEAS_SWEEPCONTROL_CHANNEL_FINE =    0x0001,
            PARAM_MEAS_SWEEPCONTROL_START = 100209,      /*! sweep start value */
            PARAM_MEAS_SWEEPCONTROL_INCDEC =  100210,     /*! sweep step height  */
            PARAM_MEAS_SWEEPCONTROL_DIR    = 100211,      /*! sweep direction (0: down, 1 up) */
            /// <summary>
            /// Option codes for the sweep direction. 0 is down and 1 is up.
            /// </summary>
            PARAM_MEAS_SWEEPCONTROL_DIR_DOWN =    0x0000,
            PARAM_MEAS_SWEEPCONTROL_DIR_UP =    0x0001,
            PARAM_MEAS_SWEEPCONTROL_RAMP1 =  100250,     /*! delta parameter ramp 1 */
            PARAM_MEAS_SWEEPCONTROL_RAMP2 =  100251,     /*! delta parameter ramp 2 */
            PARAM_MEAS_SWEEPCONTROL_RAMP3 =  100252,     /*! delta parameter ramp 3 */
            /// <summary>
            /// The SEQDIRECT identifiers mirror the PARAM_MEAS_SEQ set further down, with different
            /// numbers. The step type, repeat and netsync option codes use the same values in both
            /// sets, so values must be sent with the identifier of the set that is meant.
            /// </summary>
            PARAM_MEAS_SEQDIRECT       = 100212,       /*! directly control of sequence steps */
            PARAM_MEAS_SEQDIRECT_SEQ   = 100213,         /*! sequence control */
            PARAM_MEAS_SEQDIRECT_SEQ_ADDR = 100214,         /*! sequence step address */
            PARAM_MEAS_SEQDIRECT_SEQ_TYPE = 100215,         /*! sequence step type */
            /// <summary>
            /// Step type codes. NONE is 0, so an entry left at zero has no step type.
            /// </summary>
            PARAM_MEAS_SEQDIRECT_SEQ_TYPE_NONE =     0x0000,
            PARAM_MEAS_SEQDIRECT_SEQ_TYPE_DRIP =    0x0001,
            PARAM_MEAS_SEQDIRECT_SEQ_TYPE_FG =    0x0002,
            PARAM_MEAS_SEQDIRECT_SEQ_TYPE_COND =  0x0003,
            PARAM_MEAS_SEQDIRECT_SEQ_TYPE_POT =    0x0004,
            /// <summary>
            /// Repeat codes. LABEL marks a position, GOTOLABEL refers back to it, and REPEAT and
            /// STANDARD are the other two choices.
            /// </summary>
            PARAM_MEAS_SEQDIRECT_SEQ_REPEAT = 100216,      /*! sequence helper for repetitions */
            PARAM_MEAS_SEQDIRECT_SEQ_REPEAT_STANDARD =   0x0000,
            PARAM_MEAS_SEQDIRECT_SEQ_REPEAT_LABEL =    0x0001,
            PARAM_MEAS_SEQDIRECT_SEQ_REPEAT_GOTOLABEL =    0x0002,
            PARAM_MEAS_SEQDIRECT_SEQ_REPEAT_REPEAT =    0x0003,
            /// <summary>
            /// This identifier lies far above its neighbours in the same group.
            /// </summary>
            PARAM_MEAS_SEQDIRECT_SEQ_NETSYNC = 100335,    /*! network synchron */
            PARAM_MEAS_SEQDIRECT_SEQ_NETSYNC_NONE =    0x0000,
            PARAM_MEAS_SEQDIRECT_SEQ_NETSYNC_SYNCHRON =    0x0001,
            PARAM_MEAS_SEQDIRECT_SEQ_PARAM = 100217,       /*! sequence step parameter register */
            PARAM_MEAS_SEQDIRECT_SEQ_CYCLE = 100218,       /*! sequence step interval time */
            PARAM_MEAS_SEQDIRECT_SEQ_COUNT = 100219,       /*! sequence step repetition count */
            PARAM_MEAS_SEQDIRECT_SEQ_MODULATION = 100220,   /*! sequence step state for modulation */
            PARAM_MEAS_SEQDIRECT_SEQ_TIME =   100221,    /*! sequence step time of measuring phase */
            PARAM_MEAS_SEQDIRECT_SEQ_INCDEC = 100222,   /*! sequence step interval time increment/decrement */
            PARAM_MEAS_SEQDIRECT_SEQ_STIRRER =    100223,    /*! sequence step stirrer speed */
            PARAM_MEAS_SEQDIRECT_SEQ_RANGE =    100224,     /*! sequence step range */
            PARAM_MEAS_SEQDIRECT_SEQ_INFO =    100225,    /*! sequence info */
            PARAM_MEAS_SEQDIRECT_TRANSFERALL =   100226,  /*! identifier of the infos to the central */
            /// <summary>
            /// Controls the autosequencer. CLEAR and CYCLES are its sub-identifiers.
            /// </summary>
            PARAM_MEAS_SEQCONTROL      = 100025,       /*! control of autosequencer */
            PARAM_MEAS_SEQCONTROL_INFO = 100334,  /*! info of sequence control */
            PARAM_MEAS_SEQCONTROL_CLEAR =    100027,     /*! clear sequence */
            PARAM_MEAS_SEQCONTROL_CYCLES =    100229,     /*! max cycles count */
            PARAM_MEAS_IDX = 100028, /* current sequence idx */
            PARAM_MEAS_SEQ = 100029, /* new sequence entrie */
            /// <summary>
            /// The step type codes must stay equal to PARAM_MEAS_SEQDIRECT_SEQ_TYPE_* when a step
            /// is copied between the two sets.
            /// </summary>
            PARAM_MEAS_SEQ_TYPE =   100030,    /*! sequence step type */
            PARAM_MEAS_SEQ_TYPE_NONE =    0x0000,
            PARAM_MEAS_SEQ_TYPE_DRIP =    0x0001,
            PARAM_MEAS_SEQ_TYPE_FG =  0x0002,
            PARAM_MEAS_SEQ_TYPE_COND =    0x0003,
            PARAM_MEAS_SEQ_TYPE_POT =    0x0004,
            PARAM_MEAS_SEQ_NETSYNC =   100336,     /*! network synchron */
            PARAM_MEAS_SEQ_NETSYNC_NONE =    0x0000,
            PARAM_MEAS_SEQ_NETSYNC_SYNCHRON =   0x0001,
            PARAM_MEAS_SEQ_REPEAT = 100031,      /*! sequence helper for repetitions */
            PARAM_MEAS_SEQ_REPEAT_STANDARD =    0x0000,
            PARAM_MEAS_SEQ_REPEAT_LABEL =   0x0001,
            PARAM_MEAS_SEQ_REPEAT_GOTOLABEL =   0x0002,
            PARAM_MEAS_SEQ_REPEAT_REPEAT =    0x0003,
            PARAM_MEAS_SEQ_PARAM =  100034,  /*! sequence step parameter register */
            PARAM_MEAS_SEQ_CYCLE = 100035,  /*! sequence step interval time */
            PARAM_MEAS_SEQ_COUNT =   100036, /*! sequence step repetition count */
            PARAM_MEAS_SEQ_MODULATION =   100037, /*! sequence step state for modulation */
            PARAM_MEAS_SEQ_TIME = 100039,  /*! sequence step time of measuring phase */
            PARAM_MEAS_SEQ_INCDEC =  100040,  /*! sequence step interval time increment/decrement */
            PARAM_MEAS_SEQ_STIRRER =  100041,  /*! sequence step stirrer speed */
            PARAM_MEAS_SEQ_RANGE =  100042,  /*! sequence step range */
            PARAM_MEAS_SEQ_INFO =  100043,    /*! sequence info */
            /* Peripherie */
            PARAM_PERI                 = 100044,   /*! identifier of peripherie-path */
            /// <summary>
            /// The four valves share the same option scale. 0 is off, 1 is low, 2 is high and 3 is
            /// on.
            /// </summary>
            PARAM_PERI_VALVE           = 100055,        /*! direct valve control */
            PARAM_PERI_VALVE_MAIN       = 100056,     /*! valve main */
            PARAM_PERI_VALVE_MAIN_OFF   =   0x0000, /*! off */
            PARAM_PERI_VALVE_MAIN_LOW   =   0x0001, /*! low */
            PARAM_PERI_VALVE_MAIN_HIGH  =   0x0002, /*! high */
            PARAM_PERI_VALVE_MAIN_ON    =   0x0003, /*! on */
            PARAM_PERI_VALVE_PURGE      = 100057,     /*! valve purge */
            PARAM_PERI_VALVE_PURGE_OFF  =   0x0000, /*! off */
            PARAM_PERI_VALVE_PURGE_LOW  =   0x0001, /*! low */
            PARAM_PERI_VALVE_PURGE_HIGH =   0x0002, /*! high */
            PARAM_PERI_VALVE_PURGE_ON   =   0x0003, /*! on */
            PARAM_PERI_VALVE_NEEDLE     = 100058,     /*! valve needle */
            PARAM_PERI_VALVE_NEEDLE_OFF =   0x0000, /*! off */
            PARAM_PERI_VALVE_NEEDLE_LOW =   0x0001, /*! low */
            PARAM_PERI_VALVE_NEEDLE_HIGH =  0x0002, /*! high */
            PARAM_PERI_VALVE_NEEDLE_ON  =   0x0003, /*! on */
            PARAM_PERI_VALVE_TAPPER     =  100059,        /*! valve tapper */
            PARAM_PERI_VALVE_TAPPER_OFF =   0x0000, /*! off */
            PARAM_PERI_VALVE_TAPPER_LOW =   0x0001, /*! low */
            PARAM_PERI_VALVE_TAPPER_HIGH =  0x0002, /*! high */
            PARAM_PERI_VALVE_TAPPER_ON  =   0x0003, /*! on */
            PARAM_PERI_STIRRER         = 100060,       /*! stirrer */
            PARAM_PERI_STIRRER_SWITCHER= 100061,      /*! stirrer switch */
            PARAM_PERI_STIRRER_SWITCHER_OFF = 0x0000,
            PARAM_PERI_STIRRER_SWITCHER_ON =    0x0001,
            PARAM_PERI_STIRRER_SPEED = 100062,       /*! stirrer speed */
            PARAM_PERI_STIRRER_STATE = 100063,       /*! stirrer state */
            /// <summary>
            /// The zero state has an empty suffix. By the members given, 0 means no overload.
            /// </summary>
            PARAM_PERI_STIRRER_STATE_ =  0x0000,
            PARAM_PERI_STIRRER_STATE_OVERLOAD = 0x0001,
            PARAM_PERI_FAN             = 100064,       /*! fan */
            /// <summary>
            /// The option order differs from the comment. In code, OFF is 0, HALF is 1, FULL is 2
            /// and AUTO is 3.
            /// </summary>
            PARAM_PERI_FAN_MODE        = 100323,          /*! fan mode (off, auto, half, full) */
            PARAM_PERI_FAN_MODE_OFF    = 0x0000,
            PARAM_PERI_FAN_MODE_HALF   = 0x0001,
            PARAM_PERI_FAN_MODE_FULL   = 0x0002,
            PARAM_PERI_FAN_MODE_AUTO   = 0x0003,
            /// <summary>
            /// FULLTEMP and HALFTEMP take effect in AUTO mode.
            /// </summary>
            PARAM_PERI_FAN_FULLTEMP    = 100321,          /*! full temp for auto */
            PARAM_PERI_FAN_HALFTEMP    = 100322,          /*! half temp for auto */
            /// <summary>
            /// The state has only three values. AUTO is a mode and is never reported as a state.
            /// </summary>
            PARAM_PERI_FAN_STATE       = 100324,          /*! fan state (off or half or full) */
            PARAM_PERI_FAN_STATE_OFF   = 0x0000,
            PARAM_PERI_FAN_STATE_HALF  = 0x0001,
            PARAM_PERI_FAN_STATE_FULL  = 0x0002,
            PARAM_PERI_EICHNORMAL      = 100066,    /*! eichnormal */
            PARAM_PERI_EICHNORMAL_RESISTOR     = 100067,        /*! resistor switch */
            PARAM_PERI_EICHNORMAL_RESISTOR_OFF =    0x0000,
            /// <summary>
            /// The resistor codes step by a factor of ten, from SEL18 (1) up to SEL18M (7). After
            /// them come NWCADJUST (8) and ALL (9).
            /// </summary>
            PARAM_PERI_EICHNORMAL_RESISTOR_SEL18 =    0x0001,
            PARAM_PERI_EICHNORMAL_RESISTOR_SEL180 =    0x0002,
            PARAM_PERI_EICHNORMAL_RESISTOR_SEL1K8 =    0x0003,
            PARAM_PERI_EICHNORMAL_RESISTOR_SEL18K =  0x0004,
            PARAM_PERI_EICHNORMAL_RESISTOR_SEL180K =    0x0005,
            PARAM_PERI_EICHNORMAL_RESISTOR_SEL1M8 =  0x0006,
            PARAM_PERI_EICHNORMAL_RESISTOR_SEL18M =  0x0007,
            PARAM_PERI_EICHNORMAL_RESISTOR_NWCADJUST =   0x0008,
            PARAM_PERI_EICHNORMAL_RESISTOR_ALL =    0x0009,
            PARAM_PERI_EICHNORMAL_CHANNEL  = 100068,    /*! channel switch */
            /// <summary>
            /// Here 0 selects ALL and OFF is the last code, 3. This is the reverse of the valve,
            /// stirrer and fan scales, where 0 means off.
            /// </summary>
            PARAM_PERI_EICHNORMAL_CHANNEL_ALL =     0x0000,
            PARAM_PERI_EICHNORMAL_CHANNEL_SELURM =  0x0001,
            PARAM_PERI_EICHNORMAL_CHANNEL_SELRE =    0x0002,
            PARAM_PERI_EICHNORMAL_CHANNEL_OFF =    0x0003,
            PARAM_PERI_EICHNORMAL_MEM_READ = 100296,     /*! read from actif referenzmemory */
            PARAM_PERI_EICHNORMAL_MEM_READ_SELECT = 100356,     /*! select area for data */
            PARAM_PERI_EICHNORMAL_MEM_READ_SELECT_U4 =     0x0000,
            PARAM_PERI_EICHNORMAL_MEM_READ_SELECT_U5 =    0x0001,
            PARAM_PERI_EICHNORMAL_STATE = 100361,      /*! eichnormal state info */
            PARAM_PERI_EICHNORMAL_STATE_CODE   = 100366,     /*! error code */
            PARAM_PERI_EICHNORMAL_ACTIVATE = 100357,     /*! activ is done; code is stamp what is done */
            /// <summary>
            /// The stamp is packed as year shifted by 12 bits, month by 8 bits, plus day. For
            /// example, year 1, month 2 and day 3 give 4096 + 512 + 3 = 4611. Month occupies bits 8
            /// to 11 and day bits 0 to 7.
            /// </summary>
            PARAM_PERI_EICHNORMAL_ACTIVATE_DATUM = 100358,     /*! datumsstamp in format [year]<<12+[month]<<8+[day] */
            PARAM_PERI_ICELL          = 100230,     /*! Access to ICELL Memory */
            /// <summary>
            /// SELECT chooses the direction first. ADR then sets the address, and data moves
            /// through DATAOUT or DATAIN.
            /// </summary>
            PARAM_PERI_ICELL_SELECT   = 100231,     /*! Select Write/Read */
            PARAM_PERI_ICELL_SELECT_WRITE = 0x0000,
            PARAM_PERI_ICELL_SELECT_READ = 0x0001,
            PARAM_PERI_ICELL_ADR = 100232,        /*! Access Address */
            PARAM_PERI_ICELL_DATAOUT = 100233,       /*! Access Dataout */
            PARAM_PERI_ICELL_DATAIN = 100234,       /*! Access Datain */
            PARAM_PERI_EEPROM = 100303,      /* EEPROM */
            PARAM_PERI_EEPROM_SELECT = 100304,      /* EEPROM Select */
            PARAM_PERI_EEPROM_SELECT_0 = 0x0000,       /* EEPROM Select 0 */
            PARAM_PERI_EEPROM_SELECT_1 = 0x0001,       /* EEPROM Select 1 */
            /// <summary>
            /// Its number is higher than the numbers of ADDRESS's neighbours. DATAOUT is 100306 and
            /// DATAIN is 100307, so they do not follow in the order they are listed.
            /// </summary>
            PARAM_PERI_EEPROM_ACTION = 100308,      /* EEPROM Select Action */
            PARAM_PERI_EEPROM_ACTION_WRITE = 0x0000,       /* do write */
            PARAM_PERI_EEPROM_ACTION_READ = 0x0001,       /* do read */
            PARAM_PERI_EEPROM_ACTION_CLEAR = 0x0002,       /* do clear */
            PARAM_PERI_EEPROM_ADDRESS = 100309,      /* EEPROM address */
            PARAM_PERI_EEPROM_DATAOUT = 100306,      /* Data output */
            PARAM_PERI_EEPROM_DATAIN = 100307,        /* Data input */
            /* Controls */
            PARAM_CONTROLS             = 100069,   /*! switches with soft function */
            PARAM_CONTROLS_SM          = 100070,      /*! special measurement switches */
            PARAM_CONTROLS_SM_GK       = 100071,      /*! GK16ohm switch */
            PARAM_CONTROLS_SM_GK_OFF    = 0x0000,
            PARAM_CONTROLS_SM_GK_ON    = 0x0001,
            /* Diag */
            DIAG                                = 100072,    /*! diagnose  - use only if really need */
            DIAG_STATUS                         = 100311,           /*! diagnose status code */
            /// <summary>
            /// The name starts with N, and what a write triggers is stated only as a board reset.
            /// </summary>
            DIAG_NRESET                         = 100073,              /*! diagnose Board-reset */
            DIAG_VA_INIT                        = 100261,               /*! Va initialisation state */
            DIAG_INIT_BOARD                     = 100260,               /*! Init data for board */
            DIAG_DB_RESET                       = 100074,              /*! DataBoard-reset */
            DIAG_DAUERTEST                      = 100378,   /* dauertest active */
            DIAG_DAUERTEST_MODE                 = 100379,   /* Mode of dauertest */
            DIAG_DAUERTEST_MODE_OFF             = 0x0000,
            DIAG_DAUERTEST_MODE_ON              = 0x0001,
            DIAG_DAUERTEST_LOGTEMP              = 100380,   /* log temperature of dauertest */
            DIAG_DB_CONFIG                      = 100353,      /* config controlling of databoard */
            DIAG_DB_CONFIG_DEPTH                = 100354, /* measure Datenebene */
            DIAG_DB_CONFIG_SINGLE               = 100355, /* single or parallel mode des DB */
            /// <summary>
            /// SINGLE_OFF (0) means parallel mode and SINGLE_ON (1) means single mode.
            /// </summary>
            DIAG_DB_CONFIG_SINGLE_OFF           = 0x0000, /* parallel */
            DIAG_DB_CONFIG_SINGLE_ON            = 0x0001, /* single */
            DIAG_TESTER                         = 100075,           /*! diagnose tester page */
            /// <summary>
            /// Test codes written to this register. The codes run from 0x00 to 0x79 with no gaps,
            /// so a new test takes the next free code.
            /// </summary>
            DIAG_TESTER_TEST                    = 100076,    /*! write or read test register */
            /// <summary>
            /// The ADC7610 code is 0x4c, and the DB tests are numbered by when they were added, not
            /// by value.
            /// </summary>
            DIAG_TESTER_TEST_STATE1              =     0x00000000, /*! test state */
            DIAG_TESTER_TEST_TESTOUT1            =     0x00000001, /*! test Testlinework */
            DIAG_TESTER_TEST_SEQ1                =     0x00000002, /*! test sequencer */
            DIAG_TESTER_TEST_SEQ2                =     0x00000003, /*! test sequencer */
            DIAG_TESTER_TEST_FG1                 =     0x00000004, /*! test FG */
            DIAG_TESTER_TEST_COND1               =     0x00000005, /*! test COND */
            DIAG_TESTER_TEST_POT1                =     0x00000006, /*! test POT */
            DIAG_TESTER_TEST_MODU                =     0x00000007, /*! test Modu */
            DIAG_TESTER_TEST_ADC1                =     0x00000008, /*! test ADC */
            DIAG_TESTER_TEST_NIRQ1               =     0x00000009, /*! test NIRQ */
            DIAG_TESTER_TEST_DAISY               =     0x0000000a, /*! test Daisy */
            DIAG_TESTER_TEST_SPIDC               =     0x0000000b, /*! test SPItest for dauertest */
            DIAG_TESTER_TEST_CMD1                =     0x0000000c, /*! test Commands V1 */
            DIAG_TESTER_TEST_FREQ1               =     0x0000000d, /*! test freq for detector */
            DIAG_TESTER_TEST_CONTROL             =     0x0000000e, /*! test Controller part */
            DIAG_TESTER_TEST_DB1                 =     0x0000000f, /*! read data for DB */
            DIAG_TESTER_TEST_MEAN1               =     0x00000010, /*! read data for mean test */
            DIAG_TESTER_TEST_DB2                 =     0x00000011, /*! test data for DB direct controlled */
            DIAG_TESTER_TEST_SPI1                =     0x00000012, /*! test SPI */
            DIAG_TESTER_TEST_NIRQ2               =     0x00000013, /*! test NIRQ */
            DIAG_TESTER_TEST_SPI2                =     0x00000014, /*! test SPI V2 */
            DIAG_TESTER_TEST_SPI_SEL             =     0x00000015, /*! test SPI select */
            DIAG_TESTER_TEST_ADC2                =     0x00000016, /*! test ADC V2 */
            DIAG_TESTER_TEST_STIR1               =     0x00000017, /*! test stirrer V1 */
            DIAG_TESTER_TEST_VALVE               =     0x00000018, /*! test valve V1 */
            DIAG_TESTER_TEST_IIC1                =     0x00000019, /*! test I2C */
            DIAG_TESTER_TEST_MODU2               =     0x0000001a, /*! test modulation with single access */
            DIAG_TESTER_TEST_FREQ2               =     0x0000001b, /*! test freqmanagment without modulation input */
            DIAG_TESTER_TEST_CMD2                =     0x0000001c, /*! test commands V2 */
            DIAG_TESTER_TEST_CMD3                =     0x0000001d, /*! test commands V3 */
            DIAG_TESTER_TEST_RV1                 =     0x0000001e, /*! test resistanse adjust */
            DIAG_TESTER_TEST_SM1                 =     0x0000001f, /*! test state for special measurement */
            DIAG_TESTER_TEST_COND2               =     0x00000020, /*! test conductivity test */
            DIAG_TESTER_TEST_DACSL               =     0x00000021, /*! test modulator DAC low */
            DIAG_TESTER_TEST_DACSH               =     0x00000022, /*! test modulator DAC high */
            DIAG_TESTER_TEST_DACML               =     0x00000023, /*! test mux DAC low */
            DIAG_TESTER_TEST_DACMH               =     0x00000024, /*! test mux DAC high */
            DIAG_TESTER_TEST_VECT                =     0x00000025, /*! test vector */
            DIAG_TESTER_TEST_DB3                 =     0x00000026, /*! test data for DB direct controlled with feedback */
            DIAG_TESTER_TEST_MEAN2               =     0x00000027, /*! read data for mean test with mux address */
            DIAG_TESTER_TEST_MUX1                =     0x00000028, /*! MUX tester */
            DIAG_TESTER_TEST_MUX2                =     0x00000029, /*! MUX tester test mux register */
            DIAG_TESTER_TEST_POT2                =     0x0000002a, /*! POT tester individual part */
            DIAG_TESTER_TEST_FGC                 =     0x0000002b, /*! FG current */
            DIAG_TESTER_TEST_STIR2               =     0x0000002c, /*! Stirrer test */
            DIAG_TESTER_TEST_DB4                 =     0x0000002d, /*! test data for DB direct controlled with fast access */
            DIAG_TESTER_TEST_CMD4                =     0x0000002e, /*! test commands V4 */
            DIAG_TESTER_TEST_RF1                 =     0x0000002f, /*! test Rangefinder */
            DIAG_TESTER_TEST_RF2                 =     0x00000030, /*! test Rangefinder by sweep */
            DIAG_TESTER_TEST_RF3                 =     0x00000031, /*! test Rangefinder by sweep */
            DIAG_TESTER_TEST_KOMPA               =     0x00000032, /*! test kompagration */
            DIAG_TESTER_TEST_ADC3                =     0x00000033, /*! test ADC V3 */
            DIAG_TESTER_TEST_MEAN3               =     0x00000034, /*! test mean test */
            DIAG_TESTER_TEST_OD1                 =     0x00000035, /*! test continous modulation */
            DIAG_TESTER_TEST_FG2                 =     0x00000036, /*! test FG data handling */
            DIAG_TESTER_TEST_DB5                 =     0x00000037, /*! test DB data */
            DIAG_TESTER_TEST_DB6                 =     0x00000038, /*! test DB data */
            DIAG_TESTER_TEST_DB7                 =     0x00000039, /*! test DB data */
            DIAG_TESTER_TEST_DB8                 =     0x0000003a, /*! test DB data */
            DIAG_TESTER_TEST_NIRQ3               =     0x0000003b, /*! test NIRQ during database */
            DIAG_TESTER_TEST_DB9                 =     0x0000003c, /*! test DB data */
            DIAG_TESTER_TEST_IIC2                =     0x0000003d, /*! test I2C with adress */
            DIAG_TESTER_TEST_DB10                =     0x0000003e, /*! test DB data */
            DIAG_TESTER_TEST_DB11                =     0x0000003f, /*! test DB data */
            DIAG_TESTER_TEST_ADD1                =     0x00000040, /*! test Add make FG */
            DIAG_TESTER_TEST_FG3                 =     0x00000041, /*! test FG mean */
            DIAG_TESTER_TEST_FGSL               =     0x00000042, /*! test fg start value */
            DIAG_TESTER_TEST_FGSH                =     0x00000043, /*! test fg start value */
            DIAG_TESTER_TEST_FGML                =     0x00000044, /*! test fg measurment value low */
            DIAG_TESTER_TEST_FGMH                =     0x00000045, /*! test fg measurment value high */
            DIAG_TESTER_TEST_DB12                =     0x00000046, /*! test DB data */
            DIAG_TESTER_TEST_POT3                =     0x00000047, /*! test pot */
            DIAG_TESTER_TEST_SEQ3                =     0x00000048, /*! test seq */
            DIAG_TESTER_TEST_DRIP                =     0x00000049, /*! test drip */
            DIAG_TESTER_TEST_STATE2              =     0x0000004a, /*! test state */
            DIAG_TESTER_TEST_FREQ3               =     0x0000004b, /*! test freq */
            DIAG_TESTER_TEST_ADC7610             =     0x0000004c, /*! test ADC TLV2548 */
            DIAG_TESTER_TEST_EXT1                =     0x0000004d, /*! test ext register */
            DIAG_TESTER_TEST_ADC4                =     0x0000004e, /*! test ADC V4 */
            DIAG_TESTER_TEST_SEQL1                =    0x0000004f, /*! test seq list manual */
            DIAG_TESTER_TEST_SEQL2                =    0x00000050, /*! test seq list manual */
            DIAG_TESTER_TEST_SEQL3                =    0x00000051, /*! test seq list manual */
            DIAG_TESTER_TEST_SEQL4                =    0x00000052, /*! test seq list manual */
            DIAG_TESTER_TEST_SEQL5                =    0x00000053, /*! test seq list manual */
            DIAG_TESTER_TEST_SEQL6                =    0x00000054, /*! test seq list manual */
            DIAG_TESTER_TEST_CNTR1               =     0x00000055, /*! test central module */
            DIAG_TESTER_TEST_FG4                =      0x00000056, /*! test FG phase sens */
            DIAG_TESTER_TEST_WADL               =      0x00000057, /*! test WADL address */
            DIAG_TESTER_TEST_RADL               =      0x00000058, /*! test RADL address */
            DIAG_TESTER_TEST_RAML               =      0x00000059, /*! test RAML address */
            DIAG_TESTER_TEST_FG5                =      0x0000005a, /*! test FG sin frequenz */
            DIAG_TESTER_TEST_RF4                =      0x0000005b, /*! test rangefinder V2 */
            DIAG_TESTER_TEST_RF5                =      0x0000005c, /*! test rangefinder V2 */
            DIAG_TESTER_TEST_MEAN4              =      0x0000005d, /*! test mean with state1 */
            DIAG_TESTER_TEST_MEAN5              =      0x0000005e, /*! test mean with state2 */
            DIAG_TESTER_TEST_TESTOUT2           =      0x0000005f, /*! test Testlinework V2 */
            DIAG_TESTER_TEST_RF6                =      0x00000060, /*! test Rangefinder V3 */
            DIAG_TESTER_TEST_RF7                =      0x00000061, /*! test Rangefinder V3 */
            DIAG_TESTER_TEST_RF8                =      0x00000062, /*! test Rangefinder V3 */
            DIAG_TESTER_TEST_FAULT              =      0x00000063, /*! test Faultwork */
            DIAG_TESTER_TEST_SPI3               =      0x00000064, /*! single SPI V3 with chainmode */
            DIAG_TESTER_TEST_SPI4               =      0x00000065, /*! single SPI V3 afer advanced Start */
            DIAG_TESTER_TEST_CHAN               =      0x00000066, /*! test channelswitch if channelcard is connected */
            DIAG_TESTER_TEST_IIC3               =      0x00000067, /*! test I2C with special V3 function */
            DIAG_TESTER_TEST_SWEEP              =      0x00000068, /*! execute sweep direkt */
            DIAG_TESTER_TEST_RF9                =      0x00000069, /*! test Rangefinder V4 */
            DIAG_TESTER_TEST_DB13               =  0x0000006a, /*! test DB data stop last datas with Adc1 */
            DIAG_TESTER_TEST_IIC4               =      0x0000006b, /*! test ASIC Msk flags */
            DIAG_TESTER_TEST_CNTR2              =      0x0000006c, /*! test Cntr multiplyer */
            DIAG_TESTER_TEST_CNTR3              =      0x0000006d, /*! test Cntr multiply different speed */
            DIAG_TESTER_TEST_NET1               =      0x0000006e, /*! test net network */
            DIAG_TESTER_TEST_AC1                =      0x0000006f, /*! test active channel */
            DIAG_TESTER_TEST_AC2                =      0x00000070, /*! test active channel with sweep */
            DIAG_TESTER_TEST_RF10               =      0x00000071, /*! test Rangefinder V5 */
            DIAG_TESTER_TEST_RF11               =      0x00000072, /*! test Rangefinder V6 */
            DIAG_TESTER_TEST_DB14               =  0x00000073, /*! test DB data stop last datas with Adc1 and FG_step inc one */
            DIAG_TESTER_TEST_DB15               =  0x00000074, /*! test DB data stop last datas and IIC */
            DIAG_TESTER_TEST_IIC5               =      0x00000075, /*! test ADC to IIC leak */
            DIAG_TESTER_TEST_DB16               =  0x00000076, /*! test DB short start and normal end */
            DIAG_TESTER_TEST_DB17               =  0x00000077, /*! test DB short start and short stop age */
            DIAG_TESTER_TEST_IIC6               =      0x00000078, /*! test IIC leakage */
            DIAG_TESTER_TEST_IIC7               =      0x00000079, /*! test IIC data */
            DIAG_DATACONTROL                    = 100082,           /*! databoard controlling */
            DIAG_DATACONTROL_MODE               = 100083,    /*! databoard mode */
            DIAG_DATACONTROL_MODE_MAIN          =  0x0000,
            DIAG_DATACONTROL_MODE_DIRECT        =  0x0001,
            DIAG_DATACONTROL_INTERRUPT          = 100084,       /*! interrupt key */
            /// <summary>
            /// The member with the empty suffix holds code 3, between the EXT and DB_DIRECT codes.
            /// </summary>
            DIAG_DATACONTROL_INTERRUPT_NIRQ_DATA = 0x0000,
            DIAG_DATACONTROL_INTERRUPT_NIRQ_ADC  = 0x0001,
            DIAG_DATACONTROL_INTERRUPT_NIRQ_EXT = 0x0002,
            DIAG_DATACONTROL_INTERRUPT_        =    0x0003,
            DIAG_DATACONTROL_INTERRUPT_NIRQ_DB_DIRECT = 0x0004,
            DIAG_GET                            = 100085,              /*! direct mode whole register content */
            /// <summary>
            /// SETBYTE_SELECT picks the register and DATAOUT carries the byte. GETBYTE works the
            /// same way with DATAIN.
            /// </summary>
            DIAG_SETBYTE                        = 100086,          /*! direct mode write oneSPI-Frame Bytewise */
            DIAG_SETBYTE_SELECT                 = 100087,      /*! select special content */
            /// <summary>
            /// The selector codes run from 0x00 to 0x20 without gaps. The DIAG_REGS_RAW_* comments
            /// below refer to them by name.
            /// </summary>
            DIAG_SETBYTE_SELECT_CONTROL         = 0x0000,
            DIAG_SETBYTE_SELECT_RV              = 0x0001,
            DIAG_SETBYTE_SELECT_SM              = 0x0002,
            DIAG_SETBYTE_SELECT_MUX1            = 0x0003,
            DIAG_SETBYTE_SELECT_MUX2            = 0x0004,
            DIAG_SETBYTE_SELECT_SPIOUT          = 0x0005,
            DIAG_SETBYTE_SELECT_VALVE           = 0x0006,
            DIAG_SETBYTE_SELECT_STIRRERFAN      = 0x0007,
            DIAG_SETBYTE_SELECT_TEST1           = 0x0008,
            DIAG_SETBYTE_SELECT_TEST2           = 0x0009,
            DIAG_SETBYTE_SELECT_DATA_PARAM1     = 0x000a,
            DIAG_SETBYTE_SELECT_DATA_PARAM2     = 0x000b,
            DIAG_SETBYTE_SELECT_FG_PARAM1       = 0x000c,
            DIAG_SETBYTE_SELECT_FG_PARAM2       = 0x000d,
            DIAG_SETBYTE_SELECT_FG_START1       = 0x000e,
            DIAG_SETBYTE_SELECT_FG_START2       = 0x000f,
            DIAG_SETBYTE_SELECT_FG_END1         = 0x0010,
            DIAG_SETBYTE_SELECT_FG_END2         = 0x0011,
            DIAG_SETBYTE_SELECT_FG_FREQ         = 0x0012,
            DIAG_SETBYTE_SELECT_FG_CYCLE        = 0x0013,
            DIAG_SETBYTE_SELECT_FG_LOW          = 0x0014,
            DIAG_SETBYTE_SELECT_SEQ_MOD1        = 0x0015,
            DIAG_SETBYTE_SELECT_SEQ_MOD2        = 0x0016,
            /// <summary>
            /// TIME2 (0x17) comes before TIME1 (0x18) in value.
            /// </summary>
            DIAG_SETBYTE_SELECT_SEQ_TIME2       = 0x0017,
            DIAG_SETBYTE_SELECT_SEQ_TIME1       = 0x0018,
            DIAG_SETBYTE_SELECT_SEQ_CYCLE       = 0x0019,
            DIAG_SETBYTE_SELECT_SEQ_INCDEC      = 0x001a,
            DIAG_SETBYTE_SELECT_SEQ_COUNT       = 0x001b,
            DIAG_SETBYTE_SELECT_SEQ_TYPE        = 0x001c,
            DIAG_SETBYTE_SELECT_CHANNELSEL1     =  0x001d,
            DIAG_SETBYTE_SELECT_CHANNELSEL2     =  0x001e,
            DIAG_SETBYTE_SELECT_FG_VECTOR       = 0x001f,
            DIAG_SETBYTE_SELECT_FG_STRETCH      =    0x0020,
            DIAG_SETBYTE_DATAOUT                = 100088,      /*! dataout for setbyte */
            DIAG_GETBYTE                        = 100089,          /*! direct mode read oneSPI-Frame Bytewise */
            DIAG_GETBYTE_SELECT                 = 100090,      /*! select special content */
            DIAG_GETBYTE_SELECT_STATUS          = 0x0000,
            DIAG_GETBYTE_SELECT_NIRQ_STATE      = 0x0001,
            DIAG_GETBYTE_SELECT_DB1             = 0x0002,
            DIAG_GETBYTE_DATAIN                 = 100091,      /*! datain for getbyte */
            DIAG_BYTE2                          = 100092,          /*! direct mode whole register content */
            /// <summary>
            /// Selects which FG register the two-byte access reaches. 0 is start, 1 is end and 2 is
            /// vector.
            /// </summary>
            DIAG_BYTE2_SELECT                   = 100093,        /*! select FG content */
            DIAG_BYTE2_SELECT_START             = 0x0000,
            DIAG_BYTE2_SELECT_END               = 0x0001,
            DIAG_BYTE2_SELECT_VECTOR            = 0x0002,
            DIAG_BYTE2_DATAOUT                  = 100094,        /*! dataout for setbyte */
            DIAG_BYTE2_DATAIN                   = 100095,        /*! datain for getbyte */
            DIAG_REGS                           = 100096,              /*! direct mode to far commands */
            /// <summary>
            /// Each RAW identifier gives a single register, named in its comment, an identifier of
            /// its own. The numbers mostly follow 100098 to 100143, with FGPARAMA, FGPARAMB,
            /// SEQADDR and the CHANNELSEL pair placed elsewhere.
            /// </summary>
            DIAG_REGS_RAW                       = 100097,         /*! raw mode */
            DIAG_REGS_RAW_CONTROL               = 100098,             /*! setbyte DIAG_SETBYTE_SELECT_CONTROL */
            DIAG_REGS_RAW_RV                    = 100099,             /*! setbyte DIAG_SETBYTE_SELECT_RV */
            DIAG_REGS_RAW_SM                    = 100100,             /*! setbyte DIAG_SETBYTE_SELECT_SM */
            DIAG_REGS_RAW_MUX1                  = 100101,             /*! setbyte DIAG_SETBYTE_SELECT_MUX1 */
            DIAG_REGS_RAW_MUX2                  = 100102,             /*! setbyte DIAG_SETBYTE_SELECT_MUX2 */
            DIAG_REGS_RAW_SPIOUT                = 100103,             /*! setbyte DIAG_SETBYTE_SELECT_SPIOUT */
            DIAG_REGS_RAW_VALVE                 = 100104,             /*! setbyte DIAG_SETBYTE_SELECT_VALVE */
            DIAG_REGS_RAW_STIRRERFAN            = 100105,             /*! setbyte DIAG_SETBYTE_SELECT_STIRRERFAN */
            DIAG_REGS_RAW_TEST1                 = 100106,             /*! setbyte DIAG_SETBYTE_SELECT_TEST1 */
            DIAG_REGS_RAW_ADCPARAM1             = 100107,             /*! setbyte DIAG_SETBYTE_SELECT_DATA_PARAM1 */
            DIAG_REGS_RAW_ADCPARAM2             = 100108,             /*! setbyte DIAG_SETBYTE_SELECT_DATA_PARAM2 */
            DIAG_REGS_RAW_FGPARAMA              = 100235,             /*! setbyte DIAG_SETBYTE_SELECT_FG_PARAM1 */
            DIAG_REGS_RAW_FGVECTOR              = 100110,             /*! setbyte DIAG_SETBYTE_SELECT_FG_VECTOR */
            DIAG_REGS_RAW_FGSTART1              = 100111,             /*! setbyte DIAG_SETBYTE_SELECT_FG_START1 */
            DIAG_REGS_RAW_FGSTART2              = 100112,             /*! setbyte DIAG_SETBYTE_SELECT_FG_START2 */
            DIAG_REGS_RAW_FGEND1                = 100113,             /*! setbyte DIAG_SETBYTE_SELECT_FG_END1 */
            DIAG_REGS_RAW_FGEND2                = 100114,             /*! setbyte DIAG_SETBYTE_SELECT_FG_END2 */
            DIAG_REGS_RAW_FGCONFIG              = 100115,             /*! setbyte DIAG_SETBYTE_SELECT_DATA_PARAM2 */
            DIAG_REGS_RAW_FGFREQ                = 100116,             /*! setbyte DIAG_SETBYTE_SELECT_FG_FREQ */
            DIAG_REGS_RAW_FGCYCLE               = 100117,             /*! setbyte DIAG_SETBYTE_SELECT_FG_CYCLE */
            DIAG_REGS_RAW_FGLOW                 = 100118,             /*! setbyte DIAG_SETBYTE_SELECT_FG_LOW */
            DIAG_REGS_RAW_FGSTRETCH             =  100119,            /*! setbyte DIAG_SETBYTE_SELECT_FG_STRETCH */
            DIAG_REGS_RAW_SEQMOD                = 100120,             /*! setbyte DIAG_SETBYTE_SELECT_SEQ_MOD2 */
            DIAG_REGS_RAW_SEQTIME               = 100122,             /*! setbyte DIAG_SETBYTE_SELECT_SEQ_TIME1 */
            DIAG_REGS_RAW_SEQCYCLE              = 100123,             /*! setbyte DIAG_SETBYTE_SELECT_SEQ_CYCLE */
            DIAG_REGS_RAW_SEQINCDEC             = 100124,             /*! setbyte DIAG_SETBYTE_SELECT_SEQ_INCDEC */
            DIAG_REGS_RAW_SEQCOUNT              = 100125,             /*! setbyte DIAG_SETBYTE_SELECT_SEQ_COUNT */
            DIAG_REGS_RAW_SEQSTIRRER            = 100126,             /*! setbyte DIAG_SETBYTE_SELECT_SEQ_TIME2 */
            DIAG_REGS_RAW_SEQRANGE              = 100127,             /*! setbyte DIAG_SETBYTE_SELECT_SEQ_MOD */
            DIAG_REGS_RAW_SEQTYPE               = 100128,             /*! setbyte DIAG_SETBYTE_SELECT_SEQ_TYPE */
            DIAG_REGS_RAW_SEQADDR               = 100236,             /*! setbyte DIAG_SETBYTE_SELECT_CHANNELSEL1 */
            DIAG_REGS_RAW_CHANNELSEL1           = 100263,             /*! setbyte DIAG_SETBYTE_SELECT_CHANNELSEL1 */
            DIAG_REGS_RAW_CHANNELSEL2           = 100264,             /*! setbyte DIAG_SETBYTE_SELECT_CHANNELSEL2 */
            DIAG_REGS_RAW_TESTSELECT            = 100133,             /*! getbyte DIAG_SETBYTE_SELECT_STATUS */
            DIAG_REGS_RAW_IIC1                  = 100134,             /*! getbyte DIAG_GETBYTE_SELECT_STATUS */
            DIAG_REGS_RAW_IIC2                  = 100135,             /*! getbyte DIAG_SETBYTE_SELECT_TEST2 */
            DIAG_REGS_RAW_IIC3                  = 100136,             /*! getbyte DIAG_GETBYTE_SELECT_NIRQ_STATE */
            DIAG_REGS_RAW_IIC4                  = 100137,             /*! getbyte DIAG_GETBYTE_SELECT_DB1 */
            DIAG_REGS_RAW_IIC_CONTROL           = 100138,             /*! getbyte DIAG_GETBYTE_SELECT_DB2 */
            DIAG_REGS_RAW_OVERDRIVE             = 100139,             /*! BYTE2_SELECT_START */
            DIAG_REGS_RAW_OVERMOD               = 100140,             /*! BYTE2_SELECT_END */
            DIAG_REGS_RAW_OVERSWEEP             = 100141,             /*! BYTE2_SELECT_VECTOR */
            DIAG_REGS_RAW_NIRQ_STATE            = 100142,             /*! setbyte DIAG_SETBYTE_SELECT_DB */
            DIAG_REGS_RAW_TEST2                 = 100143,             /*! setbyte DIAG_SETBYTE_SELECT_DB_SINGLE */
            DIAG_REGS_RAW_FGPARAMB              = 100237,             /*! setbyte DIAG_SETBYTE_SELECT_FG_PARAM2 */
            /// <summary>
            /// The data buffer holds 8 bytes.
            /// </summary>
            DIAG_REGS_RAW_DATENBUFFER          = 100144,             /*! ACCESS to 8 bytes data buffer */
            DIAG_REGS_DIRECT            = 100145,       /*! direct mode */
            /// <summary>
            /// Mode codes. POT is 0, GAL is 1 and REFT1 is 2.
            /// </summary>
            DIAG_REGS_DIRECT_MODE               = 100146,          /*! select mode */
            DIAG_REGS_DIRECT_MODE_POT           = 0x0000,
            DIAG_REGS_DIRECT_MODE_GAL           = 0x0001,
            DIAG_REGS_DIRECT_MODE_REFT1           = 0x0002,
            DIAG_REGS_DIRECT_RANGE              = 100147,          /*! range */
            /// <summary>
            /// Range codes go up by one for each decade, from 0 for the smallest range to 6 for
            /// 200MA.
            /// </summary>
            DIAG_REGS_DIRECT_RANGE_00002MA0     =    0x0000,
            DIAG_REGS_DIRECT_RANGE_0002MA1      =    0x0001,
            DIAG_REGS_DIRECT_RANGE_002MA2       =    0x0002,
            DIAG_REGS_DIRECT_RANGE_02MA3        =    0x0003,
            DIAG_REGS_DIRECT_RANGE_2MA          =    0x0004,
            DIAG_REGS_DIRECT_RANGE_20MA         =    0x0005,
            DIAG_REGS_DIRECT_RANGE_200MA        =    0x0006,
            DIAG_REGS_DIRECT_RFINDER            = 100148,         /*! rangefinder */
            DIAG_REGS_DIRECT_RFINDER_FIX        =    0x0000,
            DIAG_REGS_DIRECT_RFINDER_AUTO       =    0x0001,
            DIAG_REGS_DIRECT_PHASE              = 100149,          /*! select rout way */
            DIAG_REGS_DIRECT_PHASE_P1           = 0x0000,
            DIAG_REGS_DIRECT_PHASE_P2           = 0x0001,
            DIAG_REGS_DIRECT_PHASE_P3           = 0x0002,
            DIAG_REGS_DIRECT_VF                 = 100150,         /*! voltfollower switch */
            DIAG_REGS_DIRECT_VF_OFF             =    0x0000,
            DIAG_REGS_DIRECT_VF_ON              =    0x0001,
            DIAG_REGS_DIRECT_GKSWITCH           = 100151,       /*! gk16ohm switch */
            DIAG_REGS_DIRECT_GKSWITCH_OPEN          = 0x0000,
            DIAG_REGS_DIRECT_GKSWITCH_CLOSED       = 0x0001,
            DIAG_REGS_DIRECT_MUX                = 100152,          /*! mux */
            DIAG_REGS_DIRECT_MUX_TEMDAC         =    0x0000,
            DIAG_REGS_DIRECT_MUX_VTREF          =    0x0001,
            DIAG_REGS_DIRECT_MUX_GK             =    0x0002,
            DIAG_REGS_DIRECT_MUX_FEIN           =    0x0003,
            DIAG_REGS_DIRECT_MUX_0V             =    0x0004,
            DIAG_REGS_DIRECT_MUX_GROB           =    0x0005,
            DIAG_REGS_DIRECT_MUX_VREF25         =    0x0006,
            DIAG_REGS_DIRECT_MUX_UFIDC          =    0x0007,
            DIAG_REGS_DIRECT_MUX_UFIAC          =    0x0008,
            DIAG_REGS_DIRECT_MUX_REFA_KOMP      =    0x0009,
            DIAG_REGS_DIRECT_MUX_0VMEAS         =    0x000a,
            DIAG_REGS_DIRECT_MUX_URM            =    0x000b,
            DIAG_REGS_DIRECT_MUX_PT1000         =    0x000c,
            DIAG_REGS_DIRECT_SENSE              = 100153,         /*! sense */
            /// <summary>
            /// Sense codes alternate between steps of 1 and 3, from 1 (code 0) up to 3000 (code 7).
            /// </summary>
            DIAG_REGS_DIRECT_SENSE_1            =    0x0000,
            DIAG_REGS_DIRECT_SENSE_3            =    0x0001,
            DIAG_REGS_DIRECT_SENSE_10           =    0x0002,
            DIAG_REGS_DIRECT_SENSE_30           =    0x0003,
            DIAG_REGS_DIRECT_SENSE_100          =    0x0004,
            DIAG_REGS_DIRECT_SENSE_300          =    0x0005,
            DIAG_REGS_DIRECT_SENSE_1000         =    0x0006,
            DIAG_REGS_DIRECT_SENSE_3000         =    0x0007,
            DIAG_ADCP                           = 100154,              /*! direct mode to ADCP */
            DIAG_ADCP_FREQ                      = 100155,                         /* ADC Frequenz */
            DIAG_ADCP_FREQ_100K                  =   0x0000,
            DIAG_ADCP_FREQ_10K                   =   0x0001,
            DIAG_ADCP_FREQ_1K                     =  0x0002,
            /// <summary>
            /// 200K has code 3, after the lower rates, so the codes are not ordered by frequency.
            /// </summary>
            DIAG_ADCP_FREQ_200K                  =   0x0003,
            DIAG_ADCP_FORMAT                    = 100238,                          /* ADC-Format */
            DIAG_ADCP_FORMAT_N2C                =  0x0000,
            DIAG_ADCP_FORMAT_OB                 =  0x0001,
            /// <summary>
            /// The member with the empty suffix is the code after the named formats. The input
            /// range list below ends the same way.
            /// </summary>
            DIAG_ADCP_FORMAT_                    =  0x0002,
            DIAG_ADCP_INPUT_RANGE              = 100239,                      /* ADC input Range */
            DIAG_ADCP_INPUT_RANGE_0TO5              = 0x0000,
            DIAG_ADCP_INPUT_RANGE_0TO10             = 0x0001,
            DIAG_ADCP_INPUT_RANGE_PM5               = 0x0002,
            DIAG_ADCP_INPUT_RANGE_PM10              = 0x0003,
            DIAG_ADCP_INPUT_RANGE_                  = 0x0004,
            DIAG_ADCP_SPI_DIR                   = 100156,               /*! dir of SPI */
            DIAG_ADCP_SPI_DIR_SPI_DIR               = 0x0000,
            DIAG_ADCP_SPI_DIR_SPI_MAIN              = 0x0001,
            DIAG_ADCP_ADC_EN                    = 100157,               /*! enabled ADCs */
            DIAG_ADCP_ADC_EN_ADC_DIS                = 0x0000,
            DIAG_ADCP_ADC_EN_ADC_EN                 = 0x0001,
            DIAG_ADCP_CLEAR                     = 100159,               /*! clear command for ADCs */
            DIAG_ADCP_SPI_DOUT_SEL              = 100160,               /*! dout select */
            DIAG_ADCP_SPI_DOUT_SEL_SPI_DOUT         = 0x0000,
            DIAG_ADCP_SPI_DOUT_SEL_TEST_SPI         = 0x0001,
            DIAG_ADCP_DEPTH                     = 100158,                  /*! read depth value fpr FPGA access */
            DIAG_ADCP_DEPTH_SET                 = 100275,                  /*! set depth value */
            /// <summary>
            /// Code 0 is the 32 default, and 32 is also available as code 6. Codes 1 to 13 stand
            /// for 2 raised to the code minus 1, so code 13 is 4096.
            /// </summary>
            DIAG_ADCP_DEPTH_SET_DEF_32              = 0x0000,
            DIAG_ADCP_DEPTH_SET_1                   = 0x0001,
            DIAG_ADCP_DEPTH_SET_2                   = 0x0002,
            DIAG_ADCP_DEPTH_SET_4                   = 0x0003,
            DIAG_ADCP_DEPTH_SET_8                   = 0x0004,
            DIAG_ADCP_DEPTH_SET_16                  = 0x0005,
            DIAG_ADCP_DEPTH_SET_32                  = 0x0006,
            DIAG_ADCP_DEPTH_SET_64                  = 0x0007,
            DIAG_ADCP_DEPTH_SET_128                 = 0x0008,
            DIAG_ADCP_DEPTH_SET_256                 = 0x0009,
            DIAG_ADCP_DEPTH_SET_512                 = 0x000a,
            DIAG_ADCP_DEPTH_SET_1024                = 0x000b,
            DIAG_ADCP_DEPTH_SET_2048                = 0x000c,
            DIAG_ADCP_DEPTH_SET_4096                = 0x000d,

            DIAG_ADJUST                         = 100161,              /* adjust measure system */
            DIAG_ADJUST_MEAS                    = 100272,             /* measure cell adjust */
            DIAG_ADJUST_MEAS_TIME               = 100372,              /* measurement time period */
            DIAG_ADJUST_MEAS_MAIN               = 100273,              /* measurend cell resistor */
            DIAG_ADJUST_MEAS_SUB                = 100274,              /* measurend sub cell resistor */
            DIAG_ADJUST_RE                      = 100248,                  /* RE cell adjust */
            DIAG_ADJUST_RE_TIME                 = 100373,                  /* measurement time period */
            DIAG_ADJUST_PT1000                  = 100249,                  /* PT1000 cell adjust */
            DIAG_ADJUST_PT1000_TIME             = 100374,               /* measurement time period */
            DIAG_ADJUST_INFO                    = 100362,               /* info flags */
            DIAG_ADJUST_INFO_MEAS               = 100363,                     /* mesuring cell */
            /// <summary>
            /// VALID is 0 and INVALID is 1 in all three info groups. Code 2 has an empty suffix
            /// each time.
            /// </summary>
            DIAG_ADJUST_INFO_MEAS_VALID              =   0x0000,                              /* valid */
            DIAG_ADJUST_INFO_MEAS_INVALID            =   0x0001,                              /* invalid */
            DIAG_ADJUST_INFO_MEAS_                   =   0x0002,
            DIAG_ADJUST_INFO_RE                 = 100364,                     /* RE cell */
            DIAG_ADJUST_INFO_RE_VALID               =   0x0000,                              /* valid */
            DIAG_ADJUST_INFO_RE_INVALID             =   0x0001,                              /* invalid */
            DIAG_ADJUST_INFO_RE_                    =   0x0002,
            DIAG_ADJUST_INFO_PT1000          = 100365,                     /* correct value for PT1000 database */
            DIAG_ADJUST_INFO_PT1000_VALID           =   0x0000,                              /* valid */
            DIAG_ADJUST_INFO_PT1000_INVALID         =   0x0001,                              /* invalid */
            DIAG_ADJUST_INFO_PT1000_                =   0x0002,
            DIAG_ADJUST_CORRECTION              = 100270,       /*! corrextion with PT1000 diabase */
            /// <summary>
            /// Blocks are 8 bytes for the correction and 32 bytes for the report.
            /// </summary>
            DIAG_ADJUST_CORRECTION_MEMORYPROTOCOL0 =   0,                   /*! block of 8 bytes */
            DIAG_ADJUST_REPORT                  = 100271,       /*! measen report with PT1000 diabase */
            DIAG_ADJUST_REPORT_MEMORYPROTOCOL0     =   0,                    /*! block of 32 bytes */
            
            DIAG_AD7610 = 100317,          /* AD7610 Daten */
            /// <summary>
            /// The identifiers carry the AD7610 name, while the comments name TLV2548.
            /// </summary>
            DIAG_AD7610_MODE = 100318,          /* Mode of TLV2548 */
            DIAG_AD7610_MODE_OFF = 0x0000,
            DIAG_AD7610_MODE_REP = 0x0001,
            DIAG_AD7610_VALUE = 100320,          /* K-Value read from memory */

            DIAG_OFFSET                         = 100167,      /* normally used in Service page */
            DIAG_OFFSET_SV                      = 100168,   /* SV-Port system offset */
            DIAG_DAC5764 = 100169,          /* DAC 5764 settings */
            /// <summary>
            /// Register selector codes are 0 to 5. The address codes below select DAC A to D with 0
            /// to 3, and 4 selects all of them.
            /// </summary>
            DIAG_DAC5764_REGS = 100170,          /* settings for DAC 5764 register=REG_X */
            DIAG_DAC5764_REGS_FUNC = 0x0000,
            DIAG_DAC5764_REGS_NONE = 0x0001,
            DIAG_DAC5764_REGS_DATA = 0x0002,
            DIAG_DAC5764_REGS_COARSE = 0x0003,
            DIAG_DAC5764_REGS_FINE = 0x0004,
            DIAG_DAC5764_REGS_OFFSET = 0x0005,
            DIAG_DAC5764_ADR = 100171,          /* DAC adress acess = DAC_Y */
            DIAG_DAC5764_ADR_DACA = 0x0000,
            DIAG_DAC5764_ADR_DACB = 0x0001,
            DIAG_DAC5764_ADR_DACC = 0x0002,
            DIAG_DAC5764_ADR_DACD = 0x0003,
            DIAG_DAC5764_ADR_ALL = 0x0004,
            DIAG_DAC5764_DATA = 100172,          /* data acess to DAC */
            DIAG_LM75 = 100314,          /* LM75 settings */
            DIAG_LM75_CELSIUS = 100316,          /* temperature in Celsius */
            DIAG_SWEEP = 100173,                        /* parameter for sweep */
            DIAG_SWEEP_START = 100174,            /* start voltage */
            DIAG_SWEEP_STOP = 100175,             /* stop voltage */
            DIAG_SWEEP_INC = 100176,              /* increment */
            DIAG_SWEEP_TIME = 100177,             /* time for increment step */
            DIAG_IIC_MAIN = 100178,             /* direct access to main cartridge I2C */
            /// <summary>
            /// SET (0) writes SEND to the memory address at the hardware address, and GET (1) reads
            /// into ANSWER.
            /// </summary>
            DIAG_IIC_MAIN_SEL = 100179,        /* interface mode */
            DIAG_IIC_MAIN_SEL_SET = 0x0000,
            DIAG_IIC_MAIN_SEL_GET = 0x0001,
            DIAG_IIC_MAIN_HWADR = 100180,      /* hardware address */
            DIAG_IIC_MAIN_MEMADR = 100181,     /* memory address */
            DIAG_IIC_MAIN_SEND = 100182,                /* write data */
            DIAG_IIC_MAIN_ANSWER = 100183,              /* readback data */
            DIAG_ACTSTATUS = 100351,                   /* identifier of actstatus */
            DIAG_ACTSTATUS_DATA = 100352,              /* global actstatus */
            DIAG_ACTSTATUS_DATA_MEMORYPROTOCOL0 = 0,                   /* protocolidx */
            DIAG_INFO = 100240,                   /* information about aktual user action */
            DIAG_INFO_VALUE = 100241,              /* text information */
            DIAG_EXT = 100242,                    /* extern access for control via SPI */
            DIAG_EXT_ADR = 100243,                  /* address */
            DIAG_EXT_DATA = 100244,                 /* data */
            DIAG_ACTIVATE_TEST = 100359,   /* activate direct Eichtest */
            DIAG_ACTIVATE_TEST_CODE = 100360,   /* code for test activation */
            DIAG_FPGA = 100184,                     /* FPGA information */
            DIAG_FPGA_VERSION = 100245,            /* Versions number */
            DIAG_FPGA_VERSION_VALUE = 100246,       /* actual version of fpga */

            /// <summary>
            /// INFO is 0x0e, or 14, and so also equals DIAG_TESTER_TEST_CONTROL and other small
            /// codes.
            /// </summary>
            INFO                                = 0x0e,                                 /* error channel */
            /// <summary>
            /// 0x00300000 is 3145728. It lies above every other identifier here.
            /// </summary>
            INFO_STATUS                         = 0x00300000,              /* define base address */
            /// <summary>
            /// 0x00100000 is 1048576. The error entries below are offsets from this base.
            /// </summary>
            INFO_ERROR                          = 0x00100000,            /* define further tree step for root of error */
            /// <summary>
            /// 0x00100000 + 1 gives 0x00100001, which is 1048577.
            /// </summary>
            INFO_ERROR_IDX                      = INFO_ERROR + 0x000001,            /* index of error table */
            INFO_ERROR_CODE                     = INFO_ERROR + 0x000002,            /* errorcode of error */
            /// <summary>
            /// 0x00100003 is 1048579. These three offsets must stay distinct, because each one
            /// addresses a separate field of an error entry.
            /// </summary>
            INFO_ERROR_TIME                     = INFO_ERROR + 0x000003,            /* occurs time of error for time correlation */

        }
        #endregion

    }
}
