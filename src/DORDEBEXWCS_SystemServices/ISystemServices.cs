/*
 * Service contracts for system and station entities. Most of them only fix the entity type of the
 * generic CRUD service, while the dictionary, role, station and RGV operation contracts add calls
 * of their own.
 */
using DORDEBEXWCS_Core;
using DORDEBEXWCS_DTO.System;
using FennoFen.Models;
using FennoFen.Models.System;

namespace DORDEBEXWCS_ISystemServices
{
    public interface IAgvStationService : IService<AGVStation> { }

    public interface IDt_PlatformStationService : IService<Dt_PlatformStation> { }

    public interface IEquipmentStatusService : IService<EquipmentStatus> { }

    public interface ISys_DictionaryListService : IService<Sys_DictionaryList> { }

    public interface ISys_RoleAuthService : IService<Sys_RoleAuth> { }

    public interface ISys_DictionaryService : IService<Sys_Dictionary>
    {
        /// <summary>
        /// Takes an array of dictionary numbers and answers with VueDictionaryDTO entries.
        /// </summary>
        List<VueDictionaryDTO> GetVueDictionary(string[] dicNos);
    }

    public interface ISys_RoleService : IService<Sys_Role>
    {
        /// <summary>
        /// Takes a role id and returns RoleNodes, whose ParentId links roles into a tree.
        /// </summary>
        List<RoleNodes> GetAllChildren(int roleId);
        WebResponseContent GetCurrentTreePermission();
        WebResponseContent GetUserTreePermission(int roleId);
        /// <summary>
        /// Saves a list of Id and Actions pairs against one role id.
        /// </summary>
        WebResponseContent SavePermission(List<UserPermissionDTO> userPermissions, int roleId);
    }

    public interface IDt_StationinfoService : IService<Dt_Stationinfo>
    {
        /// <summary>
        /// Takes an untyped parameter; the implementation reads StationCode and Enable from it.
        /// </summary>
        WebResponseContent SetStationEnable(object parm);
    }

    /// <summary>
    /// The CRUD part is typed on the task history entity, while the extra calls drive RGV signals.
    /// In RgvOperationService each of them reads or writes one fixed signal on the RGV named in
    /// MainData.
    /// </summary>
    public interface IRgvOperationService : IService<Dt_Task_hty>
    {
        WebResponseContent WriteInitialization(SaveModel saveModel);
        WebResponseContent WriteRGVmokuai(SaveModel saveModel);
        WebResponseContent ManualmovementRGV(SaveModel saveModel);
        WebResponseContent WriteInReset(SaveModel saveModel);
        WebResponseContent WriteOutReset(SaveModel saveModel);
        WebResponseContent WriteOutbuttonpause(SaveModel saveModel);
        WebResponseContent WriteOuttouchstart(SaveModel saveModel);
        WebResponseContent ReadAlarminformation(SaveModel saveModel);
        WebResponseContent WriteInNormal(SaveModel saveModel);
        WebResponseContent WriteInAbnormal(SaveModel saveModel);
    }
}

namespace DORDEBEXWCS_BasicInfoService
{
    /// <summary>
    /// Declared in its own namespace, apart from the other contracts here.
    /// </summary>
    public interface Idt_needBarcodeService : IService<dt_needBarcode> { }
}
