/*
 * Calls the /WcsApi routes without a token, as a device controller would. The tasks and devices
 * they act on are set up through the admin client. Results are checked through page listings, the
 * task detail log and PLC files in the fixture folder.
 */
using Newtonsoft.Json.Linq;
using Xunit;

namespace SelnoBex.Tests
{
    [Collection("web")]
    public class WcsTests(WebFixture web)
    {
        Task<JToken> Wcs(string url, object body = null) => web.Anonymous().Post("/WcsApi/" + url, body);

        async Task<int> AddTask(string code) => (int)(await web.Client().Add("Task", new { TaskType = 200, PalletCode = code, SourceAddress = "S", TargetAddress = "T" }))["data"]["taskNum"];

        /// <summary>
        /// Fetches up to 999 rows and picks the one whose whole JSON text contains the key. Single
        /// throws when there are no matches or more than one, so the call also works as an
        /// assertion.
        /// </summary>
        async Task<JToken> Row(string table, string key) => (await web.Client().Post($"/api/{table}/GetPageData", new { Rows = 999 }))["rows"].Single(x => $"{x}".Contains(key));

        [Fact]
        public async Task PalletRunsIntoHistory()
        {
            await AddTask("W5A");
            // TaskInstruction finds the task by pallet code and returns its task number.
            int num = (int)(await Wcs("TaskInstruction", new { PalletCode = "W5A", Address = "A" }))["data"]["taskNum"];
            await Wcs("StkPickPutStatus", new { TaskNum = num, Status = 1 });
            await Wcs("StkPickPutStatus", new { TaskNum = num, Status = 2 });
            // For this task, TaskResultOut and TaskResultIn with status 7 are both refused.
            Assert.False((bool)(await Wcs($"TaskResultOut?taskNo={num}&status=1"))["status"]);
            Assert.False((bool)(await Wcs($"TaskResultIn?taskNo={num}&status=7"))["status"]);
            // Status 2 with a final address finishes the task. The history row must contain the
            // remark after the fixed text the server adds.
            await Wcs($"TaskResultIn?taskNo={num}&finalAddress=F&status=2&remark=W5R");
            await Row("Task_Hty", "弃砖 W5R");
            var steps = await web.Client().Post($"/api/TaskExecuteDetail/GetDetailInfo?taskNum={num}");
            // Joins each step's currentAddress into one string, so the whole route is checked in a
            // single assertion.
            Assert.Equal("SASTF", string.Concat(steps["data"].Select(x => x["currentAddress"])));
        }

        [Fact]
        public async Task DeviceRoutes()
        {
            int num = await AddTask("W5B");
            // The reported error text W5E later identifies both the equipment row and the history
            // row.
            await Wcs("StkErrorStatus", new { DeviceCode = "W5C", TaskNum = num, ErrorInfo = "W5E" });
            await Wcs("RgvStatus", new { DeviceCode = "W5C", Status = 3 });
            // The equipment row for W5C takes status 3 from the RgvStatus call made after the
            // error report.
            Assert.Equal(3, (int)(await Row("EquipmentStatus", "W5E"))["status"]);
            await Wcs("TaskCancel", new { TaskNum = num });
            // A cancel through WCS moves the task into history with state 290.
            Assert.Equal(290, (int)(await Row("Task_Hty", "W5E"))["taskState"]);
            await web.Client().Add("DeviceInfo", new { DeviceCode = "W5S", DeviceName = "S", DeviceType = "StackerCrane", DeviceStatus = 1, DeviceIp = "w5", DevicePort = 6500, DevicePlcType = "SiemensS7Communicator" });
            // The PLC file lives in Folder, which the fixture passes as PLC_DATA_DIR. Its name is
            // built from the device's IP w5 and port 6500.
            File.WriteAllText($"{web.Folder}/plc_w5_6500.json", """{"AutoMode":1}""");
            Assert.True((bool)(await Wcs("StkRunStatus"))["data"].Single(x => $"{x}".Contains("W5S"))["autoMode"]);
        }
    }
}
