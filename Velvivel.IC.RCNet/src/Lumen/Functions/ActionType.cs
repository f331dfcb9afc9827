/*
 * Lists command kinds; each member carries a Description attribute whose text serves as its short
 * code, readable through reflection.
 */
namespace Velvivel.IC.RCNet.Lumen.Functions
{
    #region using Directives

    using System.ComponentModel;

    #endregion using Directives

    internal enum ActionType
    {

        #region Methods

        [Description("")]
        None,

        [Description("$Q")]
        Query,

        [Description("$D")]
        Status,

        [Description("$S")]
        Stop,

        [Description("$G")]
        Start

        #endregion Methods

    }
}
