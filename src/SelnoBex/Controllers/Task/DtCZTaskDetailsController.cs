/*
 * Declares no endpoints itself. The api/DtCZTaskDetails routes are supplied entirely by the
 * generic base controller for ITaskCZDetailsService and DtCZTaskDetails.
 */
using System.Threading.Tasks;
using DORDEBEXWCS_Core.BaseController;
using DORDEBEXWCS_ISystemServices;
using DORDEBEXWCS_ITaskInfoService;
using FennoFen.Models;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace SelnoBex.Controllers.Task
{
    /// <summary>
    ///代码生成器-基础业务表  增删改查 
    /// </summary>
    [Route("api/DtCZTaskDetails")]
    [ApiController]
    public class DtCZTaskDetailsController : ApiBaseController<ITaskCZDetailsService, DtCZTaskDetails>
    {

        private readonly IHttpContextAccessor _httpContextAccessor;

        /// <summary>
        /// The details service is handed to the base class.
        /// </summary>
        public DtCZTaskDetailsController(ITaskCZDetailsService service)
            : base(service)
        {
        }
    }
}
