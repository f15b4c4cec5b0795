// Stand-in for the PlayFab SDK's PlayFab.Json.JsonConvert: hands on to System.Text.Json
// (public fields included, property names matched case-insensitively).
using System.Text.Json;

namespace PlayFab.Json
{
    public static class JsonConvert
    {
        internal static readonly JsonSerializerOptions Options = new JsonSerializerOptions
        {
            IncludeFields = true,
            PropertyNameCaseInsensitive = true
        };

        public static T DeserializeObject<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, Options);
        }
    }
}
