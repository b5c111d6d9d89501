/*
 * Exposes HTTP endpoints under api/RgvOperation for driving RGV inbound and outbound operations.
 * Each action takes a SaveModel from the request body and passes it unchanged to the same-named
 * method of the injected IRgvOperationService. That method's WebResponseContent is returned as the
 * response. The controller adds no checks or transformation of its own, so all validation and
 * behaviour live in the service.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using DORDEBEXWCS_Core.BaseController;
using DORDEBEXWCS_Core;
using DORDEBEXWCS_ISystemServices;
using FennoFen.Models;
using DORDEBEXWCS_ITaskInfoService;


namespace SelnoBex.Controllers.RgvOper
{
    /// <summary>
    /// RGV操作（入出库）
    /// </summary>
    [Route("api/RgvOperation")]
    [ApiController]
    public class RgvOperationController : ApiBaseController<IRgvOperationService, Dt_Task_hty>
    {
        private readonly IHttpContextAccessor _httpContextAccessor;

        /// <summary>
        /// The service goes to ApiBaseController, which exposes it as the Service property that
        /// every action below calls; the context accessor is kept in a field.
        /// </summary>
        public RgvOperationController(IRgvOperationService service, IHttpContextAccessor httpContextAccessor)
            : base(service)
        {
            _httpContextAccessor = httpContextAccessor;
        }

        /// <summary>
        /// Every action maps both POST and GET to its route, but saveModel is bound only from the
        /// request body, not from the query string.
        /// </summary>
        [HttpPost, HttpGet, Route("WriteInitialization")]
        public WebResponseContent WriteInitialization([FromBody] SaveModel saveModel)
        {
            return Service.WriteInitialization(saveModel);
        }

        [HttpPost, HttpGet, Route("WriteRGVmokuai")]
        public WebResponseContent WriteRGVmokuai([FromBody] SaveModel saveModel)
        {
            return Service.WriteRGVmokuai(saveModel);
        }

        [HttpPost, HttpGet, Route("ManualmovementRGV")]
        public WebResponseContent ManualmovementRGV([FromBody] SaveModel saveModel)
        {
            return Service.ManualmovementRGV(saveModel);
        }

        [HttpPost, HttpGet, Route("WriteInReset")]
        public WebResponseContent WriteInReset([FromBody] SaveModel saveModel)
        {
            return Service.WriteInReset(saveModel);
        }

        [HttpPost, HttpGet, Route("WriteOutReset")]
        public WebResponseContent WriteOutReset([FromBody] SaveModel saveModel)
        {
            return Service.WriteOutReset(saveModel);
        }

        [HttpPost, HttpGet, Route("WriteOutbuttonpause")]
        public WebResponseContent WriteOutbuttonpause([FromBody] SaveModel saveModel)
        {
            return Service.WriteOutbuttonpause(saveModel);
        }

        [HttpPost, HttpGet, Route("WriteOuttouchstart")]
        public WebResponseContent WriteOuttouchstart([FromBody] SaveModel saveModel)
        {
            return Service.WriteOuttouchstart(saveModel);
        }

        /// <summary>
        /// The read action uses the same body-bound SaveModel and response type as the write
        /// actions, so callers use one request shape for all endpoints.
        /// </summary>
        [HttpPost, HttpGet, Route("ReadAlarminformation")]
        public WebResponseContent ReadAlarminformation([FromBody] SaveModel saveModel)
        {
            return Service.ReadAlarminformation(saveModel);
        }

        [HttpPost, HttpGet, Route("WriteInNormal")]
        public WebResponseContent WriteInNormal([FromBody] SaveModel saveModel)
        {
            return Service.WriteInNormal(saveModel);
        }

        [HttpPost, HttpGet, Route("WriteInAbnormal")]
        public WebResponseContent WriteInAbnormal([FromBody] SaveModel saveModel)
        {
            return Service.WriteInAbnormal(saveModel);
        }
    }
}
