// Stand-in for the host's RapidControl API (Agilent.RapidControl): the common base interface of the driver
// interfaces. It carries no members of its own.
namespace Agilent.RapidControl
{
    public interface IRCIFBase
    {
    }
}
