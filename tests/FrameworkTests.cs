/*
 * Checks the shared CRUD routes, the column checks on add, the token rules and the WebSocket
 * server, all through the web fixture. Tests in the web collection share one host and do not run
 * in parallel.
 */
using System.Net;
using System.Net.WebSockets;
using Xunit;

namespace SelnoBex.Tests
{
    [Collection("web")]
    public class FrameworkTests
    {
        private readonly WebFixture _web;

        public FrameworkTests(WebFixture web)
        {
            _web = web;
        }

        [Fact]
        public async Task SharedRoutesAddPageUpdateAndDelete()
        {
            var client = _web.Client();
            var first = await client.Add("Dt_PlatformStation", new { StationCode = "P1", StationName = "一号" });
            var second = await client.Add("Dt_PlatformStation", new { StationCode = "P2", StationName = "二号" });
            Assert.True((bool)first["status"]);
            // The id is taken from the add response because the key is an identity column.
            int id = (int)second["data"]["id"];

            // Page 2 at one row per page skips P1, so the first row returned is P2, while total
            // still counts both rows.
            var page = await client.Post("/api/Dt_PlatformStation/GetPageData", new { Page = 2, Rows = 1 });
            Assert.Equal(2, (int)page["total"]);
            Assert.Equal("P2", (string)page["rows"][0]["stationCode"]);

            // Only Id and StationName are sent. StationCode must stay P2, and Modifier must become
            // the token's user, admin.
            var updated = await client.Post("/api/Dt_PlatformStation/UpdateData", new { MainData = new { Id = id, StationName = "改名" } });
            Assert.True((bool)updated["status"]);
            Assert.Equal("admin", (string)updated["data"]["modifier"]);
            Assert.Equal("P2", (string)updated["data"]["stationCode"]);

            // DelData takes an array of ids. Afterwards only P1 is left, and its Creater was
            // filled with admin when it was added.
            await client.Post("/api/Dt_PlatformStation/DelData", new[] { id });
            page = await client.Post("/api/Dt_PlatformStation/GetPageData", new { Page = 1, Rows = 10 });
            Assert.Equal(1, (int)page["total"]);
            Assert.Equal("admin", (string)page["rows"][0]["creater"]);
        }

        [Fact]
        public async Task AddDataRefusesEmptyNotNullColumnAndTooLongText()
        {
            var client = _web.Client();
            // The first row lacks the non-null StationCode, and the second has an 11-character
            // Roadway where 10 are allowed.
            Assert.False((bool)(await client.Add("Dt_PlatformStation", new { StationName = "无编号" }))["status"]);
            Assert.False((bool)(await client.Add("Dt_PlatformStation", new { StationCode = "P3", Roadway = "12345678901" }))["status"]);
        }

        [Fact]
        public async Task TokenIsNeededExceptOnAnonymousRoutes()
        {
            var anonymous = _web.Anonymous();
            // Without a token this route answers 401, while the PDA page route is expected to
            // answer with data.
            var response = await anonymous.PostAsync("/api/AgvStation/GetPageData", new StringContent("{}", System.Text.Encoding.UTF8, "application/json"));
            Assert.Equal(HttpStatusCode.Unauthorized, response.StatusCode);
            var page = await anonymous.Post("/api/PDA/AGVPage");
            Assert.Equal("MFJ-615957-003", (string)page["data"][0]["productCode"]);
        }

        [Fact]
        public async Task WebSocketServerTakesAClient()
        {
            using var socket = new ClientWebSocket();
            // Connects on the fixture's port; reaching Open means the server answered the
            // handshake with 101.
            await socket.ConnectAsync(new Uri($"ws://127.0.0.1:{_web.WebSocketPort}/"), CancellationToken.None);
            Assert.Equal(WebSocketState.Open, socket.State);
        }
    }
}
