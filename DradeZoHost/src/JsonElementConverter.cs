/*
 * Lets Newtonsoft.Json write System.Text.Json JsonElement values by emitting their raw JSON text
 * unchanged. The converter is write-only: CanRead being false keeps Newtonsoft from calling
 * ReadJson, which throws.
 */
using System;
using System.Text.Json;
using Newtonsoft.Json;

namespace DradeZo.Host
{
    /// <summary>
    /// 接口结果中 System.Text.Json 读出的值（如内容的扩展字段）按其 JSON 原样输出
    /// </summary>
    public class JsonElementConverter : Newtonsoft.Json.JsonConverter<JsonElement>
    {
        public override void WriteJson(JsonWriter writer, JsonElement value, Newtonsoft.Json.JsonSerializer serializer)
        {
            writer.WriteRawValue(value.GetRawText());
        }

        public override JsonElement ReadJson(JsonReader reader, Type objectType, JsonElement existingValue, bool hasExistingValue, Newtonsoft.Json.JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        public override bool CanRead => false;
    }
}
