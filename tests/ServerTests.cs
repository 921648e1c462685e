/*
 * Exercises Server end to end over loopback TCP: each test gets a fresh temp folder holding two
 * files and a free port, starts the server on them, and compares raw responses read back by Get.
 * Together the tests cover file bodies, percent-decoded names, the 404 answer, one event per
 * request and restarting after Stop.
 */
using 简易静态服务器.Code;
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Xunit;

namespace 简易静态服务器.Tests
{
    public class ServerTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own folder, port and
        /// Server, and Dispose cleans them up.
        /// </summary>
        readonly string folder = Directory.CreateTempSubdirectory().FullName;
        readonly int prot = FreeProt();
        readonly Server server = new Server();

        public ServerTests()
        {
            Directory.CreateDirectory(Path.Combine(folder, "docs"));
            File.WriteAllText(Path.Combine(folder, "docs", "a.txt"), "hello");
            File.WriteAllText(Path.Combine(folder, "a b.txt"), "spaced");
        }

        public void Dispose()
        {
            server.Stop();
            Directory.Delete(folder, true);
        }

        [Fact]
        public void ServesFilesAnd404AndRaisesAMessagePerRequest()
        {
            var messages = new ConcurrentQueue<string>();
            server.OnStocketStringChange += sender => messages.Enqueue(sender);
            server.Start(IPAddress.Loopback, prot, 10, folder);

            // A connection that sends nothing is closed without a message and holds no other.
            new TcpClient("127.0.0.1", prot).Close();
            Assert.Equal("HTTP/1.1 200 OK\r\nContent-Length: 5\r\n\r\nhello", Get("/docs/a.txt"));
            // Uri.UnescapeDataString turns %20 into a space, so the server reads the file "a
            // b.txt"; Content-Length 6 is the length of "spaced".
            Assert.Equal("HTTP/1.1 200 OK\r\nContent-Length: 6\r\n\r\nspaced", Get("/a%20b.txt"));
            Assert.Equal("HTTP/1.1 404\r\nContent-Length: 0\r\n\r\n", Get("/missing.txt"));

            // Receive raises the event before it sends, so each message is queued by the time Get
            // returns; the empty connection returns before raising one, which leaves exactly 3.
            Assert.Equal(3, messages.Count);
            Assert.Contains(messages, m => m.StartsWith("127.0.0.1:") && m.EndsWith(" GET /a%20b.txt HTTP/1.1"));
        }

        [Fact]
        public void StopRefusesConnectionsAndStartServesAgainOnTheSameProt()
        {
            server.Start(IPAddress.Loopback, prot, 10, folder);
            Get("/docs/a.txt");
            server.Stop();
            // Stop closes the listening socket, so a new connect is refused.
            Assert.ThrowsAny<SocketException>(() => new TcpClient("127.0.0.1", prot));

            server.Start(IPAddress.Loopback, prot, 10, folder);
            Assert.StartsWith("HTTP/1.1 200 OK", Get("/docs/a.txt"));
        }

        string Get(string path)
        {
            using (var client = new TcpClient("127.0.0.1", prot))
            {
                var stream = client.GetStream();
                var request = Encoding.ASCII.GetBytes("GET " + path + " HTTP/1.1\r\nHost: 127.0.0.1\r\n\r\n");
                stream.Write(request, 0, request.Length);
                // ReadToEnd returns only because the server closes the connection after one
                // response.
                return new StreamReader(stream).ReadToEnd();
            }
        }

        static int FreeProt()
        {
            // Port 0 lets the system pick a free port; the listener stops so that Server can bind
            // it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int prot = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return prot;
        }
    }
}
