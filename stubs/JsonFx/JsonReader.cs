// Stand-in for JsonFx (JsonFx.Json): reading JSON, with the work handed to System.Text.Json.
using System;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace JsonFx.Json
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class JsonIgnoreAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class JsonNameAttribute : Attribute
    {
        public JsonNameAttribute(string name) { Name = name; }

        public string Name { get; }
    }

    public static class JsonReader
    {
        private static readonly JsonSerializerOptions s_options = new JsonSerializerOptions
        {
            IncludeFields = true,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { ApplyAttributes } },
        };

        /// <summary>JsonIgnore skips a member, JsonName renames it.</summary>
        private static void ApplyAttributes(JsonTypeInfo info)
        {
            foreach (var property in info.Properties.ToList())
            {
                var member = property.AttributeProvider as MemberInfo;
                if (member?.GetCustomAttribute<JsonIgnoreAttribute>() != null) info.Properties.Remove(property);
                else if (member?.GetCustomAttribute<JsonNameAttribute>() is JsonNameAttribute name) property.Name = name.Name;
            }
        }

        public static T Deserialize<T>(string value) { return JsonSerializer.Deserialize<T>(value, s_options); }
    }
}
