using System.Globalization;
using System.Threading;

namespace Velvivel.IC.OEMInterface.SourceFiles
{
    /// <summary>
    ///     Thid class represent a process of the connected device
    /// </summary>
    internal class CService
    {
        /// <param name="_usb">The USB object of the device.</param>
        /// <param name="_processId">ID of the process inside a device.</param>
        public CService(CUsb _usb, int _processId = 0)
        {
            m_Usb = _usb;
            ProcessId = _processId;
        }

        /// <summary>
        ///     The process ID of this service (process).
        /// </summary>
        public int ProcessId { get; }

        /// <summary>
        /// The USB object is shared with the other services of the same device.
        /// </summary>
        private readonly CUsb m_Usb;

        /// <summary>
        ///     Get the value of the sensor/param stored at the given path.
        /// </summary>
        /// <param name="_tree">The tree path to receive the value from.</param>
        /// <param name="_strResponse">string response value</param>
        /// <returns>true, if the usb command could be transmitted, false otherwise</returns>
        public bool getFullQueryValue(string _tree, ref string _strResponse)
        {
            // if the start up process is not finished and this device doesn't support our command
            // we do a very limited number of retries, to avoid an infinite loop
            for (var i = 0; i < 3; i++)
            {
                // if the command is send correctly and there is an answer from the device
                if (0 == m_Usb.ReadFullResponse(_tree, ref _strResponse))
                {
                    // Unlike getFullResponseValue, the tree is sent as given, with no process
                    // prefix and no action suffix.
                    return true;
                }
                // otherwise the usb transfer must be done again
                Thread.Sleep(10);
            }

            return false;
        }

        /// <summary>
        ///     Get the value to the given tree path
        /// </summary>
        /// <param name="_tree">The tree path to send the QUERY command for.</param>
        /// <param name="_strResponse">string response value</param>
        /// <returns>true, if the usb command could be transmitted, false otherwise</returns>
        public bool getFullResponseValue(string _tree, ref string _strResponse)
        {
            // convert unsigned int to string
            var querypath = ProcessId.ToString();
            // add the point separation between process id and model tree name
            querypath += ".";
            // add the model tree
            querypath += _tree;

            // if the start up process is not finished and this device doesn't support our command
            // we do a very limited number of retries, to avoid an infinite loop
            for (var i = 0; i < 3; i++)
            {
                // if the command is send correctly and there is an answer from the device
                if (0 == m_Usb.ReadFullResponse(appendAction(querypath, ACTION.QUERY), ref _strResponse))
                {
                    // Example: process 1 with tree "Info.Status" sends "1.Info.Status=$Q". Up to 3
                    // attempts are made, 10 ms apart.
                    return true;
                }
                // otherwise the usb transfer must be done again
                Thread.Sleep(10);
            }

            return false;
        }

        /// <summary>
        ///     Get the value of the sensor/param stored at the given path.
        /// </summary>
        /// <param name="_tree">The tree path to receive the value from.</param>
        /// <param name="iResponse">pointer to store the response value</param>
        /// <returns>true, if the usb command could be transmitted, false otherwise</returns>
        public bool getValue(string _tree, ref int iResponse)
        {
            // convert unsigned int to string
            var querypath = ProcessId.ToString();
            // add the point separation between process id and model tree name
            querypath += ".";
            // add the model tree
            querypath += _tree;
            // Example: process 0 with tree "X" sends "0.X=$Q". The reply must parse as an int, or
            // the call fails after 3 tries.
            return createValueQueryPath(appendAction(querypath, ACTION.QUERY), ref iResponse);
        }

        /// <summary>
        ///     Get the value of the sensor/param stored at the given path.
        /// </summary>
        /// <param name="_tree">The tree path to receive the value from.</param>
        /// <param name="dResponse">pointer to store the response value</param>
        /// <returns>true, if the usb command could be transmitted, false otherwise</returns>
        public bool getValue(string _tree, ref float dResponse)
        {
            // convert unsigned int to string
            var querypath = ProcessId.ToString();
            // add the point separation between process id and model tree name
            querypath += ".";
            // add the model tree
            querypath += _tree;
            return createValueQueryPath(appendAction(querypath, ACTION.QUERY), ref dResponse);
        }

