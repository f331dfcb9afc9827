/*
 * Defines an item built on ServiceItem with its first two base arguments fixed at zero, plus an
 * action code; the constants give action codes in steps of 256.
 */
namespace Velvivel.IC.Control.VADetector.mireria.device.mdevices
{

    public class ActionItem:ServiceItem
    {
        public const int GO = 256;
        public const int STOP = 512;
        public const int HOLD = 768;
        public const int QUIT = 1024;
        private int _mAction;
        public ActionItem(int id, int meaning, int index, int action):base(0, 0, id, meaning, index)
        {
            _mAction = action;
        }
    }	// end of class ActionItem
}
