/*
 * Deserializes a JsonElement or a whole JsonDocument into T by turning it back into raw JSON text
 * and parsing that text with default serializer options.
 */
using System.Text.Json;

namespace SyroLix.Common.Helpers
{
    public static class JsonExtensions
    {
        public static T ToObject<T>(this JsonElement element)
        {
            var json = element.GetRawText();
            return JsonSerializer.Deserialize<T>(json);
        }
        
        public static T ToObject<T>(this JsonDocument document)
        {
            var json = document.RootElement.GetRawText();
            return JsonSerializer.Deserialize<T>(json);
        }
    }
}
