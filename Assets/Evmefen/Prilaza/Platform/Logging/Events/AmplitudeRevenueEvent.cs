/*
 * Revenue event holding a type and a price. Its product id stays null when the two-argument
 * constructor is used.
 */
using System;

namespace Evmefen.Prilaza.Platform.Logging.Events
{
    public class AmplitudeRevenueEvent : IRevenueEvent
    {
        public AmplitudeRevenueEvent(RevenueEvents type, decimal price)
        {
            Type = type;
            Price = price;
        }

        public AmplitudeRevenueEvent(RevenueEvents type, string productId, decimal price)
            : this(type, price)
        {

            ProductId = productId;
        }

        public String ProductId { get; private set; }

        public RevenueEvents Type { get; private set; }

        public decimal Price { get; private set; }
    }
}
