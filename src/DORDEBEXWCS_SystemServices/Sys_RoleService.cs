using DORDEBEXWCS_Core;
using DORDEBEXWCS_DTO.System;
using DORDEBEXWCS_ISystemServices;
using FennoFen.Models.System;

namespace DORDEBEXWCS_SystemServices
{
    public class Sys_RoleService : ServiceBase<Sys_Role>, ISys_RoleService
    {
        public Sys_RoleService(IRepository<Sys_Role> baseDal) : base(baseDal) { }

        public List<RoleNodes> GetAllChildren(int roleId) => throw new NotImplementedException();

        public WebResponseContent GetCurrentTreePermission() => throw new NotImplementedException();

        public WebResponseContent GetUserTreePermission(int roleId) => throw new NotImplementedException();

        public WebResponseContent SavePermission(List<UserPermissionDTO> userPermissions, int roleId) => throw new NotImplementedException();
    }
}
