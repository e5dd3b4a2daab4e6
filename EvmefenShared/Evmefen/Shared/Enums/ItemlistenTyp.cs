/*
 * Item-list kinds. Normal is zero, so it is the default.
 */
namespace Evmefen.Shared.Enums
{
    public enum ItemlistenTyp
    {
        Normal,
        Garantiert,
    }
}
