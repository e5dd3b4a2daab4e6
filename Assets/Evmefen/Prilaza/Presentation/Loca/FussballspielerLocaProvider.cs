/*
 * Turns team-section and player-position enum values, plus a suspension length, into display text
 * by choosing one fixed localisation key per value and asking the ILoca service for that key's
 * text. Each method resolves ILoca from IoC again on every call and keeps no fields, so callers
 * can use the methods in any order. The methods come in pairs: one set passes keys to Get, and its
 * twin passes the very same keys to GetDefaultLanguageLoca. A key changed in one method therefore
 * has to be changed in its twin as well. Enum values that no case lists fall into each switch's
 * default branch instead of throwing.
 */
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Prilaza.Presentation.Loca.Vars;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Presentation.Loca
{
    public class FussballspielerLocaProvider : IFussballspielerLocaProvider
    {
        /// <summary>
        /// Chooses between two key families: the _MEINTEAM_KADER_HEADER_ key when getLongName is
        /// true, and the _KICKER_KATEGORIE_..._SHORT_ key when it is false. For example, Abwehr
        /// with false yields the text for _INTERFACE_CONTENT_KICKER_KATEGORIE_VERTEIDIGUNG_SHORT_.
        /// </summary>
        public string GetMannschaftsteil(Mannschaftsteil positionType, bool getLongName)
        {
            switch (positionType)
            {
                case Mannschaftsteil.Tor:
                    return getLongName ? IoC.Get<ILoca>().Get("_INTERFACE_UI_MEINTEAM_KADER_HEADER_TOR_") : IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_KICKER_KATEGORIE_TOR_SHORT_");
                case Mannschaftsteil.Abwehr:
                    // The short key for Abwehr is spelled VERTEIDIGUNG rather than ABWEHR, so a
                    // search for the enum name will not find it.
                    return getLongName ? IoC.Get<ILoca>().Get("_INTERFACE_UI_MEINTEAM_KADER_HEADER_ABWEHR_") : IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_KICKER_KATEGORIE_VERTEIDIGUNG_SHORT_");
                case Mannschaftsteil.Mittelfeld:
                    return getLongName ? IoC.Get<ILoca>().Get("_INTERFACE_UI_MEINTEAM_KADER_HEADER_MITTELFELD_") : IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_KICKER_KATEGORIE_MITTELFELD_SHORT_");
                // Every value other than Tor, Abwehr and Mittelfeld lands here, including integers
                // cast to the enum that match no member. All of them get the ANGRIFF/STURM texts,
                // so a new enum member shows those texts until it is given its own case here and
                // in GetMannschaftsteilDefaultLanguage.
                default:
                    return getLongName ? IoC.Get<ILoca>().Get("_INTERFACE_UI_MEINTEAM_KADER_HEADER_ANGRIFF_") : IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_KICKER_KATEGORIE_STURM_SHORT_");
            }
        }

        /// <summary>
        /// Returns the short position label. Each listed position maps to a key ending in its own
        /// code, except RI and LI, which share one key.
        /// </summary>
        public string GetFussballspielerPosition(Fussballspielerposition position)
        {
            switch (position)
            {
                case Fussballspielerposition.TW:
                    return IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_KICKER_POS_TW_");
                // RI falls through to LI's case, so both positions resolve to the single _POS_IV_
                // key and show the same label.
                case Fussballspielerposition.RI:
                case Fussballspielerposition.LI:
                    return IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_KICKER_POS_IV_");
                case Fussballspielerposition.LA:
                    return IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_KICKER_POS_LA_");
                case Fussballspielerposition.RA:
                    return IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_KICKER_POS_RA_");
                case Fussballspielerposition.DM:
                    return IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_KICKER_POS_DM_");
                case Fussballspielerposition.ZM:
                    return IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_KICKER_POS_ZM_");
                case Fussballspielerposition.OM:
                    return IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_KICKER_POS_OM_");
                case Fussballspielerposition.LM:
                    return IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_KICKER_POS_LM_");
                case Fussballspielerposition.RM:
                    return IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_KICKER_POS_RM_");
                case Fussballspielerposition.HS:
                    return IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_KICKER_POS_HS_");
                case Fussballspielerposition.LS:
                    return IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_KICKER_POS_LS_");
                case Fussballspielerposition.MS:
                    return IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_KICKER_POS_MS_");
                case Fussballspielerposition.RS:
                    return IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_KICKER_POS_RS_");
                // Any position not matched above gets the SS key, including undefined numeric
                // values. A new enum member needs a case here and in the three sibling position
                // methods, or all four return the SS texts for it.
                default:
                    return IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_KICKER_POS_SS_");
            }
        }

        /// <summary>
        /// Uses the same case layout as GetFussballspielerPosition but with the _POS_LONG_ keys.
        /// For example, MS yields the text for _INTERFACE_CONTENT_KICKER_POS_LONG_MS_, and RI or LI
        /// yield _POS_LONG_IV_.
        /// </summary>
        public string GetFussballspielerPositionLongName(Fussballspielerposition position)
        {
            switch (position)
            {
                case Fussballspielerposition.TW:
                    return IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_KICKER_POS_LONG_TW_");
                case Fussballspielerposition.RI:
                case Fussballspielerposition.LI:
                    return IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_KICKER_POS_LONG_IV_");
                case Fussballspielerposition.LA:
                    return IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_KICKER_POS_LONG_LA_");
                case Fussballspielerposition.RA:
                    return IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_KICKER_POS_LONG_RA_");
                case Fussballspielerposition.DM:
                    return IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_KICKER_POS_LONG_DM_");
                case Fussballspielerposition.ZM:
                    return IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_KICKER_POS_LONG_ZM_");
                case Fussballspielerposition.OM:
                    return IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_KICKER_POS_LONG_OM_");
                case Fussballspielerposition.LM:
                    return IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_KICKER_POS_LONG_LM_");
                case Fussballspielerposition.RM:
                    return IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_KICKER_POS_LONG_RM_");
                case Fussballspielerposition.HS:
                    return IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_KICKER_POS_LONG_HS_");
                case Fussballspielerposition.LS:
                    return IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_KICKER_POS_LONG_LS_");
                case Fussballspielerposition.MS:
                    return IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_KICKER_POS_LONG_MS_");
                case Fussballspielerposition.RS:
                    return IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_KICKER_POS_LONG_RS_");
                // Unlisted positions fall back to the long SS key, which matches the short
                // fallback in GetFussballspielerPosition.
                default:
                    return IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_KICKER_POS_LONG_SS_");
            }
        }

        /// <summary>
        /// Wraps sperrzeit with ToIntLocaVar and passes it as a variable alongside the
        /// _ROT_GESPERRT_ tooltip key, so where the number appears is decided by the localised
        /// text, not by this code. The value is not range-checked: zero or negative counts reach
        /// the text unchanged.
        /// </summary>
        public string GetGesperrtTooltip(int sperrzeit)
        {
            return IoC.Get<ILoca>().Get("_INTERFACE_TOOLTIP_KICKER_SELECT_ROT_GESPERRT_", sperrzeit.ToIntLocaVar());
        }

        /// <summary>
        /// Mirrors GetFussballspielerPosition key for key, including the shared RI/LI key and the
        /// SS fallback, but sends each key to GetDefaultLanguageLoca instead of Get. Keep both
        /// switches in step when adding or renaming positions.
        /// </summary>
        public string GetFussballspielerPositionDefaultLanguage(Fussballspielerposition position)
        {
            switch (position)
            {
                case Fussballspielerposition.TW:
                    return IoC.Get<ILoca>().GetDefaultLanguageLoca("_INTERFACE_CONTENT_KICKER_POS_TW_");
                case Fussballspielerposition.RI:
                case Fussballspielerposition.LI:
                    return IoC.Get<ILoca>().GetDefaultLanguageLoca("_INTERFACE_CONTENT_KICKER_POS_IV_");
                case Fussballspielerposition.LA:
                    return IoC.Get<ILoca>().GetDefaultLanguageLoca("_INTERFACE_CONTENT_KICKER_POS_LA_");
                case Fussballspielerposition.RA:
                    return IoC.Get<ILoca>().GetDefaultLanguageLoca("_INTERFACE_CONTENT_KICKER_POS_RA_");
                case Fussballspielerposition.DM:
                    return IoC.Get<ILoca>().GetDefaultLanguageLoca("_INTERFACE_CONTENT_KICKER_POS_DM_");
                case Fussballspielerposition.ZM:
                    return IoC.Get<ILoca>().GetDefaultLanguageLoca("_INTERFACE_CONTENT_KICKER_POS_ZM_");
                case Fussballspielerposition.OM:
                    return IoC.Get<ILoca>().GetDefaultLanguageLoca("_INTERFACE_CONTENT_KICKER_POS_OM_");
                case Fussballspielerposition.LM:
                    return IoC.Get<ILoca>().GetDefaultLanguageLoca("_INTERFACE_CONTENT_KICKER_POS_LM_");
                case Fussballspielerposition.RM:
                    return IoC.Get<ILoca>().GetDefaultLanguageLoca("_INTERFACE_CONTENT_KICKER_POS_RM_");
                case Fussballspielerposition.HS:
                    return IoC.Get<ILoca>().GetDefaultLanguageLoca("_INTERFACE_CONTENT_KICKER_POS_HS_");
                case Fussballspielerposition.LS:
                    return IoC.Get<ILoca>().GetDefaultLanguageLoca("_INTERFACE_CONTENT_KICKER_POS_LS_");
                case Fussballspielerposition.MS:
                    return IoC.Get<ILoca>().GetDefaultLanguageLoca("_INTERFACE_CONTENT_KICKER_POS_MS_");
                case Fussballspielerposition.RS:
                    return IoC.Get<ILoca>().GetDefaultLanguageLoca("_INTERFACE_CONTENT_KICKER_POS_RS_");
                default:
                    return IoC.Get<ILoca>().GetDefaultLanguageLoca("_INTERFACE_CONTENT_KICKER_POS_SS_");
            }
        }

        /// <summary>
        /// Mirrors GetFussballspielerPositionLongName case for case with the same _POS_LONG_ keys,
        /// routed through GetDefaultLanguageLoca.
        /// </summary>
        public string GetFussballspielerPositionLongNameDefaultLanguage(Fussballspielerposition position)
        {
            switch (position)
            {
                case Fussballspielerposition.TW:
                    return IoC.Get<ILoca>().GetDefaultLanguageLoca("_INTERFACE_CONTENT_KICKER_POS_LONG_TW_");
                case Fussballspielerposition.RI:
                case Fussballspielerposition.LI:
                    return IoC.Get<ILoca>().GetDefaultLanguageLoca("_INTERFACE_CONTENT_KICKER_POS_LONG_IV_");
                case Fussballspielerposition.LA:
                    return IoC.Get<ILoca>().GetDefaultLanguageLoca("_INTERFACE_CONTENT_KICKER_POS_LONG_LA_");
                case Fussballspielerposition.RA:
                    return IoC.Get<ILoca>().GetDefaultLanguageLoca("_INTERFACE_CONTENT_KICKER_POS_LONG_RA_");
                case Fussballspielerposition.DM:
                    return IoC.Get<ILoca>().GetDefaultLanguageLoca("_INTERFACE_CONTENT_KICKER_POS_LONG_DM_");
                case Fussballspielerposition.ZM:
                    return IoC.Get<ILoca>().GetDefaultLanguageLoca("_INTERFACE_CONTENT_KICKER_POS_LONG_ZM_");
                case Fussballspielerposition.OM:
                    return IoC.Get<ILoca>().GetDefaultLanguageLoca("_INTERFACE_CONTENT_KICKER_POS_LONG_OM_");
                case Fussballspielerposition.LM:
                    return IoC.Get<ILoca>().GetDefaultLanguageLoca("_INTERFACE_CONTENT_KICKER_POS_LONG_LM_");
                case Fussballspielerposition.RM:
                    return IoC.Get<ILoca>().GetDefaultLanguageLoca("_INTERFACE_CONTENT_KICKER_POS_LONG_RM_");
                case Fussballspielerposition.HS:
                    return IoC.Get<ILoca>().GetDefaultLanguageLoca("_INTERFACE_CONTENT_KICKER_POS_LONG_HS_");
                case Fussballspielerposition.LS:
                    return IoC.Get<ILoca>().GetDefaultLanguageLoca("_INTERFACE_CONTENT_KICKER_POS_LONG_LS_");
                case Fussballspielerposition.MS:
                    return IoC.Get<ILoca>().GetDefaultLanguageLoca("_INTERFACE_CONTENT_KICKER_POS_LONG_MS_");
                case Fussballspielerposition.RS:
                    return IoC.Get<ILoca>().GetDefaultLanguageLoca("_INTERFACE_CONTENT_KICKER_POS_LONG_RS_");
                default:
                    return IoC.Get<ILoca>().GetDefaultLanguageLoca("_INTERFACE_CONTENT_KICKER_POS_LONG_SS_");
            }
        }

        /// <summary>
        /// Same branching as GetMannschaftsteil, including the ANGRIFF/STURM default for unlisted
        /// values, but resolved through GetDefaultLanguageLoca. The getLongName flag selects the
        /// header key or the short category key in the same way.
        /// </summary>
        public string GetMannschaftsteilDefaultLanguage(Mannschaftsteil positionType, bool getLongName)
        {
            switch (positionType)
            {
                case Mannschaftsteil.Tor:
                    return getLongName ? IoC.Get<ILoca>().GetDefaultLanguageLoca("_INTERFACE_UI_MEINTEAM_KADER_HEADER_TOR_") : IoC.Get<ILoca>().GetDefaultLanguageLoca("_INTERFACE_CONTENT_KICKER_KATEGORIE_TOR_SHORT_");
                case Mannschaftsteil.Abwehr:
                    return getLongName ? IoC.Get<ILoca>().GetDefaultLanguageLoca("_INTERFACE_UI_MEINTEAM_KADER_HEADER_ABWEHR_") : IoC.Get<ILoca>().GetDefaultLanguageLoca("_INTERFACE_CONTENT_KICKER_KATEGORIE_VERTEIDIGUNG_SHORT_");
                case Mannschaftsteil.Mittelfeld:
                    return getLongName ? IoC.Get<ILoca>().GetDefaultLanguageLoca("_INTERFACE_UI_MEINTEAM_KADER_HEADER_MITTELFELD_") : IoC.Get<ILoca>().GetDefaultLanguageLoca("_INTERFACE_CONTENT_KICKER_KATEGORIE_MITTELFELD_SHORT_");
                default:
                    return getLongName ? IoC.Get<ILoca>().GetDefaultLanguageLoca("_INTERFACE_UI_MEINTEAM_KADER_HEADER_ANGRIFF_") : IoC.Get<ILoca>().GetDefaultLanguageLoca("_INTERFACE_CONTENT_KICKER_KATEGORIE_STURM_SHORT_");
            }
        }

        /// <summary>
        /// Same key and ToIntLocaVar wrapping as GetGesperrtTooltip, passed to
        /// GetDefaultLanguageLoca, so both tooltips take the same number variable.
        /// </summary>
        public string GetGesperrtTooltipDefaultLoca(int sperrzeit)
        {
            return IoC.Get<ILoca>().GetDefaultLanguageLoca("_INTERFACE_TOOLTIP_KICKER_SELECT_ROT_GESPERRT_", sperrzeit.ToIntLocaVar());
        }
    }
}
