/*
 * Keeps a detector's alias name and module index, both set once by the constructor, and hands out
 * mode parameter objects. getElcdMode creates a fresh ELCDModeParams through
 * getCreateSelectedELCDModeParams and returns that object's mode, which is DC.
 */
using System;
using Velvivel.IC.Method;
using Velvivel.IC.Control;


namespace Velvivel.IC.Control.VADetector.Components
{
    public class DBELCDetectorModel : DBELCDModeParamsIF, ICloneable
    {
        private string devAliasName;
        private int moduleIndex;

        public DBELCDetectorModel(string devAliasName, int moduleIndex)
        {
            this.devAliasName = devAliasName;
            this.moduleIndex = moduleIndex;
        }

        /// <summary>
        /// Each call builds a new DBELCDetectorModelTV rather than reusing one.
        /// </summary>
        public DBELCDetectorModelTV getvMode()
        {
            return new DBELCDetectorModelTV();
        }

        public ELCDModeParams getCreateSelectedELCDModeParams()
        {
            return new ELCDModeParams();
        }

        /// <summary>
        /// The mode of the selected mode parameters.
        /// </summary>
        public ELCDMode getElcdMode()
        {
            return getCreateSelectedELCDModeParams().getElcdMode();
        }

        public object Clone()
        {
            return this;
        }
    }
}
