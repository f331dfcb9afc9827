/*
 * Base for validators that return a ValidationErrorIF for an input model.
 */
namespace Velvivel.IC.Control.VADetector.Components
{
    public abstract class ModelValidatorIF
    {
        public abstract ValidationErrorIF validate(InputBaseModelIF inputModel);
    }
}
