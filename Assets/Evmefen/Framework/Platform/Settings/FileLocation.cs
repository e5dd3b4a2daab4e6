/*
 * Three file locations, with Default as the zero value.
 */
namespace Evmefen.Framework.Platform.Settings
{
    public enum FileLocation
    {
        Default,
        UserFolder,
        Internet
    }
}
