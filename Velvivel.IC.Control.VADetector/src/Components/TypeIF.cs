/*
 * Declares one boolean query, isDevException, for implementing types.
 */
namespace Velvivel.IC.Control.VADetector.Components
{ 
    public interface TypeIF
    {
        bool isDevException();
    }
}
