/*
 * Exposes three anonymous POST endpoints that pass RGV device requests to the injected
 * IRgvoperainformService and return its WebResponseContent as-is. The status and one-click
 * endpoints bind their JSON bodies to the small nested request classes. DeviceOperation instead
 * reads and parses the raw body itself, checks and normalizes a DelKeys array, and passes the
 * values on. Any exception in that endpoint comes back as a failed response carrying the exception
 * message.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using DORDEBEXWCS_Core.BaseController;
using DORDEBEXWCS_ITaskInfoService;
using FennoFen.Models;
using DORDEBEXWCS_Core;
using Microsoft.AspNetCore.Authorization;

namespace SelnoBex.Controllers.RgvOper
{
    [Route("api/Rgvoperainform")]
    [ApiController]
    public class RgvoperainformController : ApiBaseController<IRgvoperainformService, Dt_Task_hty>
    {
        private readonly IHttpContextAccessor _httpContextAccessor;
        public RgvoperainformController(IRgvoperainformService service, IHttpContextAccessor httpContextAccessor)
: base(service)
        {
            _httpContextAccessor = httpContextAccessor;
        }



        [HttpPost, Route("GetDeviceStatusDto"), AllowAnonymous]
        public WebResponseContent GetDeviceStatusDto([FromBody] DeviceStatusRequest request)
        {
            return Service.GetDeviceStatusDto(request.Off, request.MonitorType);
        }



        [HttpPost, Route("DeviceOperation"), AllowAnonymous]
        public WebResponseContent DeviceOperation()
        {
            try
            {
                // Blocks on the asynchronous read to get the whole body as one string, then parses
                // it into dynamic JSON so that DelKeys and Extra can be read without a model
                // class.
                var body = new StreamReader(this.HttpContext.Request.Body).ReadToEndAsync().Result;
                var parameters = JsonConvert.DeserializeObject<dynamic>(body);

                // An empty body deserializes to null, so it is answered here instead of failing on
                // the property access below.
                if (parameters == null)
                {
                    return new WebResponseContent
                    {
                        Status = false,
                        Message = "参数不能为空"
                    };
                }

                // A missing DelKeys property gives null, which the count check below rejects.
                var delKeys = parameters.DelKeys?.ToObject<String[]>();
                bool hasExtra = parameters.Extra ?? false;

                // Only two or three entries are accepted: operation, monitor type, and an optional
                // task number.
                if (delKeys == null || (delKeys.Length < 2 || delKeys.Length > 3))
                {
                    return new WebResponseContent
                    {
                        Status = false,
                        Message = "参数数量错误，需要2-3个参数"
                    };
                }

                string operationValue = delKeys[0];
                // Only the first three characters are upper-cased, for example "abcDef" becomes
                // "ABCDef" and "ab" becomes "AB"; null or empty values pass through unchanged.
                if (!string.IsNullOrEmpty(operationValue))
                {
                    operationValue = operationValue.Length >= 3
                        ? operationValue.Substring(0, 3).ToUpper() + operationValue.Substring(3)
                        : operationValue.ToUpper();
                }

                string monitorType = delKeys[1];

                // Used as the task number when no third entry is given.
                int taskNum = 101012;
                if (delKeys.Length == 3)
                {
                    // For example "42" gives 42, while "4x" returns a failed response and never
                    // reaches the service.
                    if (!int.TryParse(delKeys[2].ToString(), out int parsedTaskNum))
                    {
                        return new WebResponseContent
                        {
                            Status = false,
                            Message = "第三个参数必须是有效的整数"
                        };
                    }
                    taskNum = parsedTaskNum;
                }

                return Service.DeviceOperation(operationValue, monitorType, taskNum);
            }
            catch (Exception ex)
            {
                // Parse errors and service exceptions both end up here as a failed response rather
                // than an HTTP error status.
                return new WebResponseContent
                {
                    Status = false,
                    Message = ex.Message
                };
            }
        }



        [HttpPost, Route("OneClickOperation"), AllowAnonymous]
        public WebResponseContent OneClickOperation([FromBody] OneClickOperationRequest request)
        {
            return Service.OneClickOperation(request.monitorType, request.operationType);
        }




        #region 请求参数类
        public class DeviceStatusRequest
        {
            public int Off { get; set; }
            public string MonitorType { get; set; }
        }

        public class OneClickOperationRequest
        {
            public string monitorType { get; set; }
            public string operationType { get; set; }
        }
        #endregion
    }
}