        /// <summary>
        ///     Get the value of the sensor/param stored at the given path.
        /// </summary>
        /// <param name="_tree">The tree path to receive the value from.</param>
        /// <param name="strResponse">pointer to store the response value</param>
        /// <returns>true, if the usb command could be transmitted, false otherwise</returns>
        public bool getValue(string _tree, ref string strResponse)
        {
            // convert unsigned int to string
            var querypath = ProcessId.ToString();
            // add the point separation between process id and model tree name
            querypath += ".";
            // add the model tree
            querypath += _tree;
            return createValueQueryPath(appendAction(querypath, ACTION.QUERY), ref strResponse);
        }

        /// <summary>
        ///     Sends a command to the given tree path.
        ///     Parameters are already stored in the device.
        /// </summary>
        /// <param name="_tree">The tree path to send the AE command for.</param>
        /// <returns>true, if the usb command could be transmitted, false otherwise</returns>
        public bool setAction(string _tree)
        {
            // convert unsigned int to string
            var querypath = ProcessId.ToString();
            // add the point separation between process id and model tree name
            querypath += ".";
            // add the name of the service tree, e.g. "system"
            querypath += _tree;

            // No action suffix is appended; the tree must already contain any action that is
            // needed.
            return createActionQueryPath(querypath);
        }

        /// <summary>
        ///     Sends a command to the given tree path.
        ///     Parameters are already stored in the device.
        /// </summary>
        /// <param name="_tree">The tree path to send the AE command for.</param>
        /// <param name="iResponse">integer response value</param>
        /// <returns>true, if the usb command could be transmitted, false otherwise</returns>
        public bool setAction(string _tree, ref int iResponse)
        {
            // convert unsigned int to string
            var querypath = ProcessId.ToString();
            // add the point separation between process id and model tree name
            querypath += ".";
            // add the name of the service tree, e.g. "system"
            querypath += _tree;

            // As above, the tree must already contain any action, because no suffix is appended
            // here.
            return createActionQueryPath(querypath, ref iResponse);
        }

        /// <summary>
        ///     run the given command.
        /// </summary>
        /// <param name="_tree">The tree path to send the AE command for.</param>
        /// <param name="_action"> OBS must be already set in the USB command base adr.</param>
        /// <returns>true, if the usb command could be transmitted, false otherwise</returns>
        public bool setAction(string _tree, ACTION _action)
        {
            // convert unsigned int to string
            var querypath = ProcessId.ToString();
            // add the point separation between process id and model tree name
            querypath += ".";
            // add the model tree
            querypath += _tree;

            return createActionQueryPath(appendAction(querypath, _action));
        }

        /// <summary>
        ///     run the given command.
        /// </summary>
        /// <param name="_tree">The tree path to send the AE command for.</param>
        /// <param name="_action"> OBS must be already set in the USB command base adr.</param>
        /// <param name="iResponse">int response value</param>
        /// <returns>true, if the usb command could be transmitted, false otherwise</returns>
        public bool setAction(string _tree, ACTION _action, ref int iResponse)
        {
            // convert unsigned int to string
            var querypath = ProcessId.ToString();
            // add the point separation between process id and model tree name
            querypath += ".";
            // add the model tree
            querypath += _tree;

            return createActionQueryPath(appendAction(querypath, _action), ref iResponse);
        }

        /// <summary>
        ///     append the action
        /// </summary>
        /// <param name="_query">the usb command path</param>
        /// <param name="_action">the action to append</param>
        /// <returns>the usb command path with action</returns>
        private string appendAction(string _query, ACTION _action)
        {
            // Any action other than these four leaves the path without a suffix.
            switch (_action)
            {
                case ACTION.GO:
                {
                    _query += "=$G";
                }
                    break;
                case ACTION.STOP:
                {
                    _query += "=$S";
                }
                    break;
                case ACTION.HOLD:
                {
                    _query += "=$H";
                }
                    break;
                case ACTION.QUERY:
                {
                    _query += "=$Q";
                }
                    break;
            }
            if (_query.Contains("Info.Var.StopType"))
            {
                System.Diagnostics.Debug.Print("appendAction: [" + _query + "]");
            }
            // Status, error and rack polls are left out of the debug trace. All other paths are
            // printed.
            if (!_query.Contains(".Info.Status")
                & !_query.Contains(".Info.Error")
                & !_query.Contains(".Info.Rack"))
            {
                System.Diagnostics.Debug.Print("appendAction: [" + _query + "]");
            }
            return _query;
        }

