/*
 * Start records the caller's synchronization context and runs Listen on a background thread.
 * Listen connects, reads messages until the pipe ends and then connects again, until Stop sets
 * stopped. The connection field is replaced on each connect; PushMessage writes to it, and
 * handlers receive it.
 */
using System;
using System.IO.Pipes;
using System.Threading;

namespace ObroVik.AddIns.PipeWrapper
{
    public class NamedPipeClient<T> : NamedPipeClient<T, T>
        where T : class
    {
        public NamedPipeClient(string pipeName)
            : base(pipeName)
        {
        }
    }

    /// <summary>
    /// The client end of a named pipe. Start connects on a thread of its own, waiting for the
    /// server as long as it takes (and again after the server has gone), and raises ServerMessage
    /// for each message read: on the thread that called Start when that thread has a
    /// synchronization context (a window's thread).
    /// </summary>
    public class NamedPipeClient<TRead, TWrite>
        where TRead : class
        where TWrite : class
    {
        private const int ConnectTimeout = 1000;
        private readonly string pipeName;
        private SynchronizationContext context;
        private NamedPipeConnection<TRead, TWrite> connection;
        private Thread thread;
        /// <summary>
        /// It is volatile because Stop sets it on one thread while Listen and posted callbacks read
        /// it on others.
        /// </summary>
        private volatile bool stopped;

        public NamedPipeClient(string pipeName)
        {
            this.pipeName = pipeName;
        }

        public event ConnectionMessageEventHandler<TRead, TWrite> ServerMessage;

        public void Start()
        {
            context = SynchronizationContext.Current;
            thread = new Thread(Listen) { IsBackground = true, Name = "NamedPipeClient " + pipeName };
            thread.Start();
        }

        public void PushMessage(TWrite message)
        {
            if (connection != null)
            {
                connection.PushMessage(message);
            }
        }

        public void Stop()
        {
            stopped = true;
            // The flag is set before closing so that Listen does not reconnect once its read
            // returns.
            if (connection != null)
            {
                connection.Close();
            }
        }

        private void Listen()
        {
            try
            {
                while (!stopped)
                {
                    NamedPipeClientStream stream = new NamedPipeClientStream(".", pipeName, PipeDirection.InOut, PipeOptions.Asynchronous);
                    try
                    {
                        // With no server, Connect times out after a second; the stream is disposed
                        // and the attempt repeats.
                        stream.Connect(ConnectTimeout);
                    }
                    catch (TimeoutException)
                    {
                        stream.Dispose();
                        continue;
                    }
                    connection = new NamedPipeConnection<TRead, TWrite>(stream);
                    TRead message;
                    // Null means the server closed the pipe; the outer loop then reconnects.
                    while (!stopped && (message = connection.ReadMessage()) != null)
                    {
                        OnServerMessage(message);
                    }
                    stream.Dispose();
                }
            }
            catch (Exception ex)
            {
                // Any other error, such as a message that fails to deserialize, ends the listening
                // thread for good.
                System.Diagnostics.Trace.WriteLine("@@@ NamedPipeClient " + pipeName + ": " + ex.Message);
            }
        }

        private void OnServerMessage(TRead message)
        {
            if (context != null)
            {
                // Post returns at once, so reading goes on while the handler waits its turn on the
                // window's thread.
                context.Post(state => RaiseServerMessage(message), null);
            }
            else
            {
                RaiseServerMessage(message);
            }
        }

        private void RaiseServerMessage(TRead message)
        {
            ConnectionMessageEventHandler<TRead, TWrite> handler = ServerMessage;
            // This is checked again because a posted call can run after Stop.
            if (handler != null && !stopped)
            {
                handler(connection, message);
            }
        }
    }
}
