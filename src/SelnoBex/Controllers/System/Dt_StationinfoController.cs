/*
 * Serves station-info records under api/Dt_Stationinfo through the generic base controller bound
 * to IDt_StationinfoService. It adds one endpoint that passes its body to the service.
 */
using HslCommunication;
using DORDEBEXWCS_ISystemServices;
using DORDEBEXWCS_Core.BaseController;
using FennoFen.Models;
using Microsoft.AspNetCore.Mvc;
using DORDEBEXWCS_Core;
using Microsoft.AspNetCore.Authorization;


namespace SelnoBex.Controllers.System
{
    /// <summary>
    ///代码生成器-基础业务表  增删改查 
    /// </summary>
    [Route("api/Dt_Stationinfo")]
    [ApiController]
    public class Dt_StationinfoController : ApiBaseController<IDt_StationinfoService, Dt_Stationinfo>
    {
        public Dt_StationinfoController(IDt_StationinfoService service)
            : base(service)
        {
        }

        /// <summary>
        /// 单个启动停止站点
        /// </summary>
        /// <returns></returns>
        [HttpPost, Route("SetStationEnable"), AllowAnonymous]
        public WebResponseContent SetStationEnable([FromBody] object parm)
        {
            // The body arrives as an untyped object and goes unchanged to SetStationEnable, whose
            // response is returned as-is.
            return Service.SetStationEnable(parm);
        }
    }
}
