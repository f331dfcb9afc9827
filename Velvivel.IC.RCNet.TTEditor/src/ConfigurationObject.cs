using System;
using System.Collections.Generic;
using System.Linq;
using static Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.DataBindingHelper;

namespace Velvivel.IC.RCNet.TTEditor
{
    /// <summary>
    /// Класс для хранения параметров прибора и функций доступа к ним
    /// </summary>
    public class ConfigurationObject
    {
        /// <summary>
        /// Получает и задает наличие мешалки в приборе.
        /// </summary>
        /// <value>
        /// Заданное значение.
        /// </value>
        public bool HasStirrer { get; set; } 

        /// <summary>
        /// Получает и задает наличие перистальтического насоса в приборе.
        /// </summary>
        /// <value>
        /// Заданное значение.
        /// </value>
        public bool HasPeristalticPump { get; set; } 

        /// <summary>
        /// Получает количество дистанционных блоков в приборе
        /// </summary>
        /// <returns>
        /// Полученное значение.
        /// </returns>
        public int RemoteBoxesCount
        { 
            // Counts devices whose Type is exactly "770", using ordinal, case-sensitive string
            // equality. A null MsbDevices list counts as zero rather than throwing.
            get
            {
                int count = 0;
                if (MsbDevices == null) return count;
                foreach (InstrumentMsbDevice dev in MsbDevices)
                {
                    if (dev.Type == "770") ++count;
                }
                return count;
            }
        }

        /// <summary>
        /// Получает количество дозационных станций в приборе
        /// </summary>
        /// <returns>
        /// Полученное значение.
        /// </returns>
        public int DosinosCount
        {
            // Same rule as RemoteBoxesCount, for Type "800". ConfigurationType is not checked
            // here, so this count can be larger than DoseInMsbPortList or DosinoMsbPortList.
            get
            {
                int count = 0;
                if (MsbDevices == null) return count;
                foreach (InstrumentMsbDevice dev in MsbDevices)
                {
                    if (dev.Type == "800") ++count;
                }
                return count;
            }
        }

        /// <summary>
        /// Получает список вариантов содержимого ячейки параметра <see cref="DosinoInGradient"/> 
        /// таблицы времени. В список включаются только дозационные станции, сконфигурированные для
        /// работы в режиме дозации в горячую полость.
        /// </summary>
        /// <returns>
        /// Список вариантов. Пустой список, если прибор не содержит дозационных станций.
        /// </returns>
        public List<EnumerationValue> DoseInMsbPortList
        {
            get
            {
                List<EnumerationValue> list = new List<EnumerationValue>();
                if (MsbDevices != null)
                {
                    // Sorts MsbDevices itself in place, so every read of this property reorders
                    // the shared list. Ordinal comparison orders Index as text ("0", "1", "10",
                    // "2"), so with eleven devices the choice 11 comes before 3.
                    MsbDevices.Sort(delegate(InstrumentMsbDevice x, InstrumentMsbDevice y) { return String.Compare(x.Index, y.Index, StringComparison.Ordinal); });
                    foreach (InstrumentMsbDevice dev in MsbDevices)
                    {
                        if (dev.Type == "800" && dev.ConfigurationType == InstrumentMsbDevice.MsbDeviceType.DoseInGradient)
                        {
                            // Index is zero-based and the cell value is one-based, so Index "0"
                            // gives the choice 1. A null or non-numeric Index throws from
                            // Int32.Parse, and the whole list fails.
                            int val = Int32.Parse(dev.Index) + 1;
                            list.Add(new EnumerationValue(val.ToString(), val));
                        }
                    }
                }
                return list;
            }
        }

        /// <summary>
        /// Получает список вариантов содержимого ячейки параметра <see cref="DosinoInChannel"/> 
        /// таблицы времени. В список включаются только дозационные станции, сконфигурированные для
        /// работы в режиме дозации в канал.
        /// </summary>
        /// <returns>
        /// Список вариантов. Пустой список, если прибор не содержит дозационных станций.
        /// </returns>
        public List<EnumerationValue> DosinoMsbPortList
        {
            get
            {
                List<EnumerationValue> list = new List<EnumerationValue>();
                if (MsbDevices != null)
                {
                    // MsbDevices is reordered in place by text order of Index, as in
                    // DoseInMsbPortList.
                    MsbDevices.Sort(delegate(InstrumentMsbDevice x, InstrumentMsbDevice y) { return String.Compare(x.Index, y.Index, StringComparison.Ordinal); });
                    foreach (InstrumentMsbDevice dev in MsbDevices)
                    {
                        // Only devices left as Default are offered. DoseInGradient and
                        // Regeneration devices are excluded.
                        if (dev.Type == "800" && dev.ConfigurationType == InstrumentMsbDevice.MsbDeviceType.Default)
                        {
                            int val = Int32.Parse(dev.Index) + 1;
                            list.Add(new EnumerationValue(val.ToString(), val));
                        }
                    }
                }
                return list;
            }
        }

