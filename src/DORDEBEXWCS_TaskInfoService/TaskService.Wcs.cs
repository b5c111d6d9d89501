using DORDEBEXWCS_Core;
using DORDEBEXWCS_DTO.InboundDTO;
using DORDEBEXWCS_DTO.OutboundDTO;

namespace DORDEBEXWCS_TaskInfoService
{
    /// <summary>
    /// PLC、堆垛机与AGV经WcsApi调用的任务接口
    /// </summary>
    public partial class TaskService
    {
        public ExpoReverse TaskInstruction(ExpoTaskDTO expoTask) => throw new NotImplementedException();
        public ExpoReverse StkErrorStatus(SCErrorStatusReception sCErrorStatus) => throw new NotImplementedException();
        public ExpoReverse TaskCancel(TaskcanceledReception taskcanceled) => throw new NotImplementedException();
        public RGVStoResponse RgvStatus(StatusqueryReception statusquery) => throw new NotImplementedException();
        public ExpoReverse StkPickPutStatus(SCstatusReception sCstatus) => throw new NotImplementedException();
        public WebResponseContent StkRunStatus() => throw new NotImplementedException();
        public WebResponseContent TaskResultIn(string taskNo, string finalAddress, int status, string remark) => throw new NotImplementedException();
        public WebResponseContent TaskResultOut(string taskNo, string finalAddress, int status, string remark) => throw new NotImplementedException();
    }
}
