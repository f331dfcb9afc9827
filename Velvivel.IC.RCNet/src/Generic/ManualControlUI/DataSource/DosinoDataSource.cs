/*
 * Holds the settings for one manual control action on a dosing device: the control mode, cylinder
 * volume, port, volume, piston position and dosing and filling rates. The mode-taking constructor
 * derives the port from the control mode and fills in defaults. Setting a new cylinder volume
 * recomputes both rates from the mode and a per-volume maximum-rate table. MaxRate and MaxVolume
 * are computed on every read, and MaxVolume also depends on the piston position when aspirating.
 * Clone gives callers an independent copy to edit.
 */
namespace Velvivel.IC.RCNet.Generic.ManualControlUI.DataSource
{
    public class DosinoDataSource
    {
        private int cylinderVolume;

        /// <summary>
        /// Leaves every member at its default: ControlMode is UnKnown, VolumeInput is UserDefined,
        /// and Port, Volume and both rates are 0, unlike the defaults set by the other constructor.
        /// </summary>
        public DosinoDataSource()
        {
        }

        public DosinoDataSource(ControlModeEnum controlMode)
        {
            this.VolumeInput = VolumeInputEnum.UserDefined;
            this.ControlMode = controlMode;
            // The field already holds 0, so this assignment does not change the value and the
            // setter does not recompute the rates; Rate and FillingRate get their 1.0 defaults
            // from the lines below instead.
            this.CylinderVolume = 0;
            // ControlMode must be assigned before this call, because GetPort chooses the port from
            // it.
            this.Port = this.GetPort();
            this.Volume = 1.0;
            this.Rate = 1.0;
            this.FillingRate = 1.0;
        }

        public ControlModeEnum ControlMode { get; set; }

        public int CylinderVolume
        {
            get
            {
                return this.cylinderVolume;
            }

            set
            {
                // The rates are recomputed only here and only when the value really changes, so
                // changing ControlMode afterwards leaves Port, Rate and FillingRate as they were.
                if (this.cylinderVolume != value)
                {
                    this.cylinderVolume = value;
                    this.Rate = this.GetRate(RateTypeEnum.Dosing);
                    this.FillingRate = this.GetRate(RateTypeEnum.Filling);
                }
            }
        }

        public double FillingRate { get; set; }

        public double MaxRate
        {
            get
            {
                return this.GetMaxRate();
            }
        }

        public double MaxVolume
        {
            get
            {
                return this.GetMaxVolume();
            }
        }

        public int Port { get; set; }

        public double Rate { get; set; }

        public int Index { get; set; }

        public double Volume { get; set; }

        public double PistonPosition { get; set; }

        public VolumeInputEnum VolumeInput { get; set; }

        /// <summary>
        /// Looks up the maximum rate for the current cylinder volume; only 2, 5, 10, 20 and 50 are
        /// in the table, and any other volume, including 0, gives 0. For example, a volume of 10
        /// gives 33.0.
        /// </summary>
        private double GetMaxRate()
        {
            double maxRate = 0;
            switch (this.CylinderVolume)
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
            }

            return maxRate;
        }

        private double GetMaxVolume()
        {
            // Every mode except Aspirate and Fill, including the modes not listed below, keeps
            // this large default.
            double maxVolume = 99999.9;
            switch (this.ControlMode)
            {
                case ControlModeEnum.Aspirate:
                    // Scales the piston position by the cylinder volume; for example, position
                    // 5000 with volume 10 gives 5000 * 10 / 10000 = 5.0. The product is computed
                    // in single precision and then widened to double.
                    maxVolume = (float)this.PistonPosition * this.CylinderVolume / 10000.0f;
                    break;
                case ControlModeEnum.Fill:
                    maxVolume = 2.0;
                    break;
                case ControlModeEnum.Dose:
                    break;
                case ControlModeEnum.Eject:
                    break;
                case ControlModeEnum.ChangePort:
                    break;
                case ControlModeEnum.Compensate:
                    break;
                case ControlModeEnum.Empty:
                    break;
                case ControlModeEnum.Prepare:
                    break;
                case ControlModeEnum.MoveToExchangePosition:
                    break;
            }

            return maxVolume;
        }

        private int GetPort()
        {
            // Port 1 is used for Dose, Aspirate and every unlisted mode; Fill, ChangePort and
            // MoveToExchangePosition use 2, and Eject uses 4.
            int usePort = 1;
            switch (this.ControlMode)
            {
                case ControlModeEnum.Dose:
                    usePort = 1;
                    break;
                case ControlModeEnum.Aspirate:
                    usePort = 1;
                    break;
                case ControlModeEnum.Fill:
                    usePort = 2;
                    break;
                case ControlModeEnum.Eject:
                    usePort = 4;
                    break;
                case ControlModeEnum.ChangePort:
                    usePort = 2;
                    break;
                case ControlModeEnum.MoveToExchangePosition:
                    usePort = 2;
                    break;
            }

            return usePort;
        }

        private double GetRate(RateTypeEnum rateType)
        {
            // The result is 1.0 for any mode without its own case below, whichever rate type is
            // asked for.
            double rate = 1.0;

            switch (this.ControlMode)
            {
                // In Dose mode the dosing rate stays at 1.0 while the filling rate takes the
                // cylinder's maximum rate.
                case ControlModeEnum.Dose:
                    {
                        switch (rateType)
                        {
                            case RateTypeEnum.Dosing:
                                rate = 1.0;
                                break;
                            case RateTypeEnum.Filling:
                                rate = this.GetMaxRate();
                                break;
                        }
                    }

                    break;
                // The following modes use the maximum rate for both rate types; for example, Fill
                // with a volume of 20 sets Rate and FillingRate to 66.0.
                case ControlModeEnum.Aspirate:
                    rate = this.GetMaxRate();
                    break;
                case ControlModeEnum.Fill:
                    rate = this.GetMaxRate();
                    break;
                case ControlModeEnum.Eject:
                    rate = this.GetMaxRate();
                    break;
                case ControlModeEnum.MoveToExchangePosition:
                    rate = this.GetMaxRate();
                    break;
            }

            return rate;
        }

        /// <summary>
        /// Makes a member-by-member copy. Every field is a value type or enum, so changes to the
        /// copy do not affect the original.
        /// </summary>
        public virtual DosinoDataSource Clone()
        {
            return (DosinoDataSource)this.MemberwiseClone();
        }

        public enum ControlModeEnum
        {
            UnKnown,
            Dose,
            Aspirate,
            Fill,
            Eject,
            ChangePort,
            Compensate,
            Empty,
            Prepare,
            MoveToExchangePosition,
            Stop,
            DoseInGradient
        }

        public enum RateTypeEnum
        {
            Dosing,
            Filling
        }

        public enum VolumeInputEnum
        {
            UserDefined,
            InjectionVolume,
            InjectionVolumeNextSample
        }
    }
}
