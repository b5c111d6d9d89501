/*
 * An authorization filter for unauthenticated requests. It sets a ChallengeResult, which stops the
 * pipeline and runs the default scheme's challenge. An authenticated request passes untouched.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;

namespace SelnoBex.Filter
{
    public class CustomAuthorizeFilter : IAuthorizationFilter
    {
        public void OnAuthorization(AuthorizationFilterContext context)
        {
            // 未登录时
            if (!context.HttpContext.User.Identity.IsAuthenticated)
            {
                context.Result = new ChallengeResult();
            }
        }
    }
}
