/*
 * Fill parameters for a Dosino: only Port and the cylinder size are set, and Rate starts at
 * MaxRate. The indexer validates Rate alone, so Volume and VolumeSelection keep their defaults and
 * this indexer never reports them as errors.
 */
using System.ComponentModel;
using Velvivel.IC.RCNet.Helper;

namespace Velvivel.IC.RCNet.DosinoSettings
{
    class DosinoFillData : DosinoDataBase , IDataErrorInfo
    {
        public static DosinoFillData CreateNew(Method.Instruments.MSBDevices.Dosino dosino)
        {
            var fillData = new DosinoFillData
            {
                Port = 1,
                CylinderVolume = dosino.Volume
            };
            fillData.Rate = fillData.MaxRate;
            return fillData;
        }

        public string this[string propertyName]
        {
            get
            {
                Debug.LogFormat(1, "{0}",propertyName);
                return propertyName == "Rate" ?  ValidateRate(this) : string.Empty;
            }
        }

        public string Error
        {
            get { return string.Empty; }
        }
    }
}
