/*
 * Localizes a ResourceType value by building the key "_RESOURCE_TYPE_<NAME>_" from its upper-cased
 * enum name.
 */
namespace Evmefen.Prilaza.Platform.Loca.Vars
{
    using Evmefen.Shared.Enums;

    public class ResourceTypeLocaVar : BaseLocaVar<ResourceType>
    {
        public ResourceTypeLocaVar(ResourceType value) : base(value)
        {
        }

        protected override string GetValueInternal()
        {
            return this.GetLocaInternal(string.Format("_RESOURCE_TYPE_{0}_", this.value.ToString().ToUpperInvariant()));
        }
    }
}
