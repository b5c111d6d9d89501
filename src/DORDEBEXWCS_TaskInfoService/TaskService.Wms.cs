/*
 * WMS-facing half of TaskService. It receives transfer tasks, scan reports and lift-arrival
 * notices, and it answers port, safety-signal and task-state queries. It also writes light-curtain
 * signals and AGV station status. Replies are built by Api and Cmd, with Code 0 for success and 1
 * for failure. New tasks go through the AddData override, and WMS task ids are looked up in both
 * the live table and history.
 */
using DORDEBEXWCS_Core;
using DORDEBEXWCS_Core.Helper;
using DORDEBEXWCS_DTO;
using DORDEBEXWCS_DTO.TaskInfo;
using FennoFen.Models;

namespace DORDEBEXWCS_TaskInfoService
{
    /// <summary>
    /// WMS经/api/warehouse调用的任务接口
    /// </summary>
    public partial class TaskService
    {
        public ApiResponse saveTask(TransferTask transfer)
        {
            // A pallet code is required because scanData and liftinposition find tasks by pallet
            // code.
            if (string.IsNullOrEmpty(transfer.palletCode))
            {
                return Api(1, "托盘号不能为空");
            }
            // An empty taskId skips the duplicate check; an id that is already live or in history
            // is refused.
            if (!string.IsNullOrEmpty(transfer.taskId) && FindByWmsId(transfer.taskId) != null)
            {
                return Api(1, $"WMS任务{transfer.taskId}已存在");
            }
            // TaskType is not checked here; AddData refuses unknown types, and its message is
            // returned with code 1.
            var task = new Dt_Task
            {
                WMStaskid = transfer.taskId,
                TaskType = transfer.taskType,
                PalletCode = transfer.palletCode,
                SourceAddress = transfer.sourceAddress,
                TargetAddress = transfer.targetAddress,
                Grade = transfer.grade,
                Roadway = transfer.roadway,
                deviceuuid = transfer.deviceuuid
            };
            var content = AddData(task);
            // On success the data is the task number that AddData assigned.
            return content.Status ? Api(0, "任务已接收", task.TaskNum) : Api(1, content.Message);
        }

        public ApiResponse scanData(TaskReportingData taskReporting)
        {
            var task = BaseDal.QueryFirst(x => x.PalletCode == taskReporting.palletCode);
            if (task == null)
            {
                return Api(1, $"未找到托盘{taskReporting.palletCode}的任务");
            }
            task.CurrentAddress = taskReporting.address;
            // UpdateTask writes a detail only when the reported address differs from the stored
            // one.
            var content = UpdateTask(task, "扫码上报位置", false);
            return Api(content.Status ? 0 : 1, content.Message);
        }

        public ApiResponse getPortStatus(string[] datas)
        {
            var result = new List<object>();
            // The first unknown code ends the whole request with code 1, and the results gathered
            // so far are dropped.
            foreach (var code in datas)
            {
                var station = _stationinfoRepository.QueryFirst(x => x.StationCode == code);
                var count = _deviceInfoService.StationCount(station);
                // A null count is reported as a missing station or device; any count above 0 means
                // goods are present.
                if (count == null)
                {
                    return Api(1, $"站点{code}或其设备不存在");
                }
                result.Add(new { StationCode = code, Enable = station.Enable == 1, HasGoods = count > 0 });
            }
            return Api(0, "成功", result);
        }

        public ApiResponse getSafeStatus(string[] datas)
        {
            var result = new List<object>();
            foreach (var code in datas)
            {
                var device = _deviceInfoService.GetDevice(code);
                if (device == null)
                {
                    return Api(1, $"设备{code}不存在");
                }
                // Safe is returned as the raw value from Read.
                result.Add(new { DeviceCode = code, Safe = device.Read("Safe") });
            }
            return Api(0, "成功", result);
        }

        public ApiResponse setCurtain(SetCurtainRequest setCurtain)
        {
            var device = _deviceInfoService.GetDevice(setCurtain.DeviceCode);
            if (device == null)
            {
                return Api(1, $"设备{setCurtain.DeviceCode}不存在");
            }
            // The response only tells whether writing the Curtain signal succeeded.
            return device.Write("Curtain", (short)setCurtain.Status) ? Api(0, "成功") : Api(1, "写入光幕信号失败");
        }

        public ApiResponse getAGVStatus(AgvUpdateRequest agvUpdateRequest)
        {
            var station = _agvStationRepository.QueryFirst(x => x.StationCode == agvUpdateRequest.StationCode);
            if (station == null)
            {
                return Api(1, $"AGV站点{agvUpdateRequest.StationCode}不存在");
            }
            // The status is stored as sent and echoed back in the response.
            station.Status = agvUpdateRequest.Status;
            _agvStationRepository.UpdateData(station);
            return Api(0, "成功", station.Status);
        }

        public CommandResult taskreturn(int taskId, string taskType, string invType, string psd)
        {
            // taskId is compared as text with WMStaskid; on success Message carries the task's
            // state number.
            var task = FindByWmsId(taskId.ToString());
            return task == null ? Cmd(1, $"未找到WMS任务{taskId}") : Cmd(0, task.TaskState.ToString());
        }

        public CommandResult deverror(string devuuid, string id, string errorcode, string errorinfo, string erroraddress, string warehouse, string remark, string devname, string dealType, string psd)
        {
            // Each report overwrites the status row for devuuid; dealType goes through ObjToInt to
            // become Status.
            SaveEquipmentStatus(devuuid, row =>
            {
                row.DeviceName = devname;
                row.Status = dealType.ObjToInt();
                row.ErrorCode = errorcode;
                row.ErrorInfo = errorinfo;
                row.ErrorAddress = erroraddress;
                row.Warehouse = warehouse;
                row.Remark = remark;
            });
            return Cmd(0, "成功");
        }

        public CommandResult liftinposition(string invtype, string invcode, string kloccode)
        {
            // invcode is matched against the pallet code.
            var task = BaseDal.QueryFirst(x => x.PalletCode == invcode);
            if (task == null)
            {
                return Cmd(1, $"未找到托盘{invcode}的任务");
            }
            task.CurrentAddress = kloccode;
            // Advances one state, and a task that reaches the last state moves to history.
            // Example: a new outbound task becomes executing, and an executing one is finished.
            var content = NextState(task, "不判断风险到位", true);
            return Cmd(content.Status ? 0 : 1, content.Message);
        }

        /// <summary>
        /// The live result is cast to Dt_Task_hty so the ?? operator can fall back to history; both
        /// cases return Dt_Task_hty.
        /// </summary>
        private Dt_Task_hty FindByWmsId(string wmsTaskId) =>
            (Dt_Task_hty)BaseDal.QueryFirst(x => x.WMStaskid == wmsTaskId) ?? _taskHtyRepository.QueryFirst(x => x.WMStaskid == wmsTaskId);

        private static ApiResponse Api(int code, string message, object data = null) => new ApiResponse { Code = code, Message = message, Data = data };

        private static CommandResult Cmd(int code, string message) => new CommandResult { Code = code, Message = message };
    }
}
