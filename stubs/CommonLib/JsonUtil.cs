// Stand-in for the maker's CommonLib.JsonUtil, handing on to Newtonsoft.Json.
using Newtonsoft.Json;

namespace CommonLib
{
    public static class JsonUtil
    {
        public static string ObjectToJson(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        public static T JsonToObject<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        public static dynamic JsonToDynamic(string json)
        {
            return JsonConvert.DeserializeObject(json);
        }

        public static string DynamicToJson(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }
    }
}
