namespace Velvivel.IC.RCNet.Communication
{
      /// <summary>
      /// Enum of know dosino properties which are send back from the Connector
      /// </summary>
      public enum DosinoPropertyEnum
      {
            /// <summary>
            /// Unknown dosino property
            /// </summary>
            Unknown = 10000,
            /// <summary>
            /// Dosing device volume
            /// </summary>
            CylinderVolume = 10001,
            /// <summary>
            /// Volume left in dosing device
            /// </summary>
            Volume = 10002,
            /// <summary>
            /// Current dosing device status
            /// </summary>
            Status = 10003,
            /// <summary>
            /// Current dosing device cock position
            /// </summary>
            CockPosition = 10004,
            /// <summary>
            /// Dosing device dosing rate
            /// </summary>
            DosingRate = 10005,
            /// <summary>
            /// Dosing device piston position
            /// </summary>
            PistonPosition = 10006,
            /// <summary>
            /// Dosing device serial number
            /// </summary>
            SerialNumber = 10007,
      }
}
