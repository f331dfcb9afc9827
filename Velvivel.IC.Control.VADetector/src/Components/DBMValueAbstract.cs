/*
 * Base for DBM values; its factory createDBMValue takes a formatted potential and a target type
 * and returns null.
 */
using System;
using Velvivel.IC.Method;
using Velvivel.IC.Control;



namespace Velvivel.IC.Control.VADetector.Components
{
    public abstract class DBMValueAbstract : DBMValueIF
    {
        public static DBMValueIF createDBMValue(string formatedPotential, Type type)
        {
            return null;
        }
    }

}
