/*
 * Holds a bool given at construction and offers virtual accessors that return an empty string or
 * false unless a subclass overrides them.
 */
namespace Velvivel.IC.Control.VADetector.Components
{
    public class BoolParam
    {
        /// <summary>
        /// Set once by the constructor and readonly, so it never changes afterwards.
        /// </summary>
        private readonly bool mB;

        public BoolParam(bool b)
        {
            mB = b;
        }

        virtual public string value()
        {
            return string.Empty;
        }

        virtual public string description()
        {
            return string.Empty;
        }

        virtual public bool optional()
        {

            return false;
        }

        virtual public bool defaultValue()
        {

            return false;
        }

        virtual public string defaultValueSupplier()
        {
            return string.Empty;
        }
    }
}
