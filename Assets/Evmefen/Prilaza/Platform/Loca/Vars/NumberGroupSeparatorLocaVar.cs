/*
 * Formats an int with culture-specific group separators and no decimals. For example, 1234567
 * becomes "1,234,567" in an English culture.
 */
namespace Evmefen.Prilaza.Platform.Loca.Vars
{
    using Shared.InversionOfControl;

    public class NumberGroupSeparatorLocaVar : BaseLocaVar<int>
    {
        public NumberGroupSeparatorLocaVar(int value) : base(value)
        {
        }

        protected override string GetValueInternal()
        {
            var culture = IoC.Get<ICultureProvider>().Get();
            // In default-language mode the fallback language's culture is used; otherwise the
            // selected culture is used.
            return this.value.ToString("N0", this.isGetDefault ? culture.FallbackLanguage : culture.SelectedCulture);
        }
    }
}
