/*
 * True when all bits of selected are set in result; 5 with 4 is true, 5 with 6 is false.
 */
namespace Evmefen.Shared
{
    public static class FlagsHelper
    {
        public static bool HasFlag(int result, int selected)
        {
            return (result & selected) == selected;
        }
    }
}
