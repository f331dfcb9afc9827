/*
 * Feed of spectra: AddSpectrum stores them, acquisition and monitor spectra are taken one by one
 * with their counts, and collection is started, stopped and marked at injection.
 */
namespace Velvivel.IC.RCNet.SignalDataProvider
{
    #region Using Directives

    using Helper;

    #endregion Using Directives

    public interface ISpectrumFeed
    {
        int NumberOfAcquisitionSpectra { get; }
        int NumberOfMonitorSpectra { get; }

        SpectrumArray NextAcquisitionSpectrum();
        SpectrumArray NextMonitorSpectrum();
        void AddSpectrum(SpectrumArray spectrum);

        void SetInjected();

        bool StartCollecting();
        void StopCollecting();
    }
}
