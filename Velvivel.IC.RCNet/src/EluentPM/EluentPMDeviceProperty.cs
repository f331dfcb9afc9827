namespace Velvivel.IC.RCNet.EluentPM
{
      /// <summary>
      /// Enumeration of all NaOH generator properties
      /// </summary>
      public enum EluentPMDeviceProperty
      {
            /// <summary>
            /// The status of the plugin: Normal or DiagMode
            /// </summary>
            StatusPluginType = 1,
            
            /// <summary>
            /// The FT232 COM port that the dosino is connected with
            /// </summary>
            DosinoPort = 5000,

            /// <summary>
            /// The dosino dos rate
            /// </summary>
            DosinoRate = 5001,

            /// <summary>
            /// The dosino filling rate
            /// </summary>
            DosinoFillingRate = 5002,

            /// <summary>
            /// The dosino volume input from the configuration
            /// </summary>
            DosinoVolumeInput = 5003,

            /// <summary>
            /// The dosino cylinder volume returned from connector
            /// </summary>
            DosinoVolume = 5004,

            /// <summary>
            /// Configuration object containing all the relevant data only
            /// </summary>
            ConfigurationObject = 6000,

            /// <summary>
            /// Define the dilution factor for calibration
            /// </summary>
            DilutionFactor = 7000,

            /// <summary>
            /// Define the volume in the eluent bottle for calibration
            /// </summary>
            EluentVolume = 7001,

            /// <summary>
            /// Define the mode (generator or calibration)
            /// </summary>
            Mode = 7002,

            /// <summary>
            /// Define the eluent concentration sensor type (Sensor1 or Sensor2)
            /// </summary>
            Sensor = 7003

      }
}
