using Velvivel.IC.Method.Instruments;

namespace Velvivel.IC.Method
{
    /// <summary>
    /// What a run hands to a device driver: the instruments it runs on and the eluent production
    /// module settings.
    /// </summary>
    public class Method
    {
        public Velvivel.IC.Configuration.Dictionary.Configuration.Instruments Configuration { get; set; }

        public EluentProductionModule EluentProductionModule { get; set; }
    }
}
