/*
 * Node contract with identifier and name, plus an error check returning a string.
 */
namespace Evmefen.Shared.NodeEditor
{
    public interface INodeEditor
    {
        string UniqueId { get; }

        string Name { get; }

        string HasError();
    }
}
