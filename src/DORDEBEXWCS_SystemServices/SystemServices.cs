/*
 * Thin services that expose the generic ServiceBase operations for several entities. Each one is
 * bound to the repository passed to its constructor and adds no logic of its own.
 */
using DORDEBEXWCS_BasicInfoService;
using DORDEBEXWCS_Core;
using DORDEBEXWCS_ISystemServices;
using FennoFen.Models;
using FennoFen.Models.System;

namespace DORDEBEXWCS_SystemServices
{
    /// <summary>
    /// AGV station rows; TaskService.getAGVStatus also updates their Status through its own
    /// repository.
    /// </summary>
    public class AgvStationService : ServiceBase<AGVStation>, IAgvStationService
    {
        public AgvStationService(IRepository<AGVStation> baseDal) : base(baseDal) { }
    }

    public class Dt_PlatformStationService : ServiceBase<Dt_PlatformStation>, IDt_PlatformStationService
    {
        public Dt_PlatformStationService(IRepository<Dt_PlatformStation> baseDal) : base(baseDal) { }
    }

    /// <summary>
    /// Equipment status rows; TaskService writes these through SaveEquipmentStatus, which keeps one
    /// row per device code.
    /// </summary>
    public class EquipmentStatusService : ServiceBase<EquipmentStatus>, IEquipmentStatusService
    {
        public EquipmentStatusService(IRepository<EquipmentStatus> baseDal) : base(baseDal) { }
    }

    /// <summary>
    /// Dictionary entries; Sys_DictionaryService.GetVueDictionary lists only those with Enable 1,
    /// ordered by OrderNo.
    /// </summary>
    public class Sys_DictionaryListService : ServiceBase<Sys_DictionaryList>, ISys_DictionaryListService
    {
        public Sys_DictionaryListService(IRepository<Sys_DictionaryList> baseDal) : base(baseDal) { }
    }

    /// <summary>
    /// Role permission rows; edits made here do not go through the delete-then-insert replacement
    /// that Sys_RoleService.SavePermission performs.
    /// </summary>
    public class Sys_RoleAuthService : ServiceBase<Sys_RoleAuth>, ISys_RoleAuthService
    {
        public Sys_RoleAuthService(IRepository<Sys_RoleAuth> baseDal) : base(baseDal) { }
    }

    public class dt_needBarcodeService : ServiceBase<dt_needBarcode>, Idt_needBarcodeService
    {
        public dt_needBarcodeService(IRepository<dt_needBarcode> baseDal) : base(baseDal) { }
    }
}
