// Stand-in for Unity IAP's ConfigurationBuilder (UnityEngine.Purchasing), a plain stand-in: the store and the products to sell.
using System.Collections.Generic;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing
{
    public class ConfigurationBuilder
    {
        private ConfigurationBuilder(IPurchasingModule module)
        {
            Module = module;
            Products = new List<ProductDefinition>();
        }

        internal IPurchasingModule Module { get; private set; }

        internal List<ProductDefinition> Products { get; private set; }

        /// <summary>
        /// Modules after the first are ignored here, and AddProduct drops the type, while Unity
        /// keeps both.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            return new ConfigurationBuilder(first);
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            Products.RemoveAll(x => x.id == id);
            Products.Add(new ProductDefinition(id));
            return this;
        }
    }
}
