/*
 * Supplies a CultureInfoWrapper and its two-letter ISO language name, plus a Reset call.
 */
namespace Evmefen.Prilaza.Platform.Loca
{
    public interface ICultureProvider
    {
        CultureInfoWrapper Get();
        
        string GetTwoLetterISOLanguageName();
        
        void Reset();
    }
}
