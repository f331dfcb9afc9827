/*
 * getID returns an empty string, whatever name it is given.
 */
using System;

namespace Velvivel.IC.Control.VADetector.Components
{
    public static class VID
    {
        public static string getID(String name)
        {                    
            return "";
        }

    }
}
