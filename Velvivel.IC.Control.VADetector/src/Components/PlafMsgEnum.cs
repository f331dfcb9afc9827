/*
 * ACTION_UPDATEUI starts null; MNetMsg.subscribe compares message types against it.
 */
namespace Velvivel.IC.Control.VADetector.Components    
{
    public class PlafMsgEnum
    {
        public static MsgKeyIF ACTION_UPDATEUI;
        public PlafMsgEnum()
        {
        }
    }
}
