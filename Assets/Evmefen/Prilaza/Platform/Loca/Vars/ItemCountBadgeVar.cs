/*
 * Caps a badge count: values above 99 show as "99+".
 */
namespace Evmefen.Prilaza.Platform.Loca.Vars
{
    using Presentation.Loca.Vars;

    public class ItemCountBadgeVar : BaseLocaVar<int>
    {
        private const int Limit = 99;

        public ItemCountBadgeVar(int value) : base(value)
        {
        }

        protected override string GetValueInternal()
        {
            if (this.value > Limit)
            {
                return string.Format("{0}+", Limit);
            }

            // 99 and below go through the ToIntLocaVar extension and its GetValue.
            return this.value.ToIntLocaVar().GetValue();
        }
    }
}
