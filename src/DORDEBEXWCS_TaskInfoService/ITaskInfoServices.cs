/*
 * Declares the service contracts for task handling: task history, outbound orders and their detail
 * lines, execution details, device monitoring, and the main task service. ITaskService brings
 * three caller groups together. Operator actions return WebResponseContent, WMS calls return
 * ApiResponse or CommandResult, and device calls return ExpoReverse or RGVStoResponse.
 */
using DORDEBEXWCS_Core;
using DORDEBEXWCS_DTO;
using DORDEBEXWCS_DTO.InboundDTO;
using DORDEBEXWCS_DTO.OutboundDTO;
using DORDEBEXWCS_DTO.TaskInfo;
using FennoFen.Models;

namespace DORDEBEXWCS_ITaskInfoService
{
    /// <summary>
    /// Finished and cancelled tasks end up in Dt_Task_hty through TaskService.MoveToHistory.
    /// </summary>
    public interface ITask_HtyService : IService<Dt_Task_hty> { }

    public interface ITaskCZDetailsService : IService<DtCZTaskDetails> { }

    /// <summary>
    /// GetDetailInfo returns only the detail rows. GetDetailDatas also finds the task itself, first
    /// in the live table and then in history.
    /// </summary>
    public interface ITaskExecuteDetailService : IService<Dt_TaskExecuteDetail>
    {
        WebResponseContent GetDetailInfo(int taskNum);
        WebResponseContent GetDetailDatas(int taskNum);
    }

    /// <summary>
    /// The signatures are asynchronous, but the implementation finishes its work synchronously and
    /// wraps the result with Task.FromResult.
    /// </summary>
    public interface ITaskCZService : IService<DtCZTask>
    {
        Task<WebResponseContent> AddTaskCZAsync(CZTaskDto czTaskDto);
        Task<WebResponseContent> EmptyTask(SaveModel saveModel);
        Task<WebResponseContent> OutBoundTask(SaveModel saveModel);
        Task<WebResponseContent> OutBoundTasks(SaveModel saveModel);
    }

    /// <summary>
    /// Its base entity is Dt_Task_hty, but its own members read and write device signals. When off
    /// is 1, GetDeviceStatusDto also includes disabled devices.
    /// </summary>
    public interface IRgvoperainformService : IService<Dt_Task_hty>
    {
        WebResponseContent GetDeviceStatusDto(int off, string monitorType);
        WebResponseContent DeviceOperation(string operation, string deviceCode, int taskNum);
        WebResponseContent OneClickOperation(string monitorType, string operationType);
    }

    public interface ITaskService : IService<Dt_Task>
    {
        /// <summary>
        /// Implemented as the AddData override that assigns the task number, the initial state and
        /// default addresses.
        /// </summary>
        WebResponseContent AddData(Dt_Task task);
        WebResponseContent UpdateTaskExceptionMessage(int taskNum, string message);
        WebResponseContent TaskStatusRecovery(int taskNum);
        WebResponseContent RollbackTaskStatusToLast(int taskNum);
        WebResponseContent NextStepeXecuted(int taskNum);
        WebResponseContent AbnormalComplete(AbnormalCompleteDTO completeDTO);
        WebResponseContent CompletedManually(int id, int isManual);
        WebResponseContent MHWCSTaskCancel(int taskNum);

        /// <summary>
        /// WMS endpoints, implemented in TaskService.Wms; taskreturn finds a task by its WMS id, in
        /// the live table or in history.
        /// </summary>
        ApiResponse saveTask(TransferTask transfer);
        ApiResponse scanData(TaskReportingData taskReporting);
        ApiResponse getPortStatus(string[] datas);
        ApiResponse getSafeStatus(string[] datas);
        ApiResponse setCurtain(SetCurtainRequest setCurtain);
        ApiResponse getAGVStatus(AgvUpdateRequest agvUpdateRequest);
        CommandResult taskreturn(int taskId, string taskType, string invType, string psd);
        CommandResult deverror(string devuuid, string id, string errorcode, string errorinfo, string erroraddress, string warehouse, string remark, string devname, string dealType, string psd);
        CommandResult liftinposition(string invtype, string invcode, string kloccode);

        /// <summary>
        /// Device endpoints, implemented in TaskService.Wcs.
        /// </summary>
        ExpoReverse TaskInstruction(ExpoTaskDTO expoTask);
        ExpoReverse StkErrorStatus(SCErrorStatusReception sCErrorStatus);
        ExpoReverse TaskCancel(TaskcanceledReception taskcanceled);
        RGVStoResponse RgvStatus(StatusqueryReception statusquery);
        ExpoReverse StkPickPutStatus(SCstatusReception sCstatus);
        WebResponseContent StkRunStatus();
        WebResponseContent TaskResultIn(string taskNo, string finalAddress, int status, string remark);
        WebResponseContent TaskResultOut(string taskNo, string finalAddress, int status, string remark);
    }
}
