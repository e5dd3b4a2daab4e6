// Stand-in for Unity IAP's ProductDefinition (UnityEngine.Purchasing), a plain stand-in.
namespace UnityEngine.Purchasing
{
    public class ProductDefinition
    {
        internal ProductDefinition(string id)
        {
            this.id = id;
        }

        public string id { get; private set; }

        public string storeSpecificId
        {
            get { return id; }
        }
    }
}
