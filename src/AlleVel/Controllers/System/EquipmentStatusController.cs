/*
 * Publishes api/EquipmentStatus as an endpoint over EquipmentStatus entities, with all behaviour
 * inherited from the generic base controller that receives IEquipmentStatusService; this class
 * adds no actions.
 */
using DORDEBEXWCS_Core.BaseController;
using DORDEBEXWCS_Core.Enums;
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
    [Route("api/EquipmentStatus")]
    [ApiController]
    public class EquipmentStatusController : ApiBaseController<IEquipmentStatusService, EquipmentStatus>
    {        
        private readonly IHttpContextAccessor _httpContextAccessor;

        /// <summary>
        /// Both arguments come from dependency injection, and only the service is handed to the
        /// base class.
        /// </summary>
        public EquipmentStatusController(IEquipmentStatusService service, IHttpContextAccessor httpContextAccessor) : base(service)
        {
            _httpContextAccessor = httpContextAccessor;
        }
    }
}
