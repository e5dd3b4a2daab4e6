/*
 * Builds the list of categories for a category type from the values of the matching enum. Each
 * call creates new Kategorie objects, one for each enum value, with the enum's int value as
 * EnumValue. Callers such as the item stack repository match items to categories by that value.
 */
using System;
using System.Collections.Generic;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Shared.Enums;

namespace Evmefen.Prilaza.Domain.Repositories.Items
{
    public class KategorieRepository : IKategorieRepository
    {
        #region constructor

        public KategorieRepository()
        {
        }

        #endregion

        #region public methods

        public IList<Kategorie> GetKategorien(KategorieType kategorie)
        {
            //Die Kategirien müssen in chornologischen Reihenfolge angelugt werden
            //für ein Filteer werden Kategoriestränge getrennt (Modell und Itemtype beispielsweise nicht logisch angelegt)
            var result = new List<Kategorie>();
            switch (kategorie)
            {
                case KategorieType.Raritaetsstufe:
                    // Enum.GetValues returns the values sorted by their numeric value, so the list
                    // order follows the enum's numbers, not names.
                    foreach (Raritaetsstufe raritaetsstufe in Enum.GetValues(typeof(Raritaetsstufe)))
                    {
                        result.Add(new Kategorie {Type = KategorieType.Raritaetsstufe, EnumValue = (int) raritaetsstufe});
                    }

                    return result;

                case KategorieType.TrainingsType:
                    foreach (TrainingsitemTyp itemtype in Enum.GetValues(typeof(TrainingsitemTyp)))
                    {
                        result.Add(new Kategorie {Type = KategorieType.TrainingsType, EnumValue = (int) itemtype});
                    }

                    return result;
                default:
                    // Any other category type throws here instead of returning an empty list.
                    throw new ArgumentException(string.Format("The KategorieType {0} is not supported.", kategorie));
            }
        }

        #endregion
    }
}
