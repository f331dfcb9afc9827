/*
 * Exception carrying a protocol error code for USBService to translate; getError as declared
 * returns 0.
 */
using System;

using Velvivel.IC.Control.VADetector;
using Velvivel.IC.Control.VADetector.Utilities;

namespace Velvivel.IC.Control.VADetector.Components
{
    [Serializable]
    public class VirgoProtException : Exception
    {
        public int getError()
        {
            return 0;
        }

    }
}
