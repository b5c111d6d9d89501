/*
 * Serves two read endpoints for a task's execution details, each reachable by GET or POST. Each
 * passes the task number straight to the detail service and returns that service's
 * WebResponseContent unchanged.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using DORDEBEXWCS_Core;
using DORDEBEXWCS_Core.BaseController;
using DORDEBEXWCS_ITaskInfoService;
using FennoFen.Models;

namespace SelnoBex.Controllers.Task
{
    [Route("api/TaskExecuteDetail")]
    [ApiController]
    public class TaskExecuteDetailController : ApiBaseController<ITaskExecuteDetailService, Dt_TaskExecuteDetail>
    {
        public TaskExecuteDetailController(ITaskExecuteDetailService service) : base(service)
        {
        }

        /// <summary>
        /// 任务执行详情
        /// </summary>
        /// <param name="taskNum"></param>
        /// <returns></returns>
        [HttpPost, HttpGet, Route("GetDetailInfo")]
        public WebResponseContent GetDetailInfo(int taskNum)
        {
            // taskNum has no source attribute, so under ApiController it is read from the query
            // string for both GET and POST.
            return Service.GetDetailInfo(taskNum);
        }
        /// <summary>
        /// 获取立体库任务执行详情数据
        /// </summary>
        /// <param name="taskNum"></param>
        /// <returns></returns>
        [HttpPost, HttpGet, Route("GetDetailDatas")]
        public WebResponseContent GetDetailDatas(int taskNum)
        {
            return Service.GetDetailDatas(taskNum);
        }
    }
}
