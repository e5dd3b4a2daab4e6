// Stand-in for Unity's ILocalUser: the signed-in user of a social platform.
namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        string id { get; }

        bool authenticated { get; }
    }
}