         /// <summary>
        /// Получает список вариантов содержимого ячейки параметра <see cref="MsbSWLow"/> 
        /// таблицы времени. В список включаются только дозационные станции, сконфигурированные для
        /// работы в режиме дозации в канал и в горячую полость.
        /// </summary>
        /// <returns>
        /// Список вариантов. Пустой список, если прибор не содержит дозационных станций.
        /// </returns>
        public List<EnumerationValue> MsbPortList
        {
            get
            {
                List<EnumerationValue> list = new List<EnumerationValue>();
                if (MsbDevices != null)
                {
                    // MsbDevices is reordered in place by text order of Index, as in
                    // DoseInMsbPortList.
                    MsbDevices.Sort(delegate(InstrumentMsbDevice x, InstrumentMsbDevice y) { return String.Compare(x.Index, y.Index, StringComparison.Ordinal); });
                    foreach (InstrumentMsbDevice dev in MsbDevices)
                    {
                        // Regeneration is the only ConfigurationType that keeps an "800" device
                        // out of this list.
                        if ( dev.Type == "800"  && (dev.ConfigurationType == InstrumentMsbDevice.MsbDeviceType.Default
                                                       || dev.ConfigurationType == InstrumentMsbDevice.MsbDeviceType.DoseInGradient))
                        {
                            int val = Int32.Parse(dev.Index) + 1;
                            list.Add(new EnumerationValue(val.ToString(), val));
                        }
                    }
                }
                return list;
            }
        }

          /// <summary>
        /// Получает список вариантов содержимого ячейки параметра <see cref="RemoteBoxPin"/> 
        /// таблицы времени. В список включаются только дистанционные блоки.
        /// </summary>
        /// <returns>
        /// Список вариантов. Пустой список, если прибор не содержит дистанционных блоков.
        /// </returns>
        public List<EnumerationValue> RemoteBoxMsbPortList
        {
            get
            {
                List<EnumerationValue> list = new List<EnumerationValue>();
                if (MsbDevices != null)
                {
                    // MsbDevices is reordered in place by text order of Index, as in
                    // DoseInMsbPortList.
                    MsbDevices.Sort(delegate(InstrumentMsbDevice x, InstrumentMsbDevice y) { return String.Compare(x.Index, y.Index, StringComparison.Ordinal); });
                    foreach (InstrumentMsbDevice dev in MsbDevices)
                    {
                        // Every "770" device is listed, whatever its ConfigurationType.
                        if (dev.Type == "770")
                        {
                            int val = Int32.Parse(dev.Index) + 1;
                            list.Add(new EnumerationValue(val.ToString(), val));
                        }
                    }
                }
                return list;
            }
        }

        /// <summary>
        /// Maps a one-based cell value back to the device's ConfigurationType. The lookup compares
        /// text against Index, so an Index stored as "01" never matches the value 2. Unlike the
        /// list properties, this method needs MsbDevices to be non-null. The first matching "800"
        /// device wins.
        /// </summary>
        public InstrumentMsbDevice.MsbDeviceType MsbDeviceType(int index)
        {
            foreach (InstrumentMsbDevice dev in MsbDevices)
            {
                if (dev.Type == "800")
                {
                    if (dev.Index == (index - 1).ToString())
                    {
                        return dev.ConfigurationType;
                    }
                }
            }
            // An unmatched index gives Default, the same answer as a device really configured as
            // Default.
            return InstrumentMsbDevice.MsbDeviceType.Default;
        }

        private int m_MaxVial;

