using DORDEBEXWCS_Core;
using DORDEBEXWCS_ISystemServices;
using FennoFen.Models;

namespace DORDEBEXWCS_SystemServices
{
    public class Dt_StationinfoService : ServiceBase<Dt_Stationinfo>, IDt_StationinfoService
    {
        public Dt_StationinfoService(IRepository<Dt_Stationinfo> baseDal) : base(baseDal) { }

        public WebResponseContent SetStationEnable(object parm) => throw new NotImplementedException();
    }
}
