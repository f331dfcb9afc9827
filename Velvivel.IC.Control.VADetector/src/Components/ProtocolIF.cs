
/*
 * Declares reads and writes of values addressed by a node or item id and an index. Values can be
 * float, int, string or raw bytes, and there are also action and meaning setters.
 */
namespace Velvivel.IC.Control.VADetector.Components
{
    public interface ProtocolIF
    {


        void setValue(int nodeId, int index, float f);
        int setAction(int nodeId, int quit);
        int setAction(int nodeId, int index, int action);
        void setValue(int nodeId, int index, string value);
        string getValue(int nodeId, int index);
        USBServiceItem getItem(int itemId, int idx);
        int getInt(int itemId, int index);
        void setValue(int itemId, int index);
        int getInt(int itemId);
        void setMeaning(int nid, int i);
        void setMemory(int id, int index, byte[] data);
        byte[] getMemory(int id, int index);
        /// <summary>
        /// C# overload rules matter here: an int literal as the second argument binds to
        /// setValue(int, int), so only a float argument reaches this overload.
        /// </summary>
        void setValue(int itemId, float index);
        float getFloat(int itemId);
        float getFloat(int itemId, int index);
        void setMeaning(int nid, int index, int i);
    }
}
