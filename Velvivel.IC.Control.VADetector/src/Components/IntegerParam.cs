/*
 * A parameter description that holds an index; every member is virtual and returns a fixed default
 * (empty text, false or 0), which subclasses may override.
 */
using System;

namespace Velvivel.IC.Control.VADetector.Components
{
    public class IntegerParam
    {
        private int index;

        public IntegerParam(int index)
        {
            this.index = index;
        }

        public virtual String value()
        {
            return String.Empty;
        }

        public virtual String description()
        {
            return String.Empty;
        }

        public virtual bool optional() 
        {
            return false;
            
        }

        public virtual int defaultValue() 
        {
           return 0;
        }

        public virtual String defaultValueSupplier() 
        {
            return String.Empty;
            
        }
    }
}
