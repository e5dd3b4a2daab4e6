/*
 * A placeholder value in current-language and default-language forms.
 */
namespace Evmefen.Prilaza.Platform.Loca.Vars
{
    public interface ILocaVar
    {
        string GetValue();
        string GetDefaultLanguageValue();
    }
}
