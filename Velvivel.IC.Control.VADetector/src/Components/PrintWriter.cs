/*
 * Declares an empty class with no members, usable only as a type.
 */
namespace Velvivel.IC.Control.VADetector.Components
{
    public class PrintWriter
    {
    }
}
