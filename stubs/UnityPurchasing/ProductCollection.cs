// Stand-in for Unity IAP's ProductCollection (UnityEngine.Purchasing), a plain stand-in.
using System.Linq;

namespace UnityEngine.Purchasing
{
    public class ProductCollection
    {
        internal ProductCollection(Product[] products)
        {
            all = products;
        }

        public Product[] all { get; private set; }

        public Product WithID(string id)
        {
            return all.FirstOrDefault(x => x.definition.id == id);
        }
    }
}
