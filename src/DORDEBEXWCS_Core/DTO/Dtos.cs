/*
 * Plain data carriers exchanged with clients and devices, with no behavior of their own. They
 * cover response envelopes, task transfer and reporting payloads, device status messages and the
 * shapes used by the system admin services.
 */
namespace DORDEBEXWCS_DTO
{
    public class ApiResponse
    {
        public int Code { get; set; }
        public string Message { get; set; }
        public object Data { get; set; }
    }

    public class CommandResult
    {
        public int Code { get; set; }
        public string Message { get; set; }
    }

    /// <summary>
    /// Identifies the task by its number and carries a text message.
    /// </summary>
    public class AbnormalCompleteDTO
    {
        public int TaskNum { get; set; }
        public string Message { get; set; }
    }
}

namespace DORDEBEXWCS_DTO.TaskInfo
{
    public class TransferTask
    {
        /// <summary>
        /// The lower-case property names are kept as declared, so JSON bound by name must use these
        /// exact spellings.
        /// </summary>
        public string taskId { get; set; }
        public int taskType { get; set; }
        public string palletCode { get; set; }
        public string sourceAddress { get; set; }
        public string targetAddress { get; set; }
        public int grade { get; set; }
        public string roadway { get; set; }
        public string deviceuuid { get; set; }
    }

    public class TaskReportingData
    {
        public string palletCode { get; set; }
        public string address { get; set; }
    }

    public class SetCurtainRequest
    {
        public string DeviceCode { get; set; }
        public int Status { get; set; }
    }

    public class AgvUpdateRequest
    {
        public string StationCode { get; set; }
        public int Status { get; set; }
    }

    public class CZTaskDto
    {
        public string OrderNo { get; set; }
        public string TargetAddress { get; set; }
        /// <summary>
        /// Stays null when the input has no details; no empty list is created.
        /// </summary>
        public List<CZTaskDetailDto> Details { get; set; }
    }

    public class CZTaskDetailDto
    {
        public string ProductCode { get; set; }
        public int Number { get; set; }
    }
}

namespace DORDEBEXWCS_DTO.InboundDTO
{
    public class ExpoTaskDTO
    {
        public string DeviceCode { get; set; }
        public string PalletCode { get; set; }
        public string Address { get; set; }
    }

    /// <summary>
    /// Ties a device error code and text to the task number running at the time.
    /// </summary>
    public class SCErrorStatusReception
    {
        public string DeviceCode { get; set; }
        public int TaskNum { get; set; }
        public string ErrorCode { get; set; }
        public string ErrorInfo { get; set; }
    }

    public class TaskcanceledReception
    {
        public int TaskNum { get; set; }
    }

    public class StatusqueryReception
    {
        public string DeviceCode { get; set; }
        public int Status { get; set; }
    }

    /// <summary>
    /// TaskNum and Status are plain ints; no enum type is attached here.
    /// </summary>
    public class SCstatusReception
    {
        public string DeviceCode { get; set; }
        public int TaskNum { get; set; }
        public int Status { get; set; }
    }
}

namespace DORDEBEXWCS_DTO.OutboundDTO
{
    /// <summary>
    /// Same shape as ApiResponse, declared as a separate type.
    /// </summary>
    public class ExpoReverse
    {
        public int Code { get; set; }
        public string Message { get; set; }
        public object Data { get; set; }
    }

    /// <summary>
    /// Same shape as ApiResponse as well.
    /// </summary>
    public class RGVStoResponse
    {
        public int Code { get; set; }
        public string Message { get; set; }
        public object Data { get; set; }
    }
}

namespace DORDEBEXWCS_DTO.System
{
    public class VueDictionaryDTO
    {
        public string DicNo { get; set; }
        public string Config { get; set; }
        public object Data { get; set; }
        /// <summary>
        /// Defaults to true, so a DTO built without setting it is marked for caching.
        /// </summary>
        public bool SaveCache { get; set; } = true;
    }

    public class RoleNodes
    {
        public int Id { get; set; }
        /// <summary>
        /// ParentId lets a flat list of these describe a role tree.
        /// </summary>
        public int ParentId { get; set; }
        public string RoleName { get; set; }
    }

    public class UserPermissionDTO
    {
        public int Id { get; set; }
        /// <summary>
        /// ISys_RoleService.SavePermission takes a list of these together with a role id.
        /// </summary>
        public List<string> Actions { get; set; }
    }
}
