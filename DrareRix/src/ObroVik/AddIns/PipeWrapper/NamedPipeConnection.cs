/*
 * Wraps one pipe stream for message exchange: PushMessage writes an object, Close closes the
 * stream, and the blocking ReadMessage is internal for the listening loop.
 */
using System.IO.Pipes;

namespace ObroVik.AddIns.PipeWrapper
{
    /// <summary>
    /// Handlers get the connection as the sender, so they can answer through PushMessage.
    /// </summary>
    public delegate void ConnectionMessageEventHandler<TRead, TWrite>(NamedPipeConnection<TRead, TWrite> connection, TRead message)
        where TRead : class
        where TWrite : class;

    /// <summary>
    /// One open pipe to the other side, handed to the message handlers.
    /// </summary>
    public class NamedPipeConnection<TRead, TWrite>
        where TRead : class
        where TWrite : class
    {
        private readonly PipeStreamWrapper<TRead, TWrite> wrapper;

        public NamedPipeConnection(PipeStream stream)
        {
            wrapper = new PipeStreamWrapper<TRead, TWrite>(stream);
        }

        public void PushMessage(TWrite message)
        {
            wrapper.WriteObject(message);
        }

        public void Close()
        {
            wrapper.Close();
        }

        internal TRead ReadMessage()
        {
            return wrapper.ReadObject();
        }
    }
}
