/*
 * Drives the Task controller through one admin client. Tasks are added with AddTask, moved with
 * the step, rollback, recovery, completion and cancel routes, and read back through
 * TaskExecuteDetail and the Task and Task_Hty page listings. State reads a task's state through
 * the detail route, which still finds the task after it has moved to history. Each test uses its
 * own pallet codes and takes task numbers from the add response.
 */
using Newtonsoft.Json.Linq;
using Xunit;

namespace SelnoBex.Tests
{
    [Collection("web")]
    public class TaskTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets a fresh client from the
        /// shared fixture.
        /// </summary>
        private readonly HttpClient _client;

        public TaskTests(WebFixture web)
        {
            _client = web.Client();
        }

        private async Task<JToken> AddTask(int taskType, string pallet)
        {
            // WMStaskid reuses the pallet code, so every added task carries a distinct value
            // there. The failure message shows the server's reason.
            var added = await _client.Add("Task", new { TaskType = taskType, PalletCode = pallet, SourceAddress = "S1", TargetAddress = "T1", Roadway = "R1", WMStaskid = pallet, deviceuuid = "D1" });
            Assert.True((bool)added["status"], (string)added["message"]);
            return added["data"];
        }

        private async Task<int> State(int taskNum) => (int)(await _client.Post($"/api/TaskExecuteDetail/GetDetailDatas?taskNum={taskNum}"))["data"]["task"]["taskState"];

        /// <summary>
        /// Asks for 1000 rows in one page and searches them for the task number.
        /// </summary>
        private async Task<bool> InTable(string controller, int taskNum) =>
            (await _client.Post($"/api/{controller}/GetPageData", new { Rows = 1000 }))["rows"].Any(x => (int)x["taskNum"] == taskNum);

        [Fact]
        public async Task StateWalksForwardBackAndRecoversFromException()
        {
            var task = await AddTask(200, "TW1");
            int num = (int)task["taskNum"];
            // A type 200 task starts at state 210.
            Assert.Equal(210, (int)task["taskState"]);
            Assert.True((bool)(await _client.Post($"/api/Task/NextStepeXecuted?taskNum={num}"))["status"]);
            Assert.Equal(220, await State(num));
            // One rollback returns the task from 220 to 210. A second rollback from 210 is
            // refused.
            Assert.True((bool)(await _client.Post($"/api/Task/RollbackTaskStatusToLast?taskNum={num}"))["status"]);
            Assert.False((bool)(await _client.Post($"/api/Task/RollbackTaskStatusToLast?taskNum={num}"))["status"]);
            // Recovery is refused while the task is at 210.
            Assert.False((bool)(await _client.Post($"/api/Task/TaskStatusRecovery?taskNum={num}"))["status"]);

            await _client.Post($"/api/Task/NextStepeXecuted?taskNum={num}");
            // Sets state 290 directly through UpdateData, bypassing the step route. At 290 the
            // step route refuses to advance.
            await _client.Post("/api/Task/UpdateData", new { MainData = new { TaskId = (int)task["taskId"], TaskState = 290 } });
            Assert.False((bool)(await _client.Post($"/api/Task/NextStepeXecuted?taskNum={num}"))["status"]);
            // Recovery returns the task to 220, the state it held before 290.
            Assert.True((bool)(await _client.Post($"/api/Task/TaskStatusRecovery?taskNum={num}"))["status"]);
            Assert.Equal(220, await State(num));

            var details = (await _client.Post($"/api/TaskExecuteDetail/GetDetailInfo?taskNum={num}"))["data"];
            // Every change is logged, including the rollback and the direct update: add 210, step
            // 220, rollback 210, step 220, update 290, recover 220. Entry 4 is the 290 entry, and
            // it is flagged as not normal.
            Assert.Equal(new[] { 210, 220, 210, 220, 290, 220 }, details.Select(x => (int)x["taskState"]));
            Assert.False((bool)details[4]["isNormal"]);
        }

        [Fact]
        public async Task FinishedAndCancelledTasksMoveIntoHistory()
        {
            // Two steps take this type 100 task to 130, as asserted below, and that is enough to
            // move it into history.
            var walked = (int)(await AddTask(100, "TH1"))["taskNum"];
            await _client.Post($"/api/Task/NextStepeXecuted?taskNum={walked}");
            await _client.Post($"/api/Task/NextStepeXecuted?taskNum={walked}");
            var abnormal = (int)(await AddTask(200, "TH2"))["taskNum"];
            Assert.True((bool)(await _client.Post("/api/Task/AbnormalComplete", new { TaskNum = abnormal, Message = "坏托盘" }))["status"]);
            var manual = await AddTask(300, "TH3");
            // CompletedManually takes the taskId, whereas the other routes take the taskNum.
            Assert.True((bool)(await _client.Post($"/api/Task/CompletedManually?id={(int)manual["taskId"]}"))["status"]);
            var cancelled = (int)(await AddTask(200, "TH4"))["taskNum"];
            // Cancel takes an array of task numbers.
            Assert.True((bool)(await _client.Post("/api/Task/MHWCSTaskCancel", new[] { cancelled }))["status"]);

            // Each of the four ways of finishing a task must remove it from Task and add it to
            // Task_Hty.
            foreach (var num in new[] { walked, abnormal, (int)manual["taskNum"], cancelled })
            {
                Assert.False(await InTable("Task", num));
                Assert.True(await InTable("Task_Hty", num));
            }
            Assert.Equal(130, await State(walked));
            // A cancelled task keeps the state it had, 210.
            Assert.Equal(210, await State(cancelled));
            var history = (await _client.Post($"/api/TaskExecuteDetail/GetDetailDatas?taskNum={abnormal}"))["data"];
            // The abnormal-completion message is stored as the task's exceptionMessage, and its
            // last detail entry is 230.
            Assert.Equal("坏托盘", (string)history["task"]["exceptionMessage"]);
            Assert.Equal(230, (int)history["details"].Last()["taskState"]);
        }

        [Fact]
        public async Task UnknownTaskIsRefusedOnEveryRoute()
        {
            // Appends the unknown number 987654 to each query. The CompletedManually route reads
            // it as an id.
            foreach (var route in new[] { "UpdateTaskExceptionMessage?message=x&taskNum=", "NextStepeXecuted?taskNum=", "RollbackTaskStatusToLast?taskNum=", "TaskStatusRecovery?taskNum=", "CompletedManually?id=" })
            {
                Assert.False((bool)(await _client.Post($"/api/Task/{route}987654"))["status"]);
            }
            Assert.False((bool)(await _client.Post("/api/Task/AbnormalComplete", new { TaskNum = 987654 }))["status"]);
            Assert.False((bool)(await _client.Post("/api/Task/MHWCSTaskCancel", new[] { 987654 }))["status"]);
            // The detail route refuses the unknown number as well, so State cannot be used for
            // tasks that do not exist.
            Assert.False((bool)(await _client.Post("/api/TaskExecuteDetail/GetDetailDatas?taskNum=987654"))["status"]);
        }
    }
}
