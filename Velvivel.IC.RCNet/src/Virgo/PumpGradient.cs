using Velvivel.IC.Method.Instruments.Modules;

namespace Velvivel.IC.RCNet.Virgo
{
    internal class PumpGradient
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="index">position index, start at 1</param>
        public PumpGradient(int index)
        {
            // The caller passes a 1-based index and the pump stores it 0-based, so index 1 gives
            // Index 0. An index of 0 would give Index -1. Every slot starts inactive, switched on
            // and outside the gradient.
            Pump = new Pump
            {
                Active = false,
                Description = string.Format( "Pump {0}", index),
                DeviceID = 0,
                Flow = 0.5f,
                //for example 3 pumps, the index order is 0,1,2
                Index = index -1,
                InstrumentID = 1,
                IsPartOfGradient = false,
                Name = "Pump",
                On = true,
                Pmax = 350f,
                Pmin = 0f,
                StartUpTime = 0,
                Type = "38503000",
                UseStartUpTime = false
            };

            // Uses the same format as Pump.Description, so the slot name and pump description
            // match. Change both together.
            Name = string.Format("Pump {0}", index);
        }
        /// <summary>
        /// Name of pump
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Pump object
        /// </summary>
        public Pump Pump { get; set; }

    }
}
