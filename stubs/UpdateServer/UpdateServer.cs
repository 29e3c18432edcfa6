// Stand-in for the update server: serves a folder over HTTP on 127.0.0.1 (the version feed as XML
// with charset=utf-8, installers as octet streams). Used as http_proxy it also answers requests for
// any other host with 200, so DrareRix's connectivity probe is answered on this machine.
// Usage: UpdateServer <folder> [port]; it prints each request line it gets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Stubs
{
    public class UpdateServer
    {
        private readonly string folder;
        private readonly TcpListener listener;
        private readonly List<string> requests = new List<string>();

        public UpdateServer(string folder, int port)
        {
            this.folder = folder;
            listener = new TcpListener(IPAddress.Loopback, port);
        }

        public int Port
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        public string Url
        {
            get { return "http://127.0.0.1:" + Port + "/"; }
        }

        /// <summary>
        /// The request lines received so far ("GET /feed.xml HTTP/1.1").
        /// </summary>
        public string[] Requests
        {
            get
            {
                lock (requests)
                {
                    return requests.ToArray();
                }
            }
        }

        public void Start()
        {
            listener.Start();
            new Thread(AcceptLoop) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Stop();
        }

        public static void Main(string[] args)
        {
            UpdateServer server = new UpdateServer(args[0], args.Length > 1 ? int.Parse(args[1]) : 0);
            server.Start();
            Console.WriteLine("Update server on " + server.Url + " serving " + Path.GetFullPath(args[0]));
            Thread.Sleep(Timeout.Infinite);
        }

        private void AcceptLoop()
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                try
                {
                    string requestLine = ReadLine(stream);
                    while (ReadLine(stream).Length > 0)
                    {
                    }
                    lock (requests)
                    {
                        requests.Add(requestLine);
                    }
                    Console.WriteLine(requestLine);

                    string target = requestLine.Split(' ')[1];
                    if (target.StartsWith("http://", StringComparison.OrdinalIgnoreCase))
                    {
                        Uri uri = new Uri(target);
                        if (!(uri.IsLoopback && uri.Port == Port))
                        {
                            Respond(stream, "200 OK", "text/plain", Encoding.ASCII.GetBytes("OK"));
                            return;
                        }
                        target = uri.AbsolutePath;
                    }

                    string path = Path.Combine(folder, Uri.UnescapeDataString(target.Split('?')[0]).TrimStart('/'));
                    if (File.Exists(path))
                    {
                        string contentType = path.EndsWith(".xml", StringComparison.OrdinalIgnoreCase) ? "text/xml; charset=utf-8" : "application/octet-stream";
                        Respond(stream, "200 OK", contentType, File.ReadAllBytes(path));
                    }
                    else
                    {
                        Respond(stream, "404 Not Found", "text/plain", Encoding.ASCII.GetBytes("Not found"));
                    }
                }
                catch (IOException)
                {
                }
            }
        }

        private static string ReadLine(Stream stream)
        {
            StringBuilder line = new StringBuilder();
            int b;
            while ((b = stream.ReadByte()) >= 0 && b != '\n')
            {
                if (b != '\r')
                {
                    line.Append((char)b);
                }
            }
            return line.ToString();
        }

        private static void Respond(Stream stream, string status, string contentType, byte[] body)
        {
            string head = "HTTP/1.1 " + status + "\r\nContent-Type: " + contentType + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
            byte[] headBytes = Encoding.ASCII.GetBytes(head);
            stream.Write(headBytes, 0, headBytes.Length);
            stream.Write(body, 0, body.Length);
            stream.Flush();
        }
    }
}