        /// <summary>
        /// Получает и задает количество позиций во всех воскводных блоках.
        /// </summary>
        /// <value>
        /// Заданное значение. 
        /// </value>
        public int MaxVial 
        {
            get
            {
                // Zero means unset. The first read replaces it with 190 and stores it, so
                // assigning 0 later reads back as 190.
                if (m_MaxVial == 0) m_MaxVial = 190;
                return m_MaxVial;
            }
            set 
            {
                m_MaxVial = value;
            }
        } 

        /// <summary>
        /// Получает и задает объем петли образца ассистента в микролитрах
        /// </summary>
        /// <value>
        /// Заданное значение.
        /// </value>
        public int AliasSampleLoopVolume { get; set; } 

        /// <summary>
        /// Получает и задает объем кювет для образцов иглой автодозатора в микролитрах
        /// </summary>
        /// <value>
        /// Заданное значение.
        /// </value>
        public int AliasNeedleVolume { get; set; } 

        /// <summary>
        /// Получает и задает тип стойки для флаконов и пробирок слева, так как данный прибор может
        /// быть оборудован только стойкой одного типа: для флаконов или для пробирок, в зависимости от исполнения.
        /// </summary>
        /// <value>
        /// Заданное значение.
        /// </value>
        public int AliasLeftRackType { get; set; } 

        /// <summary>
        /// Получает и задает тип стойки для флаконов и пробирок справа, так как данный прибор может
        /// быть оборудован только стойкой одного типа: для флаконов или для пробирок, в зависимости от исполнения.
        /// </summary>
        /// <value>
        /// Заданное значение.
        /// </value>
        public int AliasRightRackType { get; set; } 

        /// <summary>
        /// Получает и задает максимальное количество каналов УФ детектора.
        /// </summary>
        /// <value>
        /// Заданное значение.
        /// </value>
        public int MaxUVChannels { get; set; } 

        /// <summary>
        /// Получает и задает максимальное количество устройств типа INJECTOR в приборе.
        /// </summary>
        /// <value>
        /// Заданное значение.
        /// </value>
        public int InjectorsCount { get; set; } 

        /// <summary>
        /// Получает и задает максимальное количество устройств типа PUMP в приборе.
        /// </summary>
        /// <value>
        /// Заданное значение.
        /// </value>
        public int PumpsCount { get; set; } 

        /// <summary>
        /// Получает и задает максимальное количество перистальтических насосов в приборе.
        /// </summary>
        /// <value>
        /// Заданное значение.
        /// </value>
        public int PeristalticPumpsCount { get; set; } 

        /// <summary>
        /// Получает и задает максимальное количество устройств типа MSM в приборе.
        /// </summary>
        /// <value>
        /// Заданное значение.
        /// </value>
        public int MSMCount { get; set; }

        public int GradientPumpsCount { get; set; }

        /// <summary>
        /// Counts detectors whose Name is exactly "Detector"; Type is not consulted. A null
        /// Detectors list gives zero.
        /// </summary>
        public int ConductivityDetectorsCount
        {
            get
            {
                if (Detectors == null) return 0;
                else
                    return Detectors.FindAll(delegate(InstrumentDetector det) { return det.Name == "Detector"; } ).Count;
            }
        }
        
        /// <summary>
        /// Same rule for Name "VADetector". A detector with any other Name falls into neither
        /// count.
        /// </summary>
        public int AmperometricDetectorsCount
        {
            get
            {
                if (Detectors == null) return 0;
                else
                    return Detectors.FindAll(delegate(InstrumentDetector det) { return det.Name == "VADetector"; }).Count;
            }
        }

        /// <summary>
        /// Defaults to true, so spectrum acquisition stays allowed unless a caller sets it to
        /// false.
        /// </summary>
        public bool SpectrumAcquisitionAllowed { get; set; } = true;

        /// <summary>
        /// Получает и задает список устройств типа MSB в приборе.
        /// Тип устройства определяется по полю Type.
        /// В случае super mode устройств может быть несколько.
        /// Кроме того, функции устройства определяются его настройкой в приложении
        /// Instrument Configuration.
        /// </summary>
        /// <value>
        /// Заданное значение.
        /// </value>
        public List<InstrumentMsbDevice> MsbDevices { get; set; } 

        /// <summary>
        /// Получает и задает список детекторов в приборе.
        /// </summary>
        /// <value>
        /// Заданное значение.
        /// </value>
        public List<InstrumentDetector> Detectors { get; set; } 
    }
}
