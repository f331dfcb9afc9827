/*
 * Aspirate parameters for a Dosino, validated through IDataErrorInfo: the indexer checks only Rate
 * and Volume, an empty string means valid, and Error is always empty.
 */
using System.ComponentModel;
using Velvivel.IC.RCNet.Helper;

namespace Velvivel.IC.RCNet.DosinoSettings
{
    class DosinoAspirateData : DosinoDataBase , IDataErrorInfo
    {
        /// <summary>
        /// CylinderVolume is set before Rate is read from MaxRate, because MaxRate is derived from
        /// it; a 10 cylinder makes Rate start at 33.3.
        /// </summary>
        public static DosinoAspirateData CreateNew(Method.Instruments.MSBDevices.Dosino dosino)
        {
            var dosinoAspirateData = new DosinoAspirateData
            {
                Port = 1,
                Volume = 1.0f,
                CylinderVolume = dosino.Volume,
                VolumeSelection = 1
            };
            dosinoAspirateData.Rate = dosinoAspirateData.MaxRate;
            return dosinoAspirateData;
        }

        public string this[string propertyName]
        {
            get
            {
                Debug.LogFormat(1, "{0}", propertyName);
                switch (propertyName)
                {
                    case "Rate":
                        return ValidateRate(this);
                    case "Volume":
                        return ValidateVolume(this);
                    default:
                        return string.Empty;
                }
            }
        }

        public string Error
        {
            get { return string.Empty; }
        }
    }
}
