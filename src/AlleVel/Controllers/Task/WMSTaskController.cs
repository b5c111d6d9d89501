/*
 * Exposes warehouse endpoints under /api/warehouse, and each one forwards its request straight to
 * the injected task service and returns that result unchanged. POST actions read JSON bodies and
 * return ApiResponse, while GET actions read query-string values and return CommandResult. Every
 * action carries AllowAnonymous, so none requires an authenticated caller. The controller holds no
 * state of its own beyond what the constructor receives.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Authorization;
using DORDEBEXWCS_Core.Auth;
using DORDEBEXWCS_Core.BaseController;
using DORDEBEXWCS_Core;
using DORDEBEXWCS_ITaskInfoService;
using FennoFen.Models;
using DORDEBEXWCS_DTO.TaskInfo;
using DORDEBEXWCS_DTO;

namespace AlleVel.Controllers.Task
{
    /// <summary>
    /// WMS调用任务WCS控制器，不进行权限验证
    /// </summary>
    [Route("/api/warehouse")]
    [ApiController]
    public class WMSTaskController : ApiBaseController<ITaskService, Dt_Task>
    {
        private readonly IHttpContextAccessor _httpContextAccessor;

        /// <summary>
        /// The task service goes to the base constructor, and the actions reach it through Service.
        /// </summary>
        public WMSTaskController(ITaskService service,IHttpContextAccessor httpContextAccessor) : base(service)
        {
            _httpContextAccessor = httpContextAccessor;
        }
        [HttpPost]
        [Route("saveTask")]
        [AllowAnonymous]
        public ApiResponse saveTask([FromBody] DORDEBEXWCS_DTO.TaskInfo.TransferTask transfer)
        {
            return Service.saveTask(transfer);
        }

        [HttpPost]
        [Route("scanData")]
        [AllowAnonymous]
        public ApiResponse scanData([FromBody] DORDEBEXWCS_DTO.TaskInfo.TaskReportingData taskReporting)
        {
            return Service.scanData(taskReporting);
        }

        [HttpPost]
        [Route("getPortStatus")]
        [AllowAnonymous]
        public ApiResponse getPortStatus([FromBody] string[] datas)
        {
            return Service.getPortStatus(datas);

        }
        [HttpPost]
        [Route("getSafeStatus")]
        [AllowAnonymous]
        public ApiResponse getSafeStatus([FromBody] string[] datas)
        {
            // The same string-array body shape as getPortStatus, sent to a different service
            // method.
            return Service.getSafeStatus(datas);

        }
        [HttpPost]
        [Route("setCurtain")]
        [AllowAnonymous]
        public ApiResponse setCurtain([FromBody] SetCurtainRequest setCurtain)
        {
            return Service.setCurtain(setCurtain);
        }

        [HttpPost]
        [Route("getAGVStatus")]
        [AllowAnonymous]
        public ApiResponse getAGVStatus([FromBody] AgvUpdateRequest agvUpdateRequest)
        {
            return Service.getAGVStatus(agvUpdateRequest);
        }

        /// <summary>
        /// 任务返回WMS
        /// </summary>
        [HttpGet]
        [Route("taskreturn")]
        [AllowAnonymous]
        public CommandResult taskreturn(int taskId, string taskType, string invType, string psd)
        {
            return Service.taskreturn(taskId, taskType, invType, psd);
        }

        [HttpGet]
        [Route("deverror")]
        [AllowAnonymous]
        public CommandResult deverror(string devuuid, string id, string errorcode, string errorinfo, string erroraddress, string warehouse, string remark, string devname, string dealType, string psd)
        {
            // Ten query-string values are passed by position, so reordering them here would pair
            // each value with the wrong service parameter.
            return Service.deverror(devuuid, id, errorcode, errorinfo, erroraddress, warehouse, remark, devname, dealType, psd);
        }

        /// <summary>
        /// 不进行风险判断就去取货或送货
        /// </summary>
        [HttpGet]
        [Route("liftinposition")]
        [AllowAnonymous]
        public CommandResult liftinposition(string invtype, string invcode, string kloccode)
        {
            // The three query-string values go to the service unchanged, with no check in this
            // action.
            return Service.liftinposition(invtype, invcode, kloccode);
        }
    }
}
