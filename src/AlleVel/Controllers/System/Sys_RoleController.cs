/*
 * Role endpoints for the signed-in user. They list the roles the user may hand out, read the
 * permission tree for the user or for a given role, and save a role's menu and button permissions.
 * The role id and super-admin flag come from App.User, and the role service does the tree and
 * permission work, with each result returned as JSON.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using DORDEBEXWCS_Core;
using DORDEBEXWCS_Core.BaseController;
using DORDEBEXWCS_DTO.System;
using DORDEBEXWCS_ISystemServices;
using FennoFen.Models;
using FennoFen.Models.System;

namespace AlleVel.Controllers.System
{
    [Route("api/Sys_Role")]
    [ApiController]
    public class Sys_RoleController : ApiBaseController<ISys_RoleService, Sys_Role>
    {
        private readonly IHttpContextAccessor _httpContextAccessor;
        public Sys_RoleController(ISys_RoleService service, IHttpContextAccessor httpContextAccessor) : base(service)
        {
            _httpContextAccessor = httpContextAccessor;
        }

        /// <summary>
        /// 获取当前登录用户可分配权限的角色
        /// </summary>
        /// <returns></returns>
        [HttpPost, Route("getUserChildRoles")]
        public IActionResult GetUserChildRoles()
        {
            // Super admins receive the service's child list unchanged.
            int roleId = App.User.RoleId;
            var nodes = Service.GetAllChildren(roleId);

            if (App.User.IsSuperAdmin)
            {
                return Json(WebResponseContent.Instance.OK(data: nodes));
            }

            //获取当前登录角色对应的树节点
            var temp = nodes.Where(x => x.Id == roleId).Select(s => new RoleNodes { Id = s.Id, ParentId = 0, RoleName = s.RoleName }).ToList();
            // For other users, each node whose Id equals their own role is copied with ParentId 0
            // and appended, so that role can serve as a root above its children. If the list has
            // no such node, nothing is appended.
            nodes.AddRange(temp);
            //返回非管理员能分配的角色
            return Json(WebResponseContent.Instance.OK(data: nodes));
        }

        /// <summary>
        /// 获取当前登录用户所拥有的权限权限
        /// </summary>
        /// <returns></returns>
        [HttpPost, Route("getCurrentTreePermission")]
        public IActionResult GetCurrentTreePermission()
        {
            return Json(Service.GetCurrentTreePermission());
        }

        /// <summary>
        /// 获取指定角色所拥有的权限权限
        /// </summary>
        /// <returns></returns>
        [HttpPost, Route("getUserTreePermission")]
        public IActionResult GetUserTreePermission(int roleId)
        {
            // roleId has no source attribute, so under ApiController it is bound from the query
            // string.
            return Json(Service.GetUserTreePermission(roleId));
        }

        /// <summary>
        /// 保存角色的菜单按钮权限
        /// </summary>
        /// <param name="userPermissions"></param>
        /// <returns></returns>
        [HttpPost, Route("savePermission")]
        public IActionResult SavePermission([FromBody] List<UserPermissionDTO> userPermissions, int roleId)
        {
            // The permission list is read from the JSON body, while roleId is read from the query
            // string.
            return Json(Service.SavePermission(userPermissions, roleId));
        }

    }
}
