/*
 * Exposes PDA-facing HTTP endpoints under api/PDA, each marked AllowAnonymous. AGVPage and
 * insertTask answer without calling any service, and AGVPage returns a fixed product list parsed
 * from an embedded JSON literal. The four task endpoints bind a JSON request body and hand it
 * straight to the injected ITaskCZService. They return that service's pending WebResponseContent
 * unchanged. The ITaskService goes to the generic base controller for Dt_Task.
 */
using System.Threading.Tasks;
using DORDEBEXWCS_Core.BaseController;
using DORDEBEXWCS_ISystemServices;
using DORDEBEXWCS_ITaskInfoService;
using FennoFen.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using DORDEBEXWCS_Core;
using DORDEBEXWCS_Core.Helper;
using DORDEBEXWCS_DTO.TaskInfo;

namespace AlleVel.Controllers.Task
{
    /// <summary>
    ///代码生成器-基础业务表  增删改查 
    /// </summary>
    [Route("api/PDA")]
    [ApiController]
    public class PDAController : ApiBaseController<ITaskService, Dt_Task>
    {

        private readonly IHttpContextAccessor _httpContextAccessor;
        /// <summary>
        /// Task service that AddCZTask, EmptyTask, OutBoundTask and OutBoundTasks forward to, so
        /// the rules for those requests live in that service and not here.
        /// </summary>
        private readonly ITaskCZService _taskCZService;

        /// <summary>
        /// The ITaskService is passed to the base class, while the CZ task service is kept in a
        /// field for the endpoints below.
        /// </summary>
        public PDAController(ITaskService service
            , IHttpContextAccessor httpContextAccessor
            , ITaskCZService taskCZService)
            : base(service)
        {
            _httpContextAccessor = httpContextAccessor;
            _taskCZService = taskCZService;
        }
        
        /// <summary>
        /// POST api/PDA/AGVPage reads nothing from the request, so every call gets the same list
        /// back.
        /// </summary>
        [HttpPost, Route("AGVPage"), AllowAnonymous]
        public WebResponseContent AGVPage()
        {
            // Verbatim string, so each JSON quote is doubled. Each entry has productCode, orderNo
            // and an integer number, and productCode is not unique across entries because one code
            // appears with two different order numbers.
            string json = @" [
		{
			""productCode"": ""MFJ-615957-003"",
			""orderNo"": ""MO33250227070"",
			""number"": 16    
		},
		{
			""productCode"": ""MFJ-456595-002"",
			""orderNo"": ""MO33250310024"",
			""number"": 34
		},
		{
			""productCode"": ""MFJ-4058C4-001-003"",
			""orderNo"": ""MO33250226064"",
			""number"": 5
		},
		{
			""productCode"": ""MFJ-345772-001-002"",
			""orderNo"": ""MO34250310B25"",
			""number"": 4
		},
		{
			""productCode"": ""MFJ-5160A0-001"",
			""orderNo"": ""MO33250313037"",
			""number"": 7
		},
		{
			""productCode"": ""MFJ-476371-003"",
			""orderNo"": ""MO33250226065"",
			""number"": 8
		},
		{
			""productCode"": ""MFJ-434484-001-004"",
			""orderNo"": ""MO35250307021"",
			""number"": 15
		},
		{
			""productCode"": ""MFJ-606072-001-003"",
			""orderNo"": ""MO33250215038"",
			""number"": 1
		},
		{
			""productCode"": ""MFJ-456389-001-002"",
			""orderNo"": ""MO34250314B39"",
			""number"": 12
		},
		{
			""productCode"": ""MFJ-474587-001-004"",
			""orderNo"": ""MO35250304010"",
			""number"": 5
		},
		{
			""productCode"": ""MFJ-513289-001"",
			""orderNo"": ""MO34250306C19"",
			""number"": 18
		},
		{
			""productCode"": ""MFJ-426697-001-004"",
			""orderNo"": ""MO35250312033"",
			""number"": 17
		},
		{
			""productCode"": ""MFJ-2795B4-002-002"",
			""orderNo"": ""MO34250313B38"",
			""number"": 5
		},
		{
			""productCode"": ""MFJ-427689-002"",
			""orderNo"": ""MO34250304B08"",
			""number"": 15
		},
		{
			""productCode"": ""MFJ-9373D0-001-002"",
			""orderNo"": ""MO34250310B23"",
			""number"": 6
		},
		{
			""productCode"": ""MFJ-3449A9-00B-004"",
			""orderNo"": ""MO35250304009"",
			""number"": 21
		},
		{
			""productCode"": ""MFJ-526486-002-003"",
			""orderNo"": ""MO33250305018"",
			""number"": 6
		},
		{
			""productCode"": ""MFJ-443858-004"",
			""orderNo"": ""MO34250310B27"",
			""number"": 2
		},
		{
			""productCode"": ""MFJ-474484-001-004"",
			""orderNo"": ""MO35250317046"",
			""number"": 23
		},
		{
			""productCode"": ""MFJ-404499-005-004"",
			""orderNo"": ""MO35250313035"",
			""number"": 21
		},
		{
			""productCode"": ""MFJ-6494A0-002"",
			""orderNo"": ""MO34250314A40"",
			""number"": 9
		},
		{
			""productCode"": ""MFJ-537077-005-002"",
			""orderNo"": ""MO34250303B04"",
			""number"": 11
		},
		{
			""productCode"": ""MFJ-333996-00D-001"",
			""orderNo"": ""MO34250321A60"",
			""number"": 7
		},
		{
			""productCode"": ""MFJ-625760-001-002"",
			""orderNo"": ""MO34240828B75"",
			""number"": 1
		},
		{
			""productCode"": ""MFJ-676590-002-001"",
			""orderNo"": ""MO34241125A90"",
			""number"": 1
		},
		{
			""productCode"": ""MFJ-6494A0-003"",
			""orderNo"": ""MO34250226B67"",
			""number"": 1
		},
		{
			""productCode"": ""MFJ-434499-004-004"",
			""orderNo"": ""MO35250305016"",
			""number"": 6
		},
		{
			""productCode"": ""MFJ-2795B4-001-001"",
			""orderNo"": ""MO34250117A56"",
			""number"": 1
		},
		{
			""productCode"": ""MFJ-115974-001-003"",
			""orderNo"": ""MO33241018057"",
			""number"": 3
		},
		{
			""productCode"": ""MFJ-3449B9-00B"",
			""orderNo"": ""MO34250226B68"",
			""number"": 1
		},
		{
			""productCode"": ""MFJ-434499-004-004"",
			""orderNo"": ""MO35250213030"",
			""number"": 1
		},
		{
			""productCode"": ""MFJ-596665-001"",
			""orderNo"": ""MO34250311B28"",
			""number"": 1
		},
		{
			""productCode"": ""RFJ-436793-00B"",
			""orderNo"": ""RD2409004"",
			""number"": 1
		},
		{
			""productCode"": ""MFJ-443458-003-003"",
			""orderNo"": ""MO34240711021"",
			""number"": 2
		},
		{
			""productCode"": ""MFJ-4058C6-001-003"",
			""orderNo"": ""MO33240817044"",
			""number"": 1
		}
	]
";
            // Newtonsoft parses the literal into a JArray behind dynamic, so the response data
            // keeps the same array shape. Parsing runs on every request, so a JSON syntax error
            // introduced into the literal throws only when the endpoint is called.
            var jarray=JsonConvert.DeserializeObject<dynamic>(json);
            // The parsed array is wrapped as the data of a success response.
            return WebResponseContent.Instance.OK(data: jarray);
        }
        
