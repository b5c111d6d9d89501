using DORDEBEXWCS_DTO;
using DORDEBEXWCS_DTO.TaskInfo;

namespace DORDEBEXWCS_TaskInfoService
{
    /// <summary>
    /// WMS经/api/warehouse调用的任务接口
    /// </summary>
    public partial class TaskService
    {
        public ApiResponse saveTask(TransferTask transfer) => throw new NotImplementedException();
        public ApiResponse scanData(TaskReportingData taskReporting) => throw new NotImplementedException();
        public ApiResponse getPortStatus(string[] datas) => throw new NotImplementedException();
        public ApiResponse getSafeStatus(string[] datas) => throw new NotImplementedException();
        public ApiResponse setCurtain(SetCurtainRequest setCurtain) => throw new NotImplementedException();
        public ApiResponse getAGVStatus(AgvUpdateRequest agvUpdateRequest) => throw new NotImplementedException();
        public CommandResult taskreturn(int taskId, string taskType, string invType, string psd) => throw new NotImplementedException();
        public CommandResult deverror(string devuuid, string id, string errorcode, string errorinfo, string erroraddress, string warehouse, string remark, string devname, string dealType, string psd) => throw new NotImplementedException();
        public CommandResult liftinposition(string invtype, string invcode, string kloccode) => throw new NotImplementedException();
    }
}
