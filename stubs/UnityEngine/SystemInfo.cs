// Stand-in for Unity's SystemInfo: a stable device id per machine and user.
namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            get { return System.Environment.MachineName.ToLowerInvariant() + "-" + System.Environment.UserName.ToLowerInvariant(); }
        }
    }
}
