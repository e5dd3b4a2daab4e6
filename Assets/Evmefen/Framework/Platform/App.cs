/*
 * Exposes the application identifier and version and opens URLs through Unity. The version is
 * parsed once into major, minor and patch numbers when the type is first used.
 */
using Evmefen.Shared.Entities;
using UnityEngine;

namespace Evmefen.Framework.Platform
{
    public class App : IApp
    {
        public static readonly EvmefenVersion CurrentVersion = CreateEvmefenVersion(UnityEngine.Application.version);

        public string GetBundleIdentifier()
        {
            return UnityEngine.Application.identifier;
        }

        public EvmefenVersion GetVersion()
        {
            return CurrentVersion;
        }

        public void OpenUrl(string url)
        {
            UnityEngine.Application.OpenURL(url);
        }

        private static EvmefenVersion CreateEvmefenVersion(string version)
        {
            var major = int.Parse(version.Split('.')[0]);
            var minor = int.Parse(version.Split('.')[1]);
            var patch = int.Parse(version.Split('.')[2]);

            return new EvmefenVersion(major, minor, patch);
        }
    }
}
