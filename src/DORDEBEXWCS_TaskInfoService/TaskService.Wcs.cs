/*
 * Device-facing half of TaskService. It handles position reports, stacker crane errors, pick and
 * put confirmations, cancellations and final inbound or outbound results, and it keeps one status
 * row per device. Tasks are found by task number through WithTask or GetTask, or by pallet code.
 * Changes go through the UpdateTask, FinishTask and MoveToHistory helpers, so execution details
 * get written. Results are wrapped by Reverse, which sets Code 0 for success and 1 for failure.
 */
using DORDEBEXWCS_Core;
using DORDEBEXWCS_DTO.InboundDTO;
using DORDEBEXWCS_DTO.OutboundDTO;
using FennoFen.Models;

namespace DORDEBEXWCS_TaskInfoService
{
    /// <summary>
    /// PLC、堆垛机与AGV经WcsApi调用的任务接口
    /// </summary>
    public partial class TaskService
    {
        /// <summary>
        /// Indexed by the result status minus 1, so only statuses 1 to 4 are valid; TaskResult
        /// checks this range before it indexes.
        /// </summary>
        private static readonly string[] ResultNames = { "完成", "弃砖", "空托盘", "空料箱" };

        private static ExpoReverse Reverse(WebResponseContent content) => new ExpoReverse { Code = content.Status ? 0 : 1, Message = content.Message, Data = content.Data };

        public ExpoReverse TaskInstruction(ExpoTaskDTO expoTask)
        {
            // The first task found with this pallet code is used.
            var task = BaseDal.QueryFirst(x => x.PalletCode == expoTask.PalletCode);
            if (task == null)
            {
                return Reverse(WebResponseContent.Instance.Error($"未找到托盘{expoTask.PalletCode}的任务"));
            }
            task.CurrentAddress = expoTask.Address;
            task.NextAddress = task.TargetAddress;
            // Sets the second entry of the type's state list (executing), whatever the current
            // state is.
            task.TaskState = StateList(task.TaskType)[1];
            var content = UpdateTask(task, $"{expoTask.DeviceCode}上报位置", false);
            // On success the response data is the task number and target address, not the whole
            // task.
            return Reverse(content.Status ? content.OK(null, new { task.TaskNum, task.TargetAddress }) : content);
        }

        public ExpoReverse StkErrorStatus(SCErrorStatusReception sCErrorStatus)
        {
            // The device status is saved before the task lookup, so it is kept even when TaskNum
            // matches no task.
            SaveEquipmentStatus(sCErrorStatus.DeviceCode, x =>
            {
                x.ErrorCode = sCErrorStatus.ErrorCode;
                x.ErrorInfo = sCErrorStatus.ErrorInfo;
            });
            return Reverse(WithTask(sCErrorStatus.TaskNum, task =>
            {
                // The exception state is not in the state list, so NextState and rollback refuse
                // the task until TaskStatusRecovery puts back a listed state.
                task.TaskState = ExceptionState(task.TaskType);
                task.ExceptionMessage = sCErrorStatus.ErrorInfo;
                return UpdateTask(task, $"{sCErrorStatus.DeviceCode}报错", false);
            }));
        }

        /// <summary>
        /// The task goes to history with its current state; no finishing state is set.
        /// </summary>
        public ExpoReverse TaskCancel(TaskcanceledReception taskcanceled) => Reverse(WithTask(taskcanceled.TaskNum, task => MoveToHistory(task, "设备取消任务", false)));

        public RGVStoResponse RgvStatus(StatusqueryReception statusquery)
        {
            SaveEquipmentStatus(statusquery.DeviceCode, x => x.Status = statusquery.Status);
            // Replies with the current server time as its only data.
            return new RGVStoResponse { Data = DateTime.Now };
        }

        public ExpoReverse StkPickPutStatus(SCstatusReception sCstatus) => Reverse(WithTask(sCstatus.TaskNum, task =>
        {
            // Status 1 means a pick at the source and 2 a put at the target; any other value is
            // refused without touching the task.
            if (sCstatus.Status is not (1 or 2))
            {
                return WebResponseContent.Instance.Error($"未知状态{sCstatus.Status}");
            }
            task.CurrentAddress = sCstatus.Status == 1 ? task.SourceAddress : task.TargetAddress;
            // Saves through base.UpdateData and skips UpdateTask's change check, so every
            // successful report adds a detail, even when the address was already the same.
            var content = base.UpdateData(task);
            if (content.Status)
            {
                AddDetail(task, $"{sCstatus.DeviceCode}{(sCstatus.Status == 1 ? "取货" : "放货")}完成", false);
            }
            return content;
        }));

        /// <summary>
        /// Reads AutoMode for every StackerCrane device; any nonzero value counts as automatic
        /// mode.
        /// </summary>
        public WebResponseContent StkRunStatus() => WebResponseContent.Instance.OK(data: _deviceInfoService.GetDevices("StackerCrane")
            .Select(x => new { x.DeviceCode, AutoMode = x.Read("AutoMode") != 0 }).ToList());

        public WebResponseContent TaskResultIn(string taskNo, string finalAddress, int status, string remark) => TaskResult(true, taskNo, finalAddress, status, remark);

        public WebResponseContent TaskResultOut(string taskNo, string finalAddress, int status, string remark) => TaskResult(false, taskNo, finalAddress, status, remark);

        private WebResponseContent TaskResult(bool inbound, string taskNo, string finalAddress, int status, string remark)
        {
            // Status selects a ResultNames entry; for example, status 3 puts the third name into
            // Remark, followed by the remark text, trimmed when the remark is empty.
            if (status is < 1 or > 4)
            {
                return WebResponseContent.Instance.Error($"未知状态{status}");
            }
            // A taskNo that cannot be parsed leaves taskNum at 0, and task number 0 is then looked
            // up.
            int.TryParse(taskNo, out int taskNum);
            var task = GetTask(taskNum);
            // A task of the other direction counts as not found. Relocation types are not inbound,
            // so they are finished through TaskResultOut.
            if (task == null || IsInbound(task.TaskType) != inbound)
            {
                return WebResponseContent.Instance.Error($"无此{(inbound ? "入库" : "出库")}任务{taskNo}");
            }
            // A null finalAddress keeps the current address.
            task.CurrentAddress = finalAddress ?? task.CurrentAddress;
            task.Remark = $"{ResultNames[status - 1]} {remark}".Trim();
            // The task finishes from any current state, including the exception state, and is
            // moved to history.
            return FinishTask(task, $"{(inbound ? "入库" : "出库")}{ResultNames[status - 1]}", false);
        }

        /// <summary>
        /// 设备状态行按设备编号记录，无则新增
        /// </summary>
        private void SaveEquipmentStatus(string deviceCode, Action<EquipmentStatus> change)
        {
            // A new row takes its device name from DeviceInfoService when the device is known
            // there.
            var row = _equipmentStatusRepository.QueryFirst(x => x.DeviceCode == deviceCode)
                ?? new EquipmentStatus { DeviceCode = deviceCode, DeviceName = _deviceInfoService.GetDevice(deviceCode)?.DeviceName, Creater = Operator };
            change(row);
            row.Modifier = Operator;
            row.ModifyDate = DateTime.Now;
            // Id 0 marks the row created just above, which is inserted; a row that was found is
            // updated.
            if (row.Id == 0)
            {
                _equipmentStatusRepository.AddData(row);
            }
            else
            {
                _equipmentStatusRepository.UpdateData(row);
            }
        }
    }
}
