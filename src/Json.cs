using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;

namespace TorviTor
{
    /// <summary>
    /// Writes DataContract types, such as TtResult and the WMI wrappers, as JSON. ToJson is an
    /// extension method, so it serves both JsonSerializer.ToJson(value) and value.ToJson().
    /// </summary>
    public static class JsonSerializer
    {
        public static string ToJson<T>(this T value)
        {
            using (var stream = new MemoryStream())
            {
                new DataContractJsonSerializer(typeof(T)).WriteObject(stream, value);
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }
    }

    /// <summary>
    /// Reads JSON into a DataContract type; a KeyValuePair&lt;string,string&gt;[] is written as
    /// [{"key":"name","value":"text"}].
    /// </summary>
    public static class JsonDeserializer
    {
        public static T FromJson<T>(string json)
        {
            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(json)))
            {
                return (T)new DataContractJsonSerializer(typeof(T)).ReadObject(stream);
            }
        }
    }
}