        /// <summary>
        /// 提供wms的添加任务接口，用于给我们系统添加任务
        /// </summary>
        /// <returns></returns>
        [HttpPost, Route("insertTask"), AllowAnonymous]
        public WebResponseContent insertTask()
        {
            return WebResponseContent.Instance.OK();
        }

        /// <summary>
        /// 添加出库
        /// </summary>
        /// <param name="czTaskDto"></param>
        /// <returns></returns>
        [HttpPost, Route("AddCZTask"), AllowAnonymous]
        public Task<WebResponseContent> AddCZTask([FromBody] CZTaskDto czTaskDto)
        {
            // Returns the service's task without awaiting it, so both the result and any failure
            // come from AddTaskCZAsync unchanged.
            return _taskCZService.AddTaskCZAsync(czTaskDto);
        }

        /// <summary>
        /// 空托盘出库任务
        /// </summary>
        /// <param name="saveModel"></param>
        /// <returns></returns>
        [HttpPost, Route("EmptyTask"), AllowAnonymous]
        public Task<WebResponseContent> EmptyTask([FromBody] SaveModel saveModel)
        {
            // The SaveModel body is not inspected here, and its required fields are whatever
            // EmptyTask in the service reads.
            return _taskCZService.EmptyTask(saveModel);
        }

        /// <summary>
        /// 生成出库任务
        /// </summary>
        /// <param name="saveModel"></param>
        /// <returns></returns>
        [HttpPost, Route("OutBoundTask"), AllowAnonymous]
        public Task<WebResponseContent> OutBoundTask([FromBody] SaveModel saveModel)
        {
            // Single-request counterpart of OutBoundTasks, and it gets the same untouched
            // SaveModel.
            return _taskCZService.OutBoundTask(saveModel);
        }

        /// <summary>
        /// 批量生成出库任务
        /// </summary>
        /// <param name="saveModel"></param>
        /// <returns></returns>
        [HttpPost, Route("OutBoundTasks"), AllowAnonymous]
        public Task<WebResponseContent> OutBoundTasks([FromBody] SaveModel saveModel)
        {
            // Batch variant that receives the same SaveModel type as OutBoundTask; how several
            // tasks are encoded in it is decided by the service.
            return _taskCZService.OutBoundTasks(saveModel);
        }

    }
}
