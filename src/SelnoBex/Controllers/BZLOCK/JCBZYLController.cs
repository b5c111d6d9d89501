/*
 * Exposes an anonymous POST endpoint that takes a list of station identifiers from the JSON body
 * and hands it unchanged to the injected station service. The service's response wrapper is
 * returned as-is, and the controller keeps no state beyond that service reference.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using DORDEBEXWCS_Core;
using DORDEBEXWCS_Tasks;

namespace SelnoBex.Controllers.BZLOCK
{
    [Route("api/[controller]")]
    [ApiController]
    public class JCBZYLController : Controller
    {
        /// <summary>
        /// Set once by dependency injection through the constructor and used for every request.
        /// </summary>
        private readonly IGetStationService _getStationService;

        public JCBZYLController(IGetStationService getStationService)
        {
            _getStationService = getStationService;
        }

        /// <summary>
        /// 货箱体有料接口
        /// </summary>
        /// <param name="stations">站点列表</param>
        /// <returns>站点箱体还有几个料</returns>
        [HttpPost, Route("GetStationHasPallet"), AllowAnonymous]
        public WebResponseContent GetStationHasPallet([FromBody] List<string> stations)
        {
            return _getStationService.GetStationHasPallet(stations);
        }
    }
}
