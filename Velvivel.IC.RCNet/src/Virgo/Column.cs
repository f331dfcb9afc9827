/*
 * Plain settable data holder describing one column's identification and dimensions; it performs no
 * validation or computation.
 */
using System;

namespace Velvivel.IC.RCNet.Virgo
{
    internal class Column
    {
        #region

        public String Type { get; set; }
        public String SerialNumber { get; set; }
        public String OrderNumber { get; set; }
        public Double ParticleSize { get; set; }
        public int Length { get; set; }
        public Double InnerDiameter { get; set; }        
        
        #endregion
    }
}
