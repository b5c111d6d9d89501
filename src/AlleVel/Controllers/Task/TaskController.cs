/*
 * Adds task-handling actions on top of the generic base controller under api/Task. Each action is
 * a thin pass-through: it binds its arguments, forwards them to the base's Service member, an
 * ITaskService, and returns the WebResponseContent unchanged. Every rule about task numbers,
 * states and messages therefore lives in the service, not here.
 */
using DORDEBEXWCS_Core.BaseController;
using FennoFen.Models;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using DORDEBEXWCS_ITaskInfoService;
using DORDEBEXWCS_Core;
using System.Web;
using DORDEBEXWCS_DTO;

namespace AlleVel.Controllers.Task
{
    [Route("api/Task")]
    [ApiController]
    public class TaskController : ApiBaseController<ITaskService, Dt_Task>
    {
        private readonly IHttpContextAccessor _httpContextAccessor;

        public TaskController(ITaskService service, IHttpContextAccessor httpContextAccessor) : base(service)
        {
            _httpContextAccessor = httpContextAccessor;
        }

        /// <summary>
        /// Both GET and POST match this route, and the simple parameters taskNum and message bind
        /// from the query string rather than the body, following the ApiController inference rules.
        /// </summary>
        [HttpPost, HttpGet, Route("UpdateTaskExceptionMessage")]
        public WebResponseContent UpdateTaskExceptionMessage(int taskNum, string message)
        {
            return Service.UpdateTaskExceptionMessage(taskNum, message);
        }

        [HttpPost, HttpGet, Route("TaskStatusRecovery")]
        public WebResponseContent TaskStatusRecovery(int taskNum)
        {
            return Service.TaskStatusRecovery(taskNum);
        }

        [HttpPost, HttpGet, Route("RollbackTaskStatusToLast")]
        public WebResponseContent RollbackTaskStatusToLast(int taskNum)
        {
            return Service.RollbackTaskStatusToLast(taskNum);
        }

        [HttpPost, HttpGet, Route("NextStepeXecuted")]
        public WebResponseContent NextStepeXecuted(int taskNum)
        {
            return Service.NextStepeXecuted(taskNum);
        }

        /// <summary>
        /// 异常完成
        /// </summary>
        /// <param name="completeDTO"></param>
        /// <returns></returns>
        [HttpPost, HttpGet, Route("AbnormalComplete")]
        public WebResponseContent AbnormalComplete([FromBody] AbnormalCompleteDTO completeDTO)
        {
            return Service.AbnormalComplete(completeDTO);
        }

        /// <summary>
        /// 手动完成任务
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpPost, HttpGet, Route("CompletedManually")]
        public WebResponseContent CompletedManually(int id)
        {
            // The id is forwarded together with a fixed second argument of 1.
            return Service.CompletedManually(id, 1);
        }

        /// <summary>
        /// 任务取消   WMS->WCS
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpPost, HttpGet, Route("MHWCSTaskCancel")]
        public WebResponseContent MHWCSTaskCancel([FromBody] int[] id)
        {
            // Only the first element of the posted array is used and any others are ignored; an
            // empty array throws here, before the service is called.
            int taskNum = id[0];
            return Service.MHWCSTaskCancel(taskNum);
        }
    }
}
