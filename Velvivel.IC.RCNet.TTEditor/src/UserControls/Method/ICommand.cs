/*
 * Command root bound to a configuration that validates itself into a list of BOValidationError.
 */
using System.Collections.Generic;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    public interface ICommand : ICommandPart
    {
        IConfiguration Configuration { get; }

        List<BOValidationError> Validate();
    }
}
