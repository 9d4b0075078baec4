namespace TCP_CLIENT.Base
{
    /// <summary>
    /// One message from the server: its command and a reader over the rest.
    /// </summary>
    public class Message
    {
        public sbyte Command { get; private set; }
        public MessageReader Reader { get; private set; }

        public Message(sbyte command, MessageReader reader)
        {
            Command = command;
            Reader = reader;
        }
    }
}
