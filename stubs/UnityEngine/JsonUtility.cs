// Stand-in for Unity's JsonUtility, handing on to Newtonsoft.Json with Unity's rules: public fields and [SerializeField] private fields.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class JsonUtility
    {
        private static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldsResolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace
        };

        private class FieldsResolver : DefaultContractResolver
        {
            /// <summary>
            /// Fields of custom classes are read and written here whether or not their class has
            /// [Serializable], and dictionaries are written too, while Unity's JsonUtility skips
            /// such fields and does not serialize dictionaries.
            /// </summary>
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                var fields = new List<MemberInfo>();
                for (var t = objectType; t != null && t != typeof(object); t = t.BaseType)
                {
                    fields.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(f => !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))));
                }
                return fields;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var property = base.CreateProperty(member, memberSerialization);
                property.Readable = true;
                property.Writable = true;
                return property;
            }
        }

        public static string ToJson(object obj)
        {
            return ToJson(obj, false);
        }

        public static string ToJson(object obj, bool prettyPrint)
        {
            return obj == null ? "" : JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, settings);
        }

        public static T FromJson<T>(string json)
        {
            return (T)FromJson(json, typeof(T));
        }

        public static object FromJson(string json, Type type)
        {
            // This stub also builds MonoBehaviour and ScriptableObject types here, while Unity's
            // FromJson throws for them and requires FromJsonOverwrite.
            return string.IsNullOrEmpty(json) ? null : JsonConvert.DeserializeObject(json, type, settings);
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            JsonConvert.PopulateObject(json, objectToOverwrite, settings);
        }

        // Stand-in only: a data asset's file, where a reference to another asset (a prefab, a mesh) is that asset's name
        internal static void FromAssetJson(string json, object asset)
        {
            var assetSettings = new JsonSerializerSettings
            {
                ContractResolver = settings.ContractResolver,
                ObjectCreationHandling = ObjectCreationHandling.Replace,
                Converters = { new AssetReferenceConverter() }
            };
            JsonConvert.PopulateObject(json, asset, assetSettings);
        }

        private class AssetReferenceConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType)
            {
                return typeof(Object).IsAssignableFrom(objectType);
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                return reader.TokenType == JsonToken.String ? Resources.Load((string)reader.Value, objectType) : null;
            }

            public override bool CanWrite
            {
                get { return false; }
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                throw new NotSupportedException();
            }
        }
    }
}
