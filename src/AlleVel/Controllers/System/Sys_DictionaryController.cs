/*
 * Serves dictionary data for a Vue front end by merging three sources in order. Entries come first
 * from the dictionary service, then from the cache under each requested number, and last from
 * entries built in code for numbers named in the "dics" setting. The private GetVueDictionary
 * builds those entries by reflection over enum members and over classes in loaded assemblies. The
 * public action writes each built entry back to the cache, so later requests for it take the cache
 * path instead. Whatever has been merged is returned as JSON, even when a step inside the merge
 * throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DORDEBEXWCS_ISystemServices;
using System.ComponentModel;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using DORDEBEXWCS_Core.BaseController;
using DORDEBEXWCS_Core.Caches;
using DORDEBEXWCS_DTO.System;
using FennoFen.Models;
using DORDEBEXWCS_Core.Helper;
using Path = System.IO.Path;
using DORDEBEXWCS_Common.TaskEnum;
using Newtonsoft.Json;
using System.IO;
using System.Reflection;
using DORDEBEXWCS_Communicator;
using DateTime = System.DateTime;
using DORDEBEXWCS_QuartzJob;
using DORDEBEXWCS_Core.Enums;
using DORDEBEXWCS_DTO.Enum;

namespace AlleVel.Controllers.System
{
    /// <summary>
    /// 数据字典控制器
    /// </summary>
    [Route("api/Sys_Dictionary")]
    [ApiController]
    public class Sys_DictionaryController : ApiBaseController<ISys_DictionaryService, Sys_Dictionary>
    {
        private readonly IHttpContextAccessor _httpContextAccessor;
        /// <summary>
        /// Cache keyed by dictionary number; each value is one VueDictionaryDTO stored as JSON
        /// text.
        /// </summary>
        private readonly ICacheService _cacheService;
        public Sys_DictionaryController(ISys_DictionaryService service, IHttpContextAccessor httpContextAccessor, ICacheService cacheService) : base(service)
        {
            _httpContextAccessor = httpContextAccessor;
            _cacheService = cacheService;
        }

        /// <summary>
        /// 获取Vue所需的字典数据[提供给WMS调用]
        /// </summary>
        /// <param name="dicNos">需要获取的字典编号数组</param>
        /// <returns>返回json格式的字典数据</returns>
        [HttpPost, Route("GetVueDictionary"), AllowAnonymous]
        public IActionResult GetVueDictionary([FromBody] string[] dicNos)
        {
            // The service entries come first, and every later step only appends. A number found
            // both by the service and in the cache therefore appears twice in the result.
            var dic = Service.GetVueDictionary(dicNos);
            // Any exception from here on is swallowed by the empty catch, and the entries appended
            // to dic before the failure are still returned.
            try
            {
                // Records which requested numbers were served from the cache, so the generation
                // step below skips them.
                List<string> cacheDicNos = new List<string>();
                foreach (var diNo in dicNos)
                {
                    // An empty or null cache value counts as a miss, and so does a value that
                    // deserializes to null.
                    string result = _cacheService.Get(diNo);
                    if (!string.IsNullOrEmpty(result))
                    {
                        VueDictionaryDTO dto = JsonConvert.DeserializeObject<VueDictionaryDTO>(result);
                        if (dto != null)
                        {
                            dic.Add(dto);
                            cacheDicNos.Add(diNo);
                        }
                    }
                }

                // A working copy of the request that the configuration loop removes keys from.
                // List.Remove takes out only the first equal element and returns whether it found
                // one, and that result is what marks a configured key as requested.
                List<string> codeList = dicNos.ToList(); 
                // When every requested number was found in the cache, the configuration is never
                // read.
                if (dicNos.Where(x=>!cacheDicNos.Contains(x)).Count() > 0)
                {
                    // "dics" is a comma-separated list of the numbers that have built-in
                    // generators. A missing or empty setting means nothing is generated.
                    var dics = AppSettings.Configuration["dics"];
                    if (!string.IsNullOrEmpty(dics))
                    {
                        List<string> removeList = new List<string>();
                        // Only the keys in "dics" that were requested and not found in the cache
                        // are generated.
                        var useDics = dics.Split(",").ToList();
                        // Worked example: a request for deviceType and taskType, with taskType
                        // cached and dics set to "deviceType, taskType, jobAssembly". deviceType
                        // is removed from the copy and is not cached, so it is queued. taskType is
                        // removed but is cached, so it is skipped. jobAssembly was not requested,
                        // so Remove returns false and it is skipped.
                        foreach (var item in useDics)
                        {
                            // The comparison uses the trimmed key, but the raw entry is queued.
                            // Generation trims it again, while the cache check and add below use
                            // the entry as written in the setting.
                            if (codeList.Remove(item.Trim()) && !cacheDicNos.Contains(item.Trim()))
                                removeList.Add(item);
                        }
                        foreach (var item in removeList)
                        {
                            // Calls the private builder, which returns null for a key with no case
                            // or for a build that threw. Such keys add nothing to the result.
                            var result = GetVueDictionary(item.Trim());
                            if (result != null)
                            {
                                dic.Add(result);
                                // An entry is cached only if the key is absent from the cache and
                                // SaveCache is true. No case in the builder sets SaveCache, so the
                                // DTO's default value decides.
                                if (!_cacheService.Exists(item) && result.SaveCache)
                                {
                                    _cacheService.Add(item, UtilConvert.Serialize(result));
                                }
                            }
                        }
                    }
                }
            }
            catch { }

            return Json(dic);
        }

        /// <summary>
        /// 根据DicNo生成不变的字典数据
        /// </summary>
        /// <param name="key">字典key</param>
        /// <returns>符合Vue格式的字典数据</returns>
        private VueDictionaryDTO GetVueDictionary(string key)
        {
            // Matches the key case-sensitively against a fixed set of cases. An unknown key falls
            // to default and yields null. Any exception also yields null, such as a missing
            // assembly file, a type that fails to load, or an enum whose values cannot unbox to
            // int.
            VueDictionaryDTO result = null;
            try
            {
                switch (key)
                {
                    //设备类型
                    case "deviceType":
                        // Lists every concrete class implementing IDevice in IDevice's own
                        // assembly. Label is the class name, and Value is its Description text, or
                        // the name again when it has none.
                        Type type = typeof(IDevice);
                        var assembly = Assembly.GetAssembly(type);
                        List<Type> values = assembly.GetTypes().Where(x => type.IsAssignableFrom(x) && !x.IsAbstract && !x.IsInterface).ToList();
                        List<object> data = new List<object>();
                        foreach (var value in values)
                        {
                            var dis = value.GetCustomAttribute<DescriptionAttribute>();
                            if (dis != null)
                            { data.Add(new { Label = value.Name, Value = dis.Description }); }
                            else { data.Add(new { Label = value.Name, Value = value.Name }); }
                        }
                        result = new VueDictionaryDTO { DicNo = key, Config = "", Data = data };
                        break;

                    //堆垛机所属作业类
                    case "jobAssembly":
                        // A fixed one-item list naming the task assembly, the same file that the
                        // jobClassName case loads.
                        result = new VueDictionaryDTO { DicNo = key, Config = "", Data = new List<object>
                        {
                            new{ Label = "DORDEBEXWCS_Tasks", Value = "DORDEBEXWCS_Tasks" }
                        } };
                        break;

                    //作业类类名
                    case "jobClassName":
                        type = typeof(Quartz.IJob);
                        // The DLL is loaded by path from the application's base directory. If the
                        // file is absent, LoadFrom throws and the whole key returns null.
                        var basePath = AppContext.BaseDirectory;
                        var path = Path.Combine(basePath, "DORDEBEXWCS_Tasks.dll");
                        var ass = Assembly.LoadFrom(path);
                        values = ass.GetTypes().Where(x => type.IsAssignableFrom(x) && !x.IsAbstract && !x.IsInterface).ToList();
                        // Here Data is a deferred LINQ query that runs only when the DTO is
                        // serialized, while the other cases build lists up front. Label and Value
                        // are both the job class name.
                        result = new VueDictionaryDTO { DicNo = key, Config = "", Data = values.Select(x => new { Label = x.Name, Value = x.Name }) };
                        break;

                    //设备状态
                    case "deviceStatus":
                        List<object> deviceStatus = new List<object>();
                        var deviceStatusType = typeof(DeviceEnum.DeviceStatusEnum);
                        // Cast<int> unboxes each enum value, which works only while the enum's
                        // underlying type is int. Label is the number as text and Value is the
                        // Description: a member with value 2 and no Description gives Label "2",
                        // Value "2".
                        var deviceStatusValues = Enum.GetValues(deviceStatusType).Cast<int>().ToList();
                        foreach (var item in deviceStatusValues)
                        {
                            // The Description attribute sits on the enum field, so the field is
                            // looked up by the member name that ToString returns for the value.
                            var fieldInfo = deviceStatusType.GetField(((DeviceEnum.DeviceStatusEnum)item).ToString());
                            var deviceStatusDic = fieldInfo.GetCustomAttribute<DescriptionAttribute>();
                            if (deviceStatusDic != null)
                            {
                                deviceStatus.Add(new { Label = item.ToString(), Value = deviceStatusDic.Description });
                            }
                            else
                            {
                                deviceStatus.Add(new { Label = item.ToString(), Value = item.ToString() });
                            }
                        }
                        result = new VueDictionaryDTO { DicNo = key, Config = "", Data = deviceStatus };
                        break;

                    // 任务类型
                    case "taskType":
                        // Inbound, outbound and relocation types are joined into one list in that
                        // order. Labels carry no enum prefix, so values shared between these enums
                        // give items with the same Label.
                        List<Object> taskTypes = new List<Object>();
                        var taskTypeValue0 = Enum.GetValues(typeof(TaskInboundTypeEnum)).Cast<int>().ToList();
                        foreach (var item in taskTypeValue0)
                        {
                            var fieldInfo = typeof(TaskInboundTypeEnum).GetField(((TaskInboundTypeEnum)item).ToString());
                            var taskTypeDis = fieldInfo.GetCustomAttribute<DescriptionAttribute>();
                            if (taskTypeDis != null)
                            {
                                taskTypes.Add(new { Label = item.ToString(), Value = taskTypeDis.Description });
                            }
                            else
                            {
                                taskTypes.Add(new { Label = item.ToString(), Value = item.ToString() });
                            }
                        }

                        var taskTypeValue1 = Enum.GetValues(typeof(TaskOutboundTypeEnum)).Cast<int>().ToList();
                        foreach (var item in taskTypeValue1)
                        {
                            var fieldInfo = typeof(TaskOutboundTypeEnum).GetField(((TaskOutboundTypeEnum)item).ToString());
                            var taskTypeDis = fieldInfo.GetCustomAttribute<DescriptionAttribute>();
                            if (taskTypeDis != null)
                            {
                                taskTypes.Add(new { Label = item.ToString(), Value = taskTypeDis.Description });
                            }
                            else
                            {
                                taskTypes.Add(new { Label = item.ToString(), Value = item.ToString() });
                            }
                        }

                        var taskTypeValue2 = Enum.GetValues(typeof(TaskRelocationTypeEnum)).Cast<int>().ToList();
                        foreach (var item in taskTypeValue2)
                        {
                            var fieldInfo = typeof(TaskRelocationTypeEnum).GetField(((TaskRelocationTypeEnum)item).ToString());
                            var taskTypeDis = fieldInfo.GetCustomAttribute<DescriptionAttribute>();
                            if (taskTypeDis != null)
                            {
                                taskTypes.Add(new { Label = item.ToString(), Value = taskTypeDis.Description });
                            }
                            else
                            {
                                taskTypes.Add(new { Label = item.ToString(), Value = item.ToString() });
                            }
                        }

                        result = new VueDictionaryDTO { DicNo = key, Config = "", Data = taskTypes };
                        break;

                    //任务状态
                    case "taskState":
                        // Builds inbound states followed by outbound states in one list, with the
                        // same label and description rule.
                        List<Object> taskState = new List<object>();
                        var taskStateValue0 = Enum.GetValues(typeof(TaskInStatusEnum)).Cast<int>().ToList();
                        foreach (var item in taskStateValue0)
                        {
                            var fieldInfo = typeof(TaskInStatusEnum).GetField(((TaskInStatusEnum)item).ToString());
                            var taskStateDis = fieldInfo.GetCustomAttribute<DescriptionAttribute>();
                            if (taskStateDis != null)
                            {
                                taskState.Add(new { Label = item.ToString(), Value = taskStateDis.Description });
                            }
                            else
                            {
                                taskState.Add(new { Label = item.ToString(), Value = item.ToString() });
                            }
                        }

                        var taskStateValue2 = Enum.GetValues(typeof(TaskOutStatusEnum)).Cast<int>().ToList();
                        foreach (var item in taskStateValue2)
                        {
                            var fieldInfo = typeof(TaskOutStatusEnum).GetField(((TaskOutStatusEnum)item).ToString());
                            var taskStateTypeDis = fieldInfo.GetCustomAttribute<DescriptionAttribute>();
                            if (taskStateTypeDis != null)
                            {
                                taskState.Add(new { Label = item.ToString(), Value = taskStateTypeDis.Description });
                            }
                            else
                            {
                                taskState.Add(new { Label = item.ToString(), Value = item.ToString() });
                            }
                        }

                        result = new VueDictionaryDTO { DicNo = key, Config = "", Data = taskState };
                        break;

                    // 通讯框架类型
                    case "devicePlcType":
                        // Same pattern as deviceType, applied to concrete BaseCommunicator
                        // subclasses in DORDEBEXWCS_Communicator.dll loaded from the base
                        // directory.
                        Type type0 = typeof(BaseCommunicator);
                        var basePath1 = AppContext.BaseDirectory;
                        var path1 = Path.Combine(basePath1, "DORDEBEXWCS_Communicator.dll");
                        var ass1 = Assembly.LoadFrom(path1);
                        values = ass1.GetTypes().Where(x => type0.IsAssignableFrom(x) && !x.IsAbstract && !x.IsInterface).ToList();
                        List<object> disValues = new List<object>();
                        foreach (var value in values)
                        {
                            var dis = value.GetCustomAttribute<DescriptionAttribute>();
                            if (dis != null)
                            { disValues.Add(new { Label = value.Name, Value = dis.Description }); }
                            else { disValues.Add(new { Label = value.Name, Value = value.Name }); }
                        }
                        result = new VueDictionaryDTO { DicNo = key, Config = "", Data = disValues };
                        break;

                    // rgv 任务类型
                    case "rgvtaskTypeEnum":
                        // This case and the two after it each map a single enum with the same
                        // rule: Label is the numeric value and Value is the Description, or the
                        // number when there is no Description.
                        List<Object> rgvTaskTypes = new List<object>();
                        var rgvTaskTypeValues = Enum.GetValues(typeof(RGVTaskTypeEnum)).Cast<int>().ToList();
                        foreach (var item in rgvTaskTypeValues)
                        {
                            var fieldInfo = typeof(RGVTaskTypeEnum).GetField(((RGVTaskTypeEnum)item).ToString());
                            var rgvTaskTypeDis = fieldInfo.GetCustomAttribute<DescriptionAttribute>();
                            if (rgvTaskTypeDis != null)
                            {
                                rgvTaskTypes.Add(new { Label = item.ToString(), Value = rgvTaskTypeDis.Description });
                            }
                            else
                            {
                                rgvTaskTypes.Add(new { Label = item.ToString(), Value = item.ToString() });
                            }
                        }
                        result = new VueDictionaryDTO { DicNo = key, Config = "", Data = rgvTaskTypes };
                        break;

                    // 出入库类型
                    case "inOutType":
                        List<Object> inOutType = new List<Object>();
                        var inOutTypeValue0 = Enum.GetValues(typeof(RouterInOutType)).Cast<int>().ToList();
                        foreach (var item in inOutTypeValue0)
                        {
                            var fieldInfo = typeof(RouterInOutType).GetField(((RouterInOutType)item).ToString());
                            var inOutTypeDis = fieldInfo.GetCustomAttribute<DescriptionAttribute>();
                            if (inOutTypeDis != null)
                            {
                                inOutType.Add(new { Label = item.ToString(), Value = inOutTypeDis.Description });
                            }
                            else
                            {
                                inOutType.Add(new { Label = item.ToString(), Value = item.ToString() });
                            }
                        }

                        result = new VueDictionaryDTO { DicNo = key, Config = "", Data = inOutType };
                        break;
                    // The key must match this capitalization exactly, because switch string
                    // matching is case-sensitive.
                    case "RGVEquipment":
                        List<Object> rgvEquipments = new List<Object>();
                        var rgvEquipmentTypeValue0 = Enum.GetValues(typeof(RGVEquipment)).Cast<int>().ToList();
                        foreach (var item in rgvEquipmentTypeValue0)
                        {
                            var fieldInfo = typeof(RGVEquipment).GetField(((RGVEquipment)item).ToString());
                            var rgvEquipmentDis = fieldInfo.GetCustomAttribute<DescriptionAttribute>();
                            if (rgvEquipmentDis != null)
                            {
                                rgvEquipments.Add(new { Label = item.ToString(), Value = rgvEquipmentDis.Description });
                            }
                            else
                            {
                                rgvEquipments.Add(new { Label = item.ToString(), Value = item.ToString() });
                            }
                        }
                        result = new VueDictionaryDTO { DicNo = key, Config = "", Data = rgvEquipments };
                        break;

                    default: break;
                }
                // Still null when the key matched no case.
                return result;
            }
            catch (Exception) { return null; }
        }
    }
}
