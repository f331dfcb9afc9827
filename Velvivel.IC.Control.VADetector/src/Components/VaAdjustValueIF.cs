namespace Velvivel.IC.Control.VADetector.Components
{
    /// <summary>
    /// The getters are virtual, so every slope and offset read through this type comes from the
    /// subclass that supplies it.
    /// </summary>
    public abstract class VaAdjustValueIF
    {
        /// <summary>
        /// Index 0 to 6 matches the resistor order R_200MA down to R_200NA in getSlopeA.
        /// </summary>
        public virtual double getSlopeA0() { return 0; }
        public virtual double getSlopeA1() { return 0; }
        public virtual double getSlopeA2() { return 0; }
        public virtual double getSlopeA3() { return 0; }
        public virtual double getSlopeA4() { return 0; }
        public virtual double getSlopeA5() { return 0; }
        public virtual double getSlopeA6() { return 0; }
        // /** Steigung B für einen Messbereichsbreich (1 V oder 3 V) */
        public virtual double getSlopeB1() { return 0; }
        // /** Steigung B für einen Messbereichsbreichteiler (10 oder 30 V) */
        public virtual double getSlopeB10() { return 0; }
        // /** Steigung B für einen Messbereichsbreichteiler (100 oder 300 V) */
        public virtual double getSlopeB100() { return 0; }
        // /** Steigung B für einen Messbereichsbreichteiler (1000 oder 3000 V) */
        public virtual double getSlopeB1000() { return 0; }
        // /** Steigung C für stehenden Messbereich (1 V, 10 V, 100 V oder 1000 V) */
        public virtual double getSlopeC1() { return 0; }
        // /** Steigung C für stehenden Messbereich (3 V, 30 V, 300 V oder 3000 V) */
        public virtual double getSlopeC3() { return 0; }
        // /** Offset C für stehenden Messbereich (1 V, 10 V, 100 V oder 1000 V) */
        public virtual double getOffsetC1() { return 0; }
        // /** Offset C für stehenden Messbereich (3 V, 30 V, 300 V oder 3000 V) */
        public virtual double getOffsetC3() { return 0; }
    }
}
