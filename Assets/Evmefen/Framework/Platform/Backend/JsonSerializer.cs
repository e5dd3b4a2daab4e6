/*
 * Wraps Json.NET serialization so that errors are logged and turned into fallback values rather
 * than thrown: an empty string when serializing fails, and default(T) when deserializing fails.
 */
using System;
using Newtonsoft.Json;
using Evmefen.Shared.Contract;
using Evmefen.Framework.Platform.Extensions;

namespace Evmefen.Framework.Platform.Backend
{
    public class JsonSerializer : IJSONSerializer
    {
        public string GetJSON<T>(T obj)
        {
            try
            {
                return JsonConvert.SerializeObject(obj);
            }
            catch (Exception e)
            {
                this.LogError(e);
                return string.Empty;
            }
        }

        public T GetObject<T>(string json)
        {
            try
            {
                // AllowNonPublicDefaultConstructor lets Json.NET build types whose parameterless
                // constructor is private or protected.
                return JsonConvert.DeserializeObject<T>(json, new JsonSerializerSettings
                {
                    ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor
                });
            }
            catch (Exception e)
            {
                this.LogError(e);
                return default(T);
            }
        }
    }
}
