/*
 * Basic spectrum feed: add spectra, take acquisition or monitor spectra one by one with their
 * counts, and Reset.
 */
namespace Velvivel.IC.RCNet.SignalDataProvider
{
    #region Using Directives


    #endregion Using Directives

    public interface ISpectrumTraceFeed
    {
        int NumberOfAcquisitionSpectra { get; }
        int NumberOfMonitorSpectra { get; }

        SpectrumArray NextAcquisitionSpectrum();
        SpectrumArray NextMonitorSpectrum();
        void AddSpectrum(SpectrumArray spectrum);
        void Reset();

    }
}
