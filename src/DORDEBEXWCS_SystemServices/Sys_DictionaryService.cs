/*
 * For each requested dictionary number that is enabled, returns that dictionary's config and its
 * enabled entries as label/value pairs, ordered by OrderNo, in the shape the front end uses.
 */
using DORDEBEXWCS_Core;
using DORDEBEXWCS_DTO.System;
using DORDEBEXWCS_ISystemServices;
using FennoFen.Models;

namespace DORDEBEXWCS_SystemServices
{
    public class Sys_DictionaryService : ServiceBase<Sys_Dictionary>, ISys_DictionaryService
    {
        private readonly IRepository<Sys_DictionaryList> _listDal;

        public Sys_DictionaryService(IRepository<Sys_Dictionary> baseDal, IRepository<Sys_DictionaryList> listDal) : base(baseDal)
        {
            _listDal = listDal;
        }

        public List<VueDictionaryDTO> GetVueDictionary(string[] dicNos)
        {
            // Runs one entry query for each matched dictionary. Label is filled from DicValue and
            // Value from DicName. An empty dicNos array matches nothing and yields an empty list.
            return BaseDal.QueryData(x => x.Enable == 1 && dicNos.Contains(x.DicNo)).Select(x => new VueDictionaryDTO
            {
                DicNo = x.DicNo,
                Config = x.Config,
                Data = _listDal.QueryData(y => y.DicId == x.DicId && y.Enable == 1).OrderBy(y => y.OrderNo).Select(y => new { Label = y.DicValue, Value = y.DicName }).ToList()
            }).ToList();
        }
    }
}
