using System;

namespace OBModel.Args
{
    /// <summary>The text an event hands its handlers.</summary>
    public class MessageArgs : EventArgs
    {
        public MessageArgs(string message)
        {
            Message = message;
        }

        public string Message { get; private set; }
    }
}
