// Stand-in for Unity's AndroidJavaClass: a Java class reached through AndroidJavaObject (calls do nothing).
namespace UnityEngine
{
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
