/*
 * An exception type with only a parameterless constructor, so it carries no message.
 */
using System;

namespace Velvivel.IC.Control.VADetector.Components
{
    [Serializable]
    public class ClassNotFoundException : Exception
    {
        
        
        public ClassNotFoundException ()
        {
        }
        
    }
    
}
