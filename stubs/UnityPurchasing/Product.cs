// Stand-in for Unity IAP's Product (UnityEngine.Purchasing), a plain stand-in: a receipt only after a test-paid purchase.
namespace UnityEngine.Purchasing
{
    public class Product
    {
        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
            metadata = new ProductMetadata();
        }

        public ProductDefinition definition { get; private set; }

        public ProductMetadata metadata { get; private set; }

        /// <summary>
        /// This is always true in the stub, while in Unity it depends on what the store reported
        /// for the product.
        /// </summary>
        public bool availableToPurchase
        {
            get { return true; }
        }

        public string transactionID { get; private set; }

        public string receipt { get; private set; }

        internal void Pay(AppStore store, string transactionId, string payload)
        {
            transactionID = transactionId;
            receipt = string.Format(
                "{{\"Store\":\"{0}\",\"TransactionID\":\"{1}\",\"ProductId\":\"{2}\",\"Payload\":\"{3}\"}}",
                store, transactionId, Escape(definition.storeSpecificId), Escape(payload));
        }

        private static string Escape(string text)
        {
            return (text ?? string.Empty).Replace("\\", "\\\\").Replace("\"", "\\\"");
        }
    }
}
