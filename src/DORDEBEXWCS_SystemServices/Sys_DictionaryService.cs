using DORDEBEXWCS_Core;
using DORDEBEXWCS_DTO.System;
using DORDEBEXWCS_ISystemServices;
using FennoFen.Models;

namespace DORDEBEXWCS_SystemServices
{
    public class Sys_DictionaryService : ServiceBase<Sys_Dictionary>, ISys_DictionaryService
    {
        public Sys_DictionaryService(IRepository<Sys_Dictionary> baseDal) : base(baseDal) { }

        public List<VueDictionaryDTO> GetVueDictionary(string[] dicNos)
        {
            throw new NotImplementedException();
        }
    }
}
