/*
 * Binds ISys_DictionaryListService and the Sys_DictionaryList entity to the generic base
 * controller under api/Sys_DictionaryList. It declares no actions of its own.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using DORDEBEXWCS_Core.BaseController;
using DORDEBEXWCS_ISystemServices;
using FennoFen.Models;

namespace SelnoBex.Controllers.System
{
    /// <summary>
    /// 数据字典子项控制器
    /// </summary>
    [Route("api/Sys_DictionaryList")]
    [ApiController]
    public class Sys_DictionaryListController : ApiBaseController<ISys_DictionaryListService, Sys_DictionaryList>
    {
        public Sys_DictionaryListController(ISys_DictionaryListService service) : base(service)
        {
        }
    }
}
