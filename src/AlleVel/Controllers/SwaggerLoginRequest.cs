/*
 * Holds the name and pwd values bound from a Swagger login request body, with no logic or checks.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using DORDEBEXWCS_Core;

namespace AlleVel.Controllers
{
    /// <summary>
    /// Swagger 登录请求参数
    /// </summary>
    public class SwaggerLoginRequest
    {
        public string name { get; set; }
        public string pwd { get; set; }
    }
}
