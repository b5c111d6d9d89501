/*
 * Static configuration lookup, which must be assigned at startup, plus JSON and loose conversion
 * helpers.
 */
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace DORDEBEXWCS_Core.Helper
{
    public static class AppSettings
    {
        public static IConfiguration Configuration { get; set; }

        /// <summary>
        /// Returns null instead of throwing when Configuration is unset or the key is missing.
        /// </summary>
        public static string Get(string key) => Configuration?[key];
    }

    public static class UtilConvert
    {
        /// <summary>
        /// Property names become camelCase, so Status is written as status.
        /// </summary>
        public static string Serialize(object value) =>
            JsonConvert.SerializeObject(value, new JsonSerializerSettings { ContractResolver = new CamelCasePropertyNamesContractResolver() });

        /// <summary>
        /// Only text that parses as a boolean true gives true; "1" and null give false.
        /// </summary>
        public static bool ObjToBool(this object value) => bool.TryParse(value?.ToString(), out bool result) && result;

        /// <summary>
        /// Null or non-integer text gives 0: "12" gives 12, "1.5" gives 0.
        /// </summary>
        public static int ObjToInt(this object value) => int.TryParse(value?.ToString(), out int result) ? result : 0;
    }
}
