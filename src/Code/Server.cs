using 简易静态服务器.Models;
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace 简易静态服务器.Code
{
    public delegate void StocketStringChange(string sender);

    /// <summary>
    /// Serves the files of one folder over HTTP: 200 OK with the file's bytes, 404 for anything else.
    /// </summary>
    public class Server
    {
        /// <summary>
        /// Raised on a background thread once per request, with the client's endpoint and the
        /// request's first line.
        /// </summary>
        public event StocketStringChange OnStocketStringChange;

        Socket socket;
        string fileurl;

        /// <summary>
        /// Binds and listens, then returns at once; connections are accepted on a background thread.
        /// </summary>
        public void Start(IPAddress ip, int prot, int backlog, string fileurl)
        {
            this.fileurl = fileurl;
            this.socket = new Socket(ip.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
            this.socket.Bind(new IPEndPoint(ip, prot));
            this.socket.Listen(backlog);
            new Thread(Accept) { IsBackground = true }.Start(this.socket);
        }

        public void Stop()
        {
            this.socket?.Close();
        }

        void Accept(object listen)
        {
            try
            {
                while (true)
                {
                    Socket client = ((Socket)listen).Accept();
                    ThreadPool.QueueUserWorkItem(Receive, client);
                }
            }
            catch (SocketException)
            {
                // Stop closed the listening socket.
            }
            catch (ObjectDisposedException)
            {
            }
        }

        void Receive(object state)
        {
            Socket client = (Socket)state;
            try
            {
                byte[] buffer = new byte[4096];
                int length = client.Receive(buffer);
                if (length == 0)
                    return;
                string line = Encoding.UTF8.GetString(buffer, 0, length).Split('\r', '\n')[0];
                this.OnStocketStringChange?.Invoke(client.RemoteEndPoint + " " + line);
                string[] parts = line.Split(' ');
                string path = parts.Length > 1 ? Path.Combine(this.fileurl, Uri.UnescapeDataString(parts[1]).TrimStart('/')) : null;
                if (path != null && File.Exists(path))
                    Send(client, SendType.Send200OK, File.ReadAllBytes(path));
                else
                    Send(client, SendType.Send404NotFound, new byte[0]);
            }
            catch (Exception)
            {
                // The client went away; only this connection ends.
            }
            finally
            {
                client.Close();
            }
        }

        void Send(Socket client, SendType type, byte[] body)
        {
            string head = "HTTP/1.1 " + SendContentType.GetSendString(type) + "\r\nContent-Length: " + body.Length + "\r\n\r\n";
            client.Send(Encoding.ASCII.GetBytes(head));
            client.Send(body);
        }
    }
}
