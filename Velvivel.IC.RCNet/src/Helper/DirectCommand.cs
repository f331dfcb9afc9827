using System;
using System.Collections.Generic;

namespace Velvivel.IC.RCNet.Helper
{
    /// <summary>
    /// 各式各樣用來與Device溝通的Command class
    /// </summary>
    /// <remarks></remarks>
    public class DirectCommand
    {
        /// <summary>
        /// 代表command的唯一識別碼
        /// </summary>
        /// <remarks></remarks>
        public DirectCommand()
        {
            // Every command built through the parameterless constructor gets a new random id.
            CommandId = Guid.NewGuid();
        }

        /// <summary>
        /// 使用者在Cmd_view或者run_view輸入的command
        /// </summary>
        /// <param name="command"></param>
        /// <remarks></remarks>
        public DirectCommand(string command)
            : this()
        {
            // The chained constructor's random id is replaced here by the all-zero Guid, so
            // commands built from a string alone all share one id until a caller assigns
            // CommandId.
            Command = command;
            CommandId = new Guid();
            // Params starts as an empty list so callers can add without a null check; the
            // constructors below overwrite it, and may set it to null if they are passed null.
            Params = new List<CommandParam>();
        }

        /// <summary>
        /// 代表command有參數式的command(ex:DCONTROLLER 1),參數的值就用"1"表示
        /// </summary>
        /// <param name="command"></param>
        /// <param name="parameters"></param>
        /// <remarks></remarks>
        public DirectCommand(string command, List<CommandParam> parameters)
            : this(command)
        {
            Params = parameters;
        }

        /// <summary>
        /// 當每次send command到pump時會透過這個constructor作為訊息的辨識點
        /// </summary>
        /// <param name="commandId"></param>
        /// <param name="command"></param>
        /// <param name="deviceID"></param>
        /// <param name="index"></param>
        /// <param name="parameters"></param>
        /// <remarks></remarks>
        public DirectCommand(Guid commandId, string command, int deviceID, int index, List<CommandParam> parameters)
            : this(command)
        {
            // Runs after the chained constructors, so the caller's id wins over both the random
            // and the empty Guid set earlier.
            CommandId = commandId;
            DeviceID = deviceID;
            Index = index;
            Params = parameters;
        }

        /// <summary>
        /// 使用者在Cmd_view或者run_view輸入的command
        /// </summary>
        /// <remarks></remarks>
        public string Command { get; set; }
        /// <summary>
        /// 代表command的唯一識別碼
        /// </summary>
        /// <remarks></remarks>
        public Guid CommandId { get; set; }
        /// <summary>
        /// Pump的id
        /// </summary>
        /// <remarks></remarks>
        public int DeviceID { get; set; }
        /// <summary>
        /// 代表queue中command的順序
        /// </summary>
        /// <remarks></remarks>
        public int Index { get; set; }
        /// <summary>
        /// 代表command的參數
        /// </summary>
        /// <remarks></remarks>
        public List<CommandParam> Params { get; set; }
    }

    /// <summary>
    /// create物件與Device溝通之後的回應
    /// </summary>
    /// <remarks></remarks>
    public class DirectResponse
    {

        public DirectResponse()
        {
        }
        /// <summary>
        /// Pairs a reply string with the command that produced it, so a reply can be matched back
        /// through Command.CommandId.
        /// </summary>
        public DirectResponse(DirectCommand theCommand, string theResponse) : this()
        {
            Command = theCommand;
            Response = theResponse;
        }

        /// <summary>
        /// 代表command
        /// </summary>
        /// <remarks></remarks>
        public DirectCommand Command { get; set; }

        /// <summary>
        /// 代表發出command之後pump的反應
        /// </summary>
        /// <remarks></remarks>
        public string Response { get; set; }

    }
}
