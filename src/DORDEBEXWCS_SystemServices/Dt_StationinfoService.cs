/*
 * Station service that adds one operation: find a station by StationCode in a loose JSON-like
 * parameter, set its Enable value, and save it through the base update, which also stamps the
 * modifier fields.
 */
using DORDEBEXWCS_Core;
using DORDEBEXWCS_Core.Helper;
using DORDEBEXWCS_ISystemServices;
using FennoFen.Models;
using Newtonsoft.Json.Linq;

namespace DORDEBEXWCS_SystemServices
{
    public class Dt_StationinfoService : ServiceBase<Dt_Stationinfo>, IDt_StationinfoService
    {
        public Dt_StationinfoService(IRepository<Dt_Stationinfo> baseDal) : base(baseDal) { }

        public WebResponseContent SetStationEnable(object parm)
        {
            var data = JObject.FromObject(parm);
            // Gives null when the parameter has no StationCode.
            string code = (string)data["StationCode"];
            var station = BaseDal.QueryFirst(x => x.StationCode == code);
            if (station == null)
            {
                return WebResponseContent.Instance.Error($"未找到站点：{code}");
            }
            // A missing or non-numeric Enable becomes 0.
            station.Enable = data["Enable"].ObjToInt();
            return UpdateData(station);
        }
    }
}
