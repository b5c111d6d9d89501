/*
 * Gives static access to the current request's user. The accessor must be assigned at startup, and
 * each read of User builds a fresh UserInfo from the request's claims.
 */
using System.Security.Claims;
using DORDEBEXWCS_Core.Auth;
using Microsoft.AspNetCore.Http;

namespace DORDEBEXWCS_Core
{
    public static class App
    {
        public static IHttpContextAccessor HttpContextAccessor { get; set; }

        /// <summary>
        /// With no accessor or no current request, the principal is null, which yields a null
        /// UserName and RoleId 0.
        /// </summary>
        public static UserInfo User => new UserInfo(HttpContextAccessor?.HttpContext?.User);
    }
}

namespace DORDEBEXWCS_Core.Auth
{
    /// <summary>
    /// 当前登录用户，取自令牌的声明
    /// </summary>
    public class UserInfo
    {
        public UserInfo(ClaimsPrincipal principal)
        {
            UserName = principal?.FindFirst("name")?.Value;
            RoleId = int.TryParse(principal?.FindFirst("roleId")?.Value, out int roleId) ? roleId : 0;
        }

        public string UserName { get; }
        public int RoleId { get; }
        public bool IsSuperAdmin => RoleId == 1;
    }
}
