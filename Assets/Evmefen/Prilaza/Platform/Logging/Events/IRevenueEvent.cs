/*
 * Revenue event with a product id, a decimal price and a RevenueEvents type, whose one member has
 * value 0.
 */
namespace Evmefen.Prilaza.Platform.Logging.Events
{
    public enum RevenueEvents
    {
        RevenueStorePurchase
    }

    public interface IRevenueEvent
    {
        string ProductId { get; }
        RevenueEvents Type { get; }
        decimal Price { get; }
    }
}
