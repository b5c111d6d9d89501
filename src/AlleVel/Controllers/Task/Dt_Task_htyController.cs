/*
 * Serves Dt_Task_hty records under the route api/Task_Hty, relying entirely on the generic base
 * controller bound to ITask_HtyService for its actions. The route text differs from the class
 * name, so clients must call api/Task_Hty.
 */
using System.Threading.Tasks;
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
using DORDEBEXWCS_ITaskInfoService;

namespace AlleVel.Controllers.Task
{
    [Route("api/Task_Hty")]
    [ApiController]
    public class Dt_Task_htyController : ApiBaseController<ITask_HtyService, Dt_Task_hty> {   
        private readonly IHttpContextAccessor _httpContextAccessor;

        /// <summary>
        /// The history service goes to the base constructor; the accessor is kept in a field.
        /// </summary>
        public Dt_Task_htyController(ITask_HtyService service, IHttpContextAccessor httpContextAccessor) : base(service)
        {
            _httpContextAccessor = httpContextAccessor;
        }
    }
}
