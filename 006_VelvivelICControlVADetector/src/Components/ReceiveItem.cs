namespace Velvivel.IC.Control.VADetector.Components
{
    public partial class ReceiveItem
    {
    }
}
