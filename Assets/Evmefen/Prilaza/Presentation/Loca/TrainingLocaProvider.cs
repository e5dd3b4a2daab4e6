/*
 * Maps a training item type to its building tooltip text. The flag selects either the
 * default-language lookup or the current-language lookup. Any type without a case throws instead
 * of returning a fallback text.
 */
using System;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Prilaza.Platform.Loca.Vars;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Presentation.Loca
{
    public class TrainingLocaProvider : ITrainingLocaProvider
    {
        public string GetTrainingTyp(TrainingsitemTyp typ, bool defaultLanguage)
        {
            switch (typ)
            {
                // Standard
                case TrainingsitemTyp.Standardtraining:
                    // A true flag uses GetDefaultLanguageLoca with the same key as the
                    // current-language path below it.
                    if (defaultLanguage)
                        return IoC.Get<ILoca>().GetDefaultLanguageLoca("_INTERFACE_BAUMENUE_TOOLTIP_FUNKTION_TRAININGSGEBAEUDE_STANDARDTRAINING_");

                    return IoC.Get<ILoca>().Get("_INTERFACE_BAUMENUE_TOOLTIP_FUNKTION_TRAININGSGEBAEUDE_STANDARDTRAINING_");

                // Faehigkeit
                case TrainingsitemTyp.Faehigkeitstraining:
                    if (defaultLanguage)
                        return IoC.Get<ILoca>().GetDefaultLanguageLoca("_INTERFACE_BAUMENUE_TOOLTIP_FUNKTION_TRAININGSGEBAEUDE_FAEHIGKEITSTRAINING_");

                    return IoC.Get<ILoca>().Get("_INTERFACE_BAUMENUE_TOOLTIP_FUNKTION_TRAININGSGEBAEUDE_FAEHIGKEITSTRAINING_");

                // Kondition
                case TrainingsitemTyp.Konditionstraining:
                    if (defaultLanguage)
                        return IoC.Get<ILoca>().GetDefaultLanguageLoca("_INTERFACE_BAUMENUE_TOOLTIP_FUNKTION_TRAININGSGEBAEUDE_KONDITIONSTRAINING_");

                    return IoC.Get<ILoca>().Get("_INTERFACE_BAUMENUE_TOOLTIP_FUNKTION_TRAININGSGEBAEUDE_KONDITIONSTRAINING_");

                // Regeneration
                case TrainingsitemTyp.Erholung:
                    if (defaultLanguage)
                        return IoC.Get<ILoca>().GetDefaultLanguageLoca("_INTERFACE_BAUMENUE_TOOLTIP_FUNKTION_TRAININGSGEBAEUDE_ERHOLUNGSTRAINING_");

                    return IoC.Get<ILoca>().Get("_INTERFACE_BAUMENUE_TOOLTIP_FUNKTION_TRAININGSGEBAEUDE_ERHOLUNGSTRAINING_");
            }

            // This is reached by any TrainingsitemTyp without a case above, including integers
            // cast to the enum that match no member.
            throw new ArgumentOutOfRangeException("typ", typ, null);
        }
    }
}
