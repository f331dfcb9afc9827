/*
 * Plain data holders that carry a driver request through the IRCDriverRequest interfaces. Each
 * holds an identifier and the return value set when the request is answered, and the Boolean
 * variant adds a requested flag. Neither class checks or acts on its values; they are only stored
 * and read back.
 */
using Agilent.RapidControl.DataInterfaces;

namespace Velvivel.IC.RCNet.Helper
{
    public class DriverRequest : IRCDriverRequest
    {
        #region Construction
        public DriverRequest()
        {
        }

        public DriverRequest(string identifier)
        {
            Identifier = identifier;
        }

        public string Identifier { get; set; }

        public EDriverRequestReturnValue ReturnValue { get; set; }
        #endregion Construction
    }
    public class DriverRequestBoolean : IRCDriverRequestBoolean
    {
        #region Construction
        public DriverRequestBoolean()
        {
        }

        public DriverRequestBoolean(string identifier)
        {
            Identifier = identifier;
        }

        public string Identifier { get; set; }

        public EDriverRequestReturnValue ReturnValue { get; set; }

        public bool RequestValue { get; set; }
        #endregion Construction
    }
}
