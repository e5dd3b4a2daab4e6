/*
 * Three members valued 0 to 2: SaisonAbgeschlossen, BelohnungAbgeholt and ZusatzSpielgekauft.
 */
namespace Evmefen.Prilaza.Domain.Repositories.Features.Weltpokal
{
    public enum WeltpokalRepositoryEvents
    {
        SaisonAbgeschlossen,
        BelohnungAbgeholt,
        ZusatzSpielgekauft
    }
}