        /// <summary>
        ///     create the action query path
        /// </summary>
        /// <param name="_query">the usb command path</param>
        /// <param name="iResponse">int value</param>
        /// <returns>true, if the usb command could be transmitted, false otherwise</returns>
        private bool createActionQueryPath(string _query, ref int iResponse)
        {
            // if the command is send correctly and there is an answer from the device
            return 0 == m_Usb.Write(_query, ref iResponse);
        }

        /// <summary>
        ///     create the action query path
        /// </summary>
        /// <param name="_query">the usb command path</param>
        /// <returns>true, if the usb command could be transmitted, false otherwise</returns>
        private bool createActionQueryPath(string _query)
        {
            var iResponse = 0;
            // The device's integer reply is discarded. Only the write status decides the result.
            return createActionQueryPath(_query, ref iResponse);
        }

        /// <summary>
        ///     create the action query path
        /// </summary>
        /// <param name="_query">the usb command path</param>
        /// <param name="iResponse">i value</param>
        /// <returns>true, if the usb command could be transmitted, false otherwise</returns>
        private bool createValueQueryPath(string _query, ref int iResponse)
        {
            var strResponse = string.Empty;

            // if the start up process is not finished and this device doesn't support our command
            // we do a very limited number of retries, to avoid an infinite loop
            for (var i = 0; i < 3; i++)
            {
                // if the command is send correctly and there is an answer from the device
                if (0 == m_Usb.Read(_query, ref strResponse))
                {
                    // if the devie does the right communication
                    if (int.TryParse(strResponse, out iResponse))
                    {
                        // A read that succeeds but does not parse is retried in the same way as a
                        // failed read.
                        return true;
                    }
                }
                // otherwise the usb transfer must be done again
                Thread.Sleep(10);
            }

            return false;
        }

        /// <summary>
        ///     create the action query path
        /// </summary>
        /// <param name="_query">the usb command path</param>
        /// <param name="fResponse">f value</param>
        /// <returns>true, if the usb command could be transmitted, false otherwise</returns>
        private bool createValueQueryPath(string _query, ref float fResponse)
        {
            var strResponse = string.Empty;

            // if the start up process is not finished and this device doesn't support our command
            // we do a very limited number of retries, to avoid an infinite loop
            for (var i = 0; i < 3; i++)
            {
                // if the command is send correctly and there is an answer from the device
                if (0 == m_Usb.Read(_query, ref strResponse))
                {
                    // if the devie does the right communication
                    if (float.TryParse(strResponse, NumberStyles.Float, CultureInfo.InvariantCulture, out fResponse))
                    {
                        return true;
                    }
                }
                // otherwise the usb transfer must be done again
                Thread.Sleep(10);
            }

            return false;
        }

        /// <summary>
        ///     create the action query path
        /// </summary>
        /// <param name="_query">the usb command path</param>
        /// <param name="strResponse">string response value</param>
        /// <returns>true, if the usb command could be transmitted, false otherwise</returns>
        private bool createValueQueryPath(string _query, ref string strResponse)
        {
            // if the start up process is not finished and this device doesn't support our command
            // we do a very limited number of retries, to avoid an infinite loop
            for (var i = 0; i < 3; i++)
            {
                // if the command is send correctly and there is an answer from the device
                if (0 == m_Usb.Read(_query, ref strResponse))
                {
                    // There is no parse step, so any successful read counts as success, even an
                    // empty reply.
                    return true;
                }
                // otherwise the usb transfer must be done again
                Thread.Sleep(10);
            }

            return false;
        }
    }
}
