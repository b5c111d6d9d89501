/*
 * Starts the program in-process through WebApplicationFactory, once for the whole "web"
 * collection. Before the factory is built, environment variables point the program at a database
 * file and a PLC data folder in a new temporary directory, and set the token key and a free
 * WebSocket port. Client and Anonymous then hand out HttpClients with or without a bearer token.
 * HttpExtensions post JSON, require HTTP 200 and parse the body.
 */
using System.Net;
using System.Net.Http.Headers;
using System.Net.Sockets;
using System.Text;
using Microsoft.AspNetCore.Mvc.Testing;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace SelnoBex.Tests
{
    /// <summary>
    /// 整个程序经 WebApplicationFactory 启动，数据库与PLC文件放在临时目录
    /// </summary>
    public class WebFixture : IDisposable
    {
        /// <summary>
        /// The server reads this key from the TokenKey variable, and Client passes the same key
        /// when making tokens. The two must match.
        /// </summary>
        public const string TokenKey = "test-token-key-0123456789-0123456789-abcdef";
        public string Folder { get; } = Directory.CreateTempSubdirectory("selnobex").FullName;
        public int WebSocketPort { get; }
        public WebApplicationFactory<Program> Factory { get; }

        public WebFixture()
        {
            // Binding port 0 makes the OS pick a free port. The listener is stopped right away so
            // the program can bind that port itself.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            WebSocketPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            // These variables are set process-wide and must be set before the factory is created,
            // because the program reads its configuration at startup.
            Environment.SetEnvironmentVariable("ConnectionString", $"Data Source={Path.Combine(Folder, "test.db")}");
            Environment.SetEnvironmentVariable("TokenKey", TokenKey);
            Environment.SetEnvironmentVariable("WebSocketEnable", "true");
            Environment.SetEnvironmentVariable("WebSocketPort", WebSocketPort.ToString());
            Environment.SetEnvironmentVariable("PLC_DATA_DIR", Folder);
            Factory = new WebApplicationFactory<Program>();
            // Creating a client starts the host now, so the program starts up before any test
            // runs.
            Factory.CreateClient();
        }

        /// <summary>
        /// The defaults give role 1 as user admin, the role the other tests treat as the top of the
        /// role tree.
        /// </summary>
        public HttpClient Client(int roleId = 1, string userName = "admin")
        {
            var client = Factory.CreateClient();
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", SignIn.TokenMaker.Make(TokenKey, userName, roleId));
            return client;
        }

        public HttpClient Anonymous() => Factory.CreateClient();

        public void Dispose() => Factory.Dispose();
    }

    /// <summary>
    /// Every test class marked [Collection("web")] shares this single fixture, and xUnit does not
    /// run those classes in parallel with each other.
    /// </summary>
    [CollectionDefinition("web")]
    public class WebCollection : ICollectionFixture<WebFixture> { }

    public static class HttpExtensions
    {
        public static async Task<JToken> Post(this HttpClient client, string url, object body = null)
        {
            // A null body is sent as {}. Because any non-200 status fails the test here, refusals
            // are checked through the status field of the JSON body.
            var response = await client.PostAsync(url, new StringContent(JsonConvert.SerializeObject(body ?? new { }), Encoding.UTF8, "application/json"));
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return JToken.Parse(await response.Content.ReadAsStringAsync());
        }

        public static async Task<JToken> Get(this HttpClient client, string url)
        {
            var response = await client.GetAsync(url);
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return JToken.Parse(await response.Content.ReadAsStringAsync());
        }

        /// <summary>
        /// AddData expects the new row wrapped as MainData.
        /// </summary>
        public static Task<JToken> Add(this HttpClient client, string controller, object mainData) =>
            client.Post($"/api/{controller}/AddData", new { MainData = mainData });
    }
}
