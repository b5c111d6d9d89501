/*
 * Binds ISys_RoleAuthService and the Sys_RoleAuth entity to the generic base controller under
 * api/Sys_RoleAuth. It declares no actions of its own.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using DORDEBEXWCS_Core.BaseController;
using DORDEBEXWCS_ISystemServices;
using FennoFen.Models;

namespace SelnoBex.Controllers.System
{
    [Route("api/Sys_RoleAuth")]
    [ApiController]
    public class Sys_RoleAuthController : ApiBaseController<ISys_RoleAuthService, Sys_RoleAuth>
    {
        public Sys_RoleAuthController(ISys_RoleAuthService service) : base(service)
        {
        }
    }
}
