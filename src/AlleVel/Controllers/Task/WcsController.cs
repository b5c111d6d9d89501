/*
 * Receives calls under the WcsApi route and hands each one to the same ITaskService that
 * TaskController uses. Every action is marked anonymous, so no authorization requirement is
 * checked. Each action simply forwards its bound input to Service and returns the service's reply
 * object as the response. Actions that take a DTO read it from the body and answer with
 * ExpoReverse or RGVStoResponse, while the result and run-status actions take query parameters or
 * nothing and answer with WebResponseContent.
 */
using System.Threading.Tasks;
using DORDEBEXWCS_Core.BaseController;
using DORDEBEXWCS_Core;
using DORDEBEXWCS_Core.Enums;
using DORDEBEXWCS_DTO;
using DORDEBEXWCS_DTO.InboundDTO;
using DORDEBEXWCS_DTO.OutboundDTO;
using DORDEBEXWCS_DTO.TaskInfo;
using DORDEBEXWCS_ISystemServices;
using DORDEBEXWCS_ITaskInfoService;
using FennoFen.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Cors;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using System.Text.Json;
using DORDEBEXWCS_Core.Helper;

namespace AlleVel.Controllers.Task
{
    //下面的都是路由
    [Route("WcsApi")]
    [ApiController]
    public class WcsController : ApiBaseController<ITaskService, Dt_Task>
    {
        private readonly IHttpContextAccessor _httpContextAccessor;

        public WcsController(ITaskService service, IHttpContextAccessor httpContextAccessor) : base(service)
        {
            _httpContextAccessor = httpContextAccessor;
        }

        /// <summary>
        /// PLC发送过来的数据
        /// </summary>
        /// <param name="expoTask"></param>
        /// <returns></returns>
        [AllowAnonymous]
        [HttpPost, Route("TaskInstruction"), HttpGet]
        public ExpoReverse TaskInstruction([FromBody] ExpoTaskDTO expoTask)
        {
            // GET and POST both match, and the ExpoTaskDTO is read from the JSON body even on GET;
            // the ApiController attribute answers an invalid model with a 400 before this line
            // runs.
            return Service.TaskInstruction(expoTask);
        }

        /// <summary>
        /// 堆垛机停止错误
        /// </summary>
        /// <param name="sCErrorStatus"></param>
        /// <returns></returns>
        [AllowAnonymous]
        [HttpPost, Route("StkErrorStatus"), HttpGet]
        public ExpoReverse StkErrorStatus([FromBody] SCErrorStatusReception sCErrorStatus)
        {
            return Service.StkErrorStatus(sCErrorStatus);
        }

        /// <summary>
        /// 取消
        /// </summary>
        /// <returns></returns>
        [AllowAnonymous]
        [HttpPost, Route("TaskCancel"), HttpGet]
        public ExpoReverse TaskCancel([FromBody] TaskcanceledReception taskcanceled)
        {
            // The cancellation payload is bound from the body and passed on untouched;
            // TaskController's MHWCSTaskCancel is a separate path keyed by a task number.
            return Service.TaskCancel(taskcanceled);
        }

        /// <summary>
        /// AGV心跳信号
        /// </summary>
        /// <returns></returns>
        [HttpPost, Route("RgvStatus"), HttpGet]
        [AllowAnonymous]
        public RGVStoResponse RgvStatus([FromBody] StatusqueryReception statusquery)
        {
            // Unlike its neighbours, this action returns RGVStoResponse, so callers receive a
            // different reply shape.
            return Service.RgvStatus(statusquery);
        }

        /// <summary>
        /// 托盘到位
        /// </summary>
        /// <returns></returns>
        [AllowAnonymous]
        [HttpPost, Route("StkPickPutStatus"), HttpGet]
        public ExpoReverse StkPickPutStatus([FromBody] SCstatusReception sCstatus)
        {
            return Service.StkPickPutStatus(sCstatus);
        }

        /// <summary>
        /// 堆垛机是否开启自动
        /// </summary>
        /// <returns></returns>
        [AllowAnonymous]
        [HttpPost, Route("StkRunStatus"), HttpGet]
        public WebResponseContent StkRunStatus()
        {
            // Takes no input at all; whatever it reports comes from the service.
            return Service.StkRunStatus();
        }

        /// <summary>
        /// 入库完成
        /// </summary>
        /// <param name="taskNo"></param>
        /// <param name="finalAddress"></param>
        /// <param name="status">1：完成，2：弃砖，3：空托盘，4：空料箱</param>
        /// <returns></returns>
        [AllowAnonymous]
        [HttpPost, Route("TaskResultIn"), HttpGet]
        public WebResponseContent TaskResultIn(string taskNo, string finalAddress, int status, string remark)
        {
            // Without [FromBody], all four simple parameters bind from the query string. A missing
            // status binds as 0, which lies outside the documented 1 to 4 codes, and no range
            // check happens here.
            return Service.TaskResultIn(taskNo, finalAddress, status, remark);
        }

        /// <summary>
        /// 出库完成
        /// </summary>
        /// <param name="taskNo"></param>
        /// <param name="finalAddress"></param>
        /// <param name="status">1：完成，2：弃砖，3：空托盘，4：空料箱</param>
        /// <returns></returns>
        [AllowAnonymous]
        [HttpPost, Route("TaskResultOut"), HttpGet]
        public WebResponseContent TaskResultOut(string taskNo, string finalAddress, int status, string remark)
        {
            // Mirrors TaskResultIn in binding and status codes, but calls the service's
            // TaskResultOut instead.
            return Service.TaskResultOut(taskNo, finalAddress, status, remark);
        }
    }
}
