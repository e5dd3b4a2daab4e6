/*
 * Marker contract for the event system that serves a scene.
 */
namespace Evmefen.Framework.Platform.EventSystem
{
    public interface ISceneEventSystem : IEventSystem
    {
    }
}
