/*
 * Frames objects on a pipe stream. WriteObject serializes with BinaryFormatter and writes the
 * length, then the bytes. ReadObject reads the length, then exactly that many bytes, and
 * deserializes them. ReadBytes loops because a pipe read may return fewer bytes than asked.
 */
using System;
using System.IO;
using System.IO.Pipes;
using System.Runtime.Serialization.Formatters.Binary;

namespace ObroVik.AddIns.PipeWrapper
{
    /// <summary>
    /// Reads and writes objects on a pipe, each as its serialized bytes behind a four-byte length.
    /// </summary>
    public class PipeStreamWrapper<TRead, TWrite>
        where TRead : class
        where TWrite : class
    {
        private readonly PipeStream stream;
        private readonly BinaryFormatter formatter = new BinaryFormatter();

        public PipeStreamWrapper(PipeStream stream)
        {
            this.stream = stream;
        }

        /// <summary>
        /// Blocks until an object arrives; null when the other side has closed the pipe.
        /// </summary>
        public TRead ReadObject()
        {
            byte[] lengthBytes = ReadBytes(sizeof(int));
            if (lengthBytes == null)
            {
                return null;
            }
            // The length is in BitConverter's machine byte order, as WriteObject wrote it; a
            // 300-byte payload arrives as four length bytes, then 300 more. A pipe that closes in
            // mid-message also gives null.
            byte[] data = ReadBytes(BitConverter.ToInt32(lengthBytes, 0));
            if (data == null)
            {
                return null;
            }
            using (MemoryStream memoryStream = new MemoryStream(data))
            {
                // The cast throws when the other side sent another type.
                return (TRead)formatter.Deserialize(memoryStream);
            }
        }

        public void WriteObject(TWrite obj)
        {
            byte[] data;
            using (MemoryStream memoryStream = new MemoryStream())
            {
                formatter.Serialize(memoryStream, obj);
                data = memoryStream.ToArray();
            }
            // The lock keeps a length and its bytes together when two threads write at once;
            // serializing stays outside the lock.
            lock (stream)
            {
                stream.Write(BitConverter.GetBytes(data.Length), 0, sizeof(int));
                stream.Write(data, 0, data.Length);
                stream.Flush();
            }
        }

        public void Close()
        {
            stream.Close();
        }

        private byte[] ReadBytes(int count)
        {
            byte[] buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                // A read of 0 bytes means the pipe has ended, and any part of the message read so
                // far is discarded.
                if (n == 0)
                {
                    return null;
                }
                read += n;
            }
            return buffer;
        }
    }
}
