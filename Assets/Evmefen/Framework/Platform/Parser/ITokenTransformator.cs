/*
 * Maps the content of one token to a replacement string.
 */
namespace Evmefen.Framework.Platform.Parser
{
    public interface ITokenTransformator
    {
        string Transform(string tokenContent);
    }
}
