/*
 * Base for values inserted into localized strings. GetValue and GetDefaultLanguageValue set a flag
 * and then call the subclass's GetValueInternal. GetLocaInternal reads that flag, so nested
 * lookups follow the same language as the outer call.
 */
namespace Evmefen.Prilaza.Platform.Loca.Vars
{
    using Shared.InversionOfControl;

    public abstract class BaseLocaVar<T> : ILocaVar
    {
        protected T value;
        /// <summary>
        /// This flag is reset on every public call, so it reflects only the most recent GetValue or
        /// GetDefaultLanguageValue on this instance.
        /// </summary>
        protected bool isGetDefault = false;

        protected BaseLocaVar(T value)
        {
            this.value = value;
        }

        public ILoca Loca
        {
            get { return IoC.Get<ILoca>(); }
        }

        public string GetValue()
        {
            this.isGetDefault = false;
            return this.GetValueInternal();
        }

        public string GetDefaultLanguageValue()
        {
            this.isGetDefault = true;
            return this.GetValueInternal();
        }

        protected abstract string GetValueInternal();

        /// <summary>
        /// Subclasses use this for nested keys. With the flag set, the lookup skips the selected
        /// language and reads the fallback table.
        /// </summary>
        protected string GetLocaInternal(string key, params ILocaVar[] values)
        {
            if (this.isGetDefault)
            {
                return IoC.Get<ILoca>().GetDefaultLanguageLoca(key, values);
            }

            return IoC.Get<ILoca>().Get(key, values);
        }
    }

    /// <summary>
    /// Adds a second stored value for variables that need two inputs.
    /// </summary>
    public abstract class BaseLocaVar<TValue1, TValue2> : BaseLocaVar<TValue1>
    {
        protected TValue2 value2;

        protected BaseLocaVar(TValue1 value, TValue2 value2) : base(value)
        {
            this.value2 = value2;
        }
    }
}
