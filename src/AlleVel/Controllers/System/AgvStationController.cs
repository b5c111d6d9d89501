/*
 * Routes requests under api/AgvStation to the generic base controller, typed on IAgvStationService
 * and AGVStation; this class declares no actions of its own, so every endpoint it serves comes
 * from that base.
 */
using DORDEBEXWCS_Core.BaseController;
using DORDEBEXWCS_Core.Enums;
using DORDEBEXWCS_DTO.InboundDTO;
using DORDEBEXWCS_DTO.OutboundDTO;
using FennoFen.Models;
using Microsoft.AspNetCore.Cors;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using System.Text.Json;
using DORDEBEXWCS_Core.Helper;
using DORDEBEXWCS_Core;
using DORDEBEXWCS_Common;
using DORDEBEXWCS_ISystemServices;

namespace AlleVel.Controllers.System
{
    [Route("api/AgvStation")]
    [ApiController]
    public class AgvStationController : ApiBaseController<IAgvStationService, AGVStation>
    {        
        private readonly IHttpContextAccessor _httpContextAccessor;

        /// <summary>
        /// Dependency injection supplies both arguments; the service is passed straight to the base
        /// constructor and the accessor is kept in a field.
        /// </summary>
        public AgvStationController(IAgvStationService service, IHttpContextAccessor httpContextAccessor) : base(service)
        {
            _httpContextAccessor = httpContextAccessor;
        }
    }
}
