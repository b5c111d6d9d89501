/*
 * Exercises the device routes end to end through the shared web fixture. It adds two RGV devices
 * and a station, then seeds the JSON file that the Siemens stub reads. It then checks reads,
 * writes, refusals for unusable devices and the station routes. Both devices have the same address
 * and port, so they share one file.
 */
using Xunit;

namespace SelnoBex.Tests
{
    [Collection("web")]
    public class DeviceTests(WebFixture web)
    {
        [Fact]
        public async Task DeviceRoutes()
        {
            var client = web.Client();
            Task Rgv(string code, int status) => client.Add("DeviceInfo", new { DeviceCode = code, DeviceName = code, DeviceType = "RGV", DeviceStatus = status, DeviceIp = "127.0.0.1", DevicePort = 6300, DevicePlcType = "SiemensS7Communicator" });
            // The stub names its file from IP and port, so this one file serves DR1 and DR2.
            var plc = Path.Combine(web.Folder, "plc_127.0.0.1_6300.json");
            await Rgv("DR1", 1);
            await Rgv("DR2", 0);
            await client.Add("Dt_Stationinfo", new { StationCode = "DT1", DeviceCode = "DR1", Enable = 1 });
            // Seeds the values later reads expect: 5 for the alarm and 4 as station DT1's count.
            File.WriteAllText(plc, "{\"Alarminformation\":5,\"Status\":3,\"DT1\":4}");
            Assert.True((bool)(await client.Post("/api/RgvOperation/WriteInReset", new { MainData = new { DeviceCode = "DR1" } }))["status"]);
            Assert.Equal(5, (int)(await client.Post("/api/RgvOperation/ReadAlarminformation", new { MainData = new { DeviceCode = "DR1" } }))["data"]);
            // A device with status 0, an unknown code and a missing code must each give a false
            // status.
            foreach (var main in new object[] { new { DeviceCode = "DR2" }, new { DeviceCode = "DX" }, new { } })
            {
                Assert.False((bool)(await client.Post("/api/RgvOperation/WriteOutReset", new { MainData = main }))["status"]);
            }
            Assert.Contains("DR2", (await client.Post("/api/DeviceInfo/GetDeviceProInfos")).ToString());
            // DR2 is expected to report status 3, which matches the seeded Status value.
            Assert.Contains((await client.Post("/api/Rgvoperainform/GetDeviceStatusDto", new { Off = 1, MonitorType = "RGV" }))["data"], d => (string)d["deviceCode"] == "DR2" && (int)d["status"] == 3);
            await client.Post("/api/Rgvoperainform/DeviceOperation", new { DelKeys = new[] { "ACK", "DR1", "7" } });
            await client.Post("/api/Rgvoperainform/OneClickOperation", new { monitorType = "RGV", operationType = "GO" });
            // New keys are appended after the seeded ones in write order: InReset 1, then ACK 7
            // from the DelKeys triple, then GO 1. The failed WriteOutReset calls add nothing.
            Assert.EndsWith("\"InReset\":1,\"ACK\":7,\"GO\":1}", File.ReadAllText(plc));
            // DT1 maps to DR1, whose file holds 4 under the key DT1. DT9 has no station row, so
            // the error message must name it.
            Assert.Equal(4, (int)(await client.Post("/api/JCBZYL/GetStationHasPallet", new[] { "DT1" }))["data"][0]["count"]);
            Assert.Contains("DT9", (string)(await client.Post("/api/JCBZYL/GetStationHasPallet", new[] { "DT9" }))["message"]);
            Assert.False((bool)(await client.Post("/api/Dt_Stationinfo/SetStationEnable", new { StationCode = "DT9" }))["status"]);
            Assert.Equal(0, (int)(await client.Post("/api/Dt_Stationinfo/SetStationEnable", new { StationCode = "DT1", Enable = 0 }))["data"]["enable"]);
        }
    }
}
