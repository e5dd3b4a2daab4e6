// Stand-in for Unity IAP's ProductMetadata (UnityEngine.Purchasing), a plain stand-in: no store, so no localized title, text or price.
namespace UnityEngine.Purchasing
{
    public class ProductMetadata
    {
        public string localizedTitle
        {
            get { return string.Empty; }
        }

        public string localizedDescription
        {
            get { return string.Empty; }
        }

        public string localizedPriceString
        {
            get { return string.Empty; }
        }

        public decimal localizedPrice
        {
            get { return 0m; }
        }

        public string isoCurrencyCode
        {
            get { return string.Empty; }
        }
    }
}
