/*
 * Exposes platform station records at the api/Dt_PlatformStation route. Its actions come from the
 * generic base controller, which receives the injected Dt_PlatformStation service, while the
 * constructor also keeps the HTTP context accessor.
 */
using DORDEBEXWCS_Core.BaseController;
using Microsoft.AspNetCore.Mvc;
using DORDEBEXWCS_ISystemServices;
using FennoFen.Models.System;
using Microsoft.AspNetCore.Http;

namespace AlleVel.Controllers.System
{
    /// <summary>
    /// 平台站点表 
    /// </summary>
    [Route("api/Dt_PlatformStation")]
    [ApiController]
    public class Dt_PlatformStationController : ApiBaseController<IDt_PlatformStationService, Dt_PlatformStation>
    {
        private readonly IHttpContextAccessor _httpContextAccessor;
        /// <summary>
        /// Both dependencies come from dependency injection. Only the service goes to the base
        /// controller; the accessor is held in the field.
        /// </summary>
        public Dt_PlatformStationController(IDt_PlatformStationService service, IHttpContextAccessor httpContextAccessor) :
           base(service)
        {
            _httpContextAccessor = httpContextAccessor;
        }
    }
}
