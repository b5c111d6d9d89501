/*
 * Role service: finds a role together with all of its descendants through the ParentId links, and
 * reads and replaces a role's menu permissions. Each permission row holds one menu with its
 * actions joined by commas. GetUserTreePermission splits those actions back into lists, and
 * SavePermission replaces the whole set for a role by deleting its rows before inserting the new
 * ones.
 */
using DORDEBEXWCS_Core;
using DORDEBEXWCS_DTO.System;
using DORDEBEXWCS_ISystemServices;
using FennoFen.Models;
using FennoFen.Models.System;

namespace DORDEBEXWCS_SystemServices
{
    public class Sys_RoleService : ServiceBase<Sys_Role>, ISys_RoleService
    {
        private readonly IRepository<Sys_RoleAuth> _authDal;

        public Sys_RoleService(IRepository<Sys_Role> baseDal, IRepository<Sys_RoleAuth> authDal) : base(baseDal)
        {
            _authDal = authDal;
        }

        public List<RoleNodes> GetAllChildren(int roleId)
        {
            var roles = BaseDal.QueryData();
            var ids = new List<int> { roleId };
            for (int i = 0; i < ids.Count; i++)
            {
                // The list grows while the loop runs, so i also reaches children added in earlier
                // passes, which gives a breadth-first walk; the Contains check stops cycles and
                // duplicates. Example: links 1→2 and 2→3 with roleId 1 give ids [1], then [1,2],
                // then [1,2,3].
                ids.AddRange(roles.Where(x => x.ParentId == ids[i] && !ids.Contains(x.RoleId)).Select(x => x.RoleId).ToList());
            }
            // The starting role is part of the result whenever a row with that id exists.
            return roles.Where(x => ids.Contains(x.RoleId)).Select(x => new RoleNodes { Id = x.RoleId, ParentId = x.ParentId, RoleName = x.RoleName }).ToList();
        }

        /// <summary>
        /// Uses the role id of the current user from App.User.
        /// </summary>
        public WebResponseContent GetCurrentTreePermission() => GetUserTreePermission(App.User.RoleId);

        public WebResponseContent GetUserTreePermission(int roleId)
        {
            // A null AuthValue becomes an empty action list, and empty pieces left by stray commas
            // are dropped.
            var permissions = _authDal.QueryData(x => x.RoleId == roleId).Select(x => new UserPermissionDTO { Id = x.MenuId, Actions = (x.AuthValue ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries).ToList() }).ToList();
            return WebResponseContent.Instance.OK(data: permissions);
        }

        public WebResponseContent SavePermission(List<UserPermissionDTO> userPermissions, int roleId)
        {
            if (BaseDal.QueryById(roleId) == null)
            {
                return WebResponseContent.Instance.Error("角色不存在");
            }
            // The role's old rows are deleted before the new ones are added, so the stored set
            // matches userPermissions exactly; an empty list clears all of the role's permissions.
            foreach (var auth in _authDal.QueryData(x => x.RoleId == roleId))
            {
                _authDal.DeleteData(auth.AuthId);
            }
            foreach (var item in userPermissions)
            {
                // Actions are joined with commas, the same form that GetUserTreePermission splits.
                _authDal.AddData(new Sys_RoleAuth { RoleId = roleId, MenuId = item.Id, AuthValue = string.Join(",", item.Actions), Creater = Operator });
            }
            return WebResponseContent.Instance.OK("保存成功");
        }
    }
}
