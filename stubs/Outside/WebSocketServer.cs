// Stand-in for the HslCommunication WebSocket server (not served here): listens on a port and completes the WebSocket handshake for each client.
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;

namespace HslCommunication.WebSocket
{
    public class WebSocketServer
    {
        private readonly List<TcpClient> _clients = new List<TcpClient>();

        public void ServerStart(int port)
        {
            var listener = new TcpListener(IPAddress.Any, port);
            listener.Start();
            Task.Run(async () =>
            {
                while (true)
                {
                    var client = await listener.AcceptTcpClientAsync();
                    _ = Task.Run(() => Handshake(client));
                }
            });
        }

        /// <summary>
        /// Only the opening handshake is done here, and clients are stored but no frames are ever
        /// read or sent, whereas HslCommunication's server also exchanges messages with its
        /// clients.
        /// </summary>
        private async Task Handshake(TcpClient client)
        {
            var stream = client.GetStream();
            var reader = new StreamReader(stream, Encoding.ASCII);
            string key = null;
            for (string line = await reader.ReadLineAsync(); !string.IsNullOrEmpty(line); line = await reader.ReadLineAsync())
            {
                if (line.StartsWith("Sec-WebSocket-Key:", StringComparison.OrdinalIgnoreCase))
                {
                    key = line.Substring(18).Trim();
                }
            }
            if (key == null)
            {
                client.Close();
                return;
            }
            string accept = Convert.ToBase64String(SHA1.HashData(Encoding.ASCII.GetBytes(key + "258EAFA5-E914-47DA-95CA-C5AB0DC85B11")));
            await stream.WriteAsync(Encoding.ASCII.GetBytes($"HTTP/1.1 101 Switching Protocols\r\nUpgrade: websocket\r\nConnection: Upgrade\r\nSec-WebSocket-Accept: {accept}\r\n\r\n"));
            lock (_clients)
            {
                _clients.Add(client);
            }
        }
    }
}
