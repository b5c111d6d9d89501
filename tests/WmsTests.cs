/*
 * Calls the /api/warehouse routes without a token and reads the code, message and data fields they
 * return. Devices and stations are added through the admin client first. Station and safety values
 * come from a PLC JSON file in the fixture folder, and the curtain value is written back into that
 * file.
 */
using Newtonsoft.Json.Linq;
using Xunit;

namespace SelnoBex.Tests
{
    [Collection("web")]
    public class WmsTests(WebFixture web)
    {
        /// <summary>
        /// A null body selects GET; any other body is sent as a POST.
        /// </summary>
        private Task<JToken> Warehouse(string route, object body = null) =>
            body == null ? web.Anonymous().Get("/api/warehouse/" + route) : web.Anonymous().Post("/api/warehouse/" + route, body);

        private async Task<int> Save(string taskId, string pallet, int taskType = 200) =>
            (int)(await Warehouse("saveTask", new { taskId, taskType, palletCode = pallet, sourceAddress = "A", targetAddress = "B" }))["code"];

        [Fact]
        public async Task SaveScanLiftAndTaskReturn()
        {
            // Code 0 means accepted. Code 1 is returned for a repeated taskId, an empty pallet
            // code and task type 999.
            Assert.Equal(0, await Save("6602", "W6P2"));
            Assert.Equal(1, await Save("6602", "W6P9"));
            Assert.Equal(1, await Save("6609", ""));
            Assert.Equal(1, await Save("6608", "W6P8", 999));
            Assert.Equal(0, (int)(await Warehouse("scanData", new { palletCode = "W6P2", address = "S1" }))["code"]);
            await Warehouse("liftinposition?invcode=W6P2&kloccode=K1");
            await Warehouse("liftinposition?invcode=W6P2&kloccode=K2");
            // After two lift reports, to K1 and then K2, taskreturn reports the task's state as
            // the message 230.
            Assert.Equal("230", (string)(await Warehouse("taskreturn?taskId=6602"))["message"]);
        }

        [Fact]
        public async Task DeviceStationAndErrorRoutes()
        {
            var client = web.Client();
            await client.Add("DeviceInfo", new { DeviceCode = "W6D", DeviceName = "d", DeviceType = "RGV", DeviceStatus = 1, DeviceIp = "1", DevicePort = 6650, DevicePlcType = "SiemensS7Communicator" });
            // The file name comes from the device's IP 1 and port 6650, and the folder is the one
            // the fixture passes as PLC_DATA_DIR.
            string file = Path.Combine(web.Folder, "plc_1_6650.json");
            // Keys the station code W6S to 2 and sets Safe to 1 for the two reads below.
            File.WriteAllText(file, "{\"W6S\":2,\"Safe\":1}");
            await client.Add("Dt_Stationinfo", new { StationCode = "W6S", DeviceCode = "W6D", Enable = 1 });
            // Station W6S belongs to device W6D, so its value 2 in the device file is reported as
            // hasGoods true.
            Assert.True((bool)(await Warehouse("getPortStatus", new[] { "W6S" }))["data"][0]["hasGoods"]);
            Assert.Equal(1, (int)(await Warehouse("getSafeStatus", new[] { "W6D" }))["data"][0]["safe"]);
            await Warehouse("setCurtain", new { DeviceCode = "W6D", Status = 1 });
            // setCurtain writes Curtain 1 into the same device file.
            Assert.Contains("\"Curtain\":1", File.ReadAllText(file));
            await client.Add("AgvStation", new { StationCode = "W6A" });
            // getAGVStatus returns the posted status 3 as data for the added station.
            Assert.Equal(3, (int)(await Warehouse("getAGVStatus", new { StationCode = "W6A", Status = 3 }))["data"]);
            await Warehouse("deverror?devuuid=W6E&errorcode=E9");
            // The error code from the deverror GET must appear in the equipment status rows.
            Assert.Contains("E9", (await client.Post("/api/EquipmentStatus/GetPageData", new { Rows = 999 }))["rows"].ToString());
        }
    }
}
