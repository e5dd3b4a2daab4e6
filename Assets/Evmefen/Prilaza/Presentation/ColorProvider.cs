/*
 * Serves as the scene-wide colour palette for the football management UI. Colours are set as
 * public fields in the Unity inspector, and lookup methods map game enums (rarity, team part,
 * know-how, talent, position) or signed numbers to one of those fields. Callers reach it through
 * the static Instance of its singleton base class, and several methods also read their colours
 * back through that same Instance. ColorizeText and Col2String turn a Color into a Unity rich-text
 * colour tag, while TextColors and TalentTextDictionary hold serialized lookup tables. No method
 * here assigns a field, so the palette only changes through serialized data.
 */
using System;
using System.Collections.Generic;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Presentation.Loca;
using Evmefen.Prilaza.Presentation.SerializableDictionaries;
using Evmefen.Shared.Enums;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation
{
    /// <summary>
    /// Fields with an initializer start from that colour. Fields without one start as Color's
    /// default, with all four channels zero, until the inspector sets them, so a lookup that
    /// returns an unset field yields a fully transparent black.
    /// </summary>
    public class ColorProvider : SingletonMonoBehaviour<ColorProvider>
    {
        //Kartenfarben
        public Color WhiteCard = Color.white;
        public Color GreyCard = Color.white;
        public Color GreenCard = Color.white;
        public Color BrightGreenCard = Color.white;
        public Color BlueCard = Color.white;
        public Color BrightBlueCard = Color.white;
        public Color PurpleCard = Color.white;
        public Color OrangeCard = Color.white;
        public Color RedCard = Color.white;
        //Bg Kartenfarben
        public Color WhiteBg = Color.white;
        public Color GreyBg = Color.white;
        public Color GreenBg = Color.white;
        public Color BlueBg = Color.white;
        public Color PurpleBg = Color.white;
        public Color OrangeBg = Color.white;
        public Color RedBg = Color.white;
        //Know-How Farben
        public Color KraftKnowHowColor = Color.red;
        public Color TechnikKnowHowColor = Color.blue;
        public Color PsychologieKnowHowColor = Color.green;
        public Color KraftKnowHowGlowColor = Color.red;
        public Color TechnikKnowHowGlowColor = Color.blue;
        public Color PsychologieKnowHowGlowColor = Color.green;
        public Color DefaultKnowHowColor = Color.white;
        //Training
        public Color TrainingSuccessColor = Color.green;
        public Color TrainingFailColor = Color.yellow;
        //Sonstiges
        public Color FluffText = Color.blue;
        public Color GewonneneSpieleMainUi = Color.blue;
        public Color Clublevel = Color.blue;
        public Color KaderlimitReached = Color.red;

        //Rote Bestrafung
        public Color RedPenaltyCard;
        public Color RedPenaltyCardBorder;
        public Color RedPenaltyCardShadow;
        //Gelbe Bestrafung
        public Color YellowPenaltyCard;
        public Color YellowPenaltyCardBorder;
        public Color YellowPenaltyCardShadow;

        //Ereignis Heimtor
        public Color EreignisHeimTor;
        public Color EreignisHeimTorBorder;
        public Color EreignisHeimTorShadow;

        //Ereignis Auswärtstor
        public Color EreignissAuswaertsTor;
        public Color EreignissAuswaertsTorBorder;
        public Color EreignissAuswaertsTorShadow;

        //Freundschaftsspieletabelleneintrag bg      
        public Color FreundschaftsSpieleTabelleEntryBg;
        //Freundschaftsspieletabelle Position color
        public Color FirstPositionFreundschaftsSpieleTabelle;
        public Color SecondPositionFreundschaftsSpieleTabelle;
        public Color ThirdPositionFreundschaftsSpieleTabelle;
    
        //TopBar
        public Color FameTextColorOnUpdating;

        //Spielerlisten Tabs
        public Color TabActiveText;
        public Color TabActiveTextOutline;
        public Color TabInactiveText;
        public Color TabInactiveTextOutline;
        
        //Positionsfarben
        public Color TowartPosition;
        public Color VerteidigerPosition;
        public Color MittelfeldPosition;
        public Color StuermerPosition;


        //Kartenraritäten
        public Color GewoehnlichColor;
        public Color NormalColor;
        public Color UngewoehnlichColor;
        public Color SeltenColor;
        public Color EpischColor;
        public Color LegendaerColor;

        //Spielbericht
        public Color HeimTextSpielbericht;
        public Color AuswaertsTextSpielbericht;

        //Orangenbaumenü
        public Color DisabledBaumenuGebaeude;

        //Spielerstärke
        public Color SpielerStaerkeRed;
        public Color SpielerStaerkeBlue;
        public Color SpielerStaerkeGreen;

        //Spielbericht
        public Color SpielberichtBuffedText;
        public Color SpielberichtBuffedOutline;
        public Color SpielberichtBuffedShadow;
        public Color SpielberichtMalusText;
        public Color SpielberichtMalusOutline;
        public Color SpielberichtMalusShadow;
        public Color SpielberichtNormalText;
        public Color SpielberichtNormalShadow;
        public Color SpielberichtNormalOutline;

        //Ligatabelle
        public Color LigaTabelleAufstiegsplatzDark;
        public Color LigaTabelleAufstiegsplatzDarkBgElement;
        public Color LigaTabelleAufstiegsplatzBright;
        public Color LigaTabelleAufstiegsplatzBrightBgElement;
        public Color LigaTabelleAbstiegsplatzDark;
        public Color LigaTabelleAbstiegsplatzDarkBgElement;
        public Color LigaTabelleAbstiegsplatzBright;
        public Color LigaTabelleAbstiegsplatzBrightBgElement;
        public Color LigaTabelleErhaltplatzDark;
        public Color LigaTabelleErhaltplatzDarkBgElement;
        public Color LigaTabelleErhaltplatzBright;
        public Color LigaTabelleErhaltplatzBrightBgElement;
        
        //Talentfarben
        public Color TalentBackgroundWenig;
        public Color TalentBackgroundMittel;
        public Color TalentBackgroundGross;
        public Color TalentBackgroundSehrGross;
        public Color TalentBackgroundRiesig;
        public Color TalentBackgroundDefault;

        //Weltpokalfarben
        public Color WeltpokalVerlaufOddColor;
        public Color WeltpokalVerlaufEvenColor;


        /// <summary>
        /// Key-to-colour table edited in the inspector; GetTextColors hands it out typed as
        /// Dictionary&lt;string, Color&gt; for lookups by string key.
        /// </summary>
        [SerializeField]
        public TextColorDictionary TextColors = new TextColorDictionary();

        public TalentTextDictionary TalentTextDictionary;

        /// <summary>
        /// Maps each of the six rarity steps to its own colour field, and any other value falls
        /// back to GewoehnlichColor. GetKategorie resolves rarity categories through this method.
        /// </summary>
        public Color GetRaritaet(Raritaetsstufe rarity, bool isBg)
        {
            switch (rarity)
            {
                case Raritaetsstufe.Gewoehnlich:
                    return GewoehnlichColor;
                case Raritaetsstufe.Normal:
                    return NormalColor;
                case Raritaetsstufe.Ungewoehnlich:
                    return UngewoehnlichColor;
                case Raritaetsstufe.Selten:
                    return SeltenColor;
                case Raritaetsstufe.Episch:
                    return EpischColor;
                case Raritaetsstufe.Legendaer:
                    return LegendaerColor;
                default:
                    return GewoehnlichColor;
            }
        }
        /// <summary>
        /// Wraps text in a rich-text colour tag built by Col2String, so ColorizeText(Color.red,
        /// "Tor") returns "&lt;color=#ff0000ff&gt;Tor&lt;/color&gt;". The text is inserted as is,
        /// so any tags it already contains stay active inside the new one.
        /// </summary>
        public string ColorizeText(Color color, string text)
        {
            return String.Format("<color=#{1}>{0}</color>", text, Col2String(color));
        }

        /// <summary>
        /// Foreground colours come from the Card fields and background colours from the Bg fields,
        /// with Abwehr pairing BlueBg against BrightBlueCard rather than BlueCard. Any
        /// Mannschaftsteil value outside the four cases returns WhiteCard whatever isBg is.
        /// Together with GetMannschaftsteil in PrilazaExtensions, a position can be turned into a
        /// team part and then into a card colour.
        /// </summary>
        public Color GetMannschaftsteilColor(Mannschaftsteil type, bool isBg)
        {
            switch (type)
            {
                case Mannschaftsteil.Tor:
                    return isBg ? OrangeBg : OrangeCard;
                case Mannschaftsteil.Abwehr:
                    return isBg ? BlueBg : BrightBlueCard;
                case Mannschaftsteil.Mittelfeld:
                    return isBg ? GreenBg : GreenCard;
                case Mannschaftsteil.Sturm:
                    return isBg ? RedBg : RedCard;
            }
            return WhiteCard;
        }

        /// <summary>
        /// Unknown know-how values fall to DefaultKnowHowColor. GetKnowHowGlow below uses the same
        /// mapping with the glow fields and shares the same default.
        /// </summary>
        public Color GetKnowHow(KnowHow knowHow)
        {
            switch (knowHow)
            {
                case KnowHow.Kraft:
                    return KraftKnowHowColor;
                case KnowHow.Technik:
                    return TechnikKnowHowColor;
                case KnowHow.Psychologie:
                    return PsychologieKnowHowColor;
                default:
                    return DefaultKnowHowColor;
            }
        }

        public Color GetKnowHowGlow(KnowHow knowHow)
        {
            switch (knowHow)
            {
                case KnowHow.Kraft:
                    return KraftKnowHowGlowColor;
                case KnowHow.Technik:
                    return TechnikKnowHowGlowColor;
                case KnowHow.Psychologie:
                    return PsychologieKnowHowGlowColor;
                default:
                    return DefaultKnowHowColor;
            }
        }

        public Color GetKnowHowDefault()
        {
            return DefaultKnowHowColor;
        }

        public Dictionary<string, Color> GetTextColors()
        {
            return TextColors;
        }

        /// <summary>
        /// True gives TrainingSuccessColor and false gives TrainingFailColor; there is no third
        /// state.
        /// </summary>
        public Color GetTrainingSuccessColor(bool willFinish)
        {
            if (willFinish)
            {
                return TrainingSuccessColor;
            }

            return TrainingFailColor;
        }

        /// <summary>
        /// Only categories of type Raritaetsstufe are handled: their EnumValue is cast to
        /// Raritaetsstufe and resolved by GetRaritaet. Every other type throws
        /// ArgumentOutOfRangeException, so callers must check the type first or catch the
        /// exception.
        /// </summary>
        public Color GetKategorie(Kategorie kategorie, bool isBackground)
        {
            switch (kategorie.Type)
            {
                case KategorieType.Raritaetsstufe:
                    return GetRaritaet((Raritaetsstufe)kategorie.EnumValue, isBackground);
                default: throw new ArgumentOutOfRangeException(String.Format("Type of {0} is not supported by the Colorprovider", kategorie.Type));
            }
        }

        /// <summary>
        /// Position is 1-based: 1, 2 and 3 get the three podium colours. Every other value,
        /// including 0, negatives and 4 upward, gets opaque Color.black.
        /// </summary>
        public Color GetFreunfschaftsSpieleTabellePositionColor(int position)
        {
            if (position == 1)
            {
                return FirstPositionFreundschaftsSpieleTabelle;
            }
            if (position == 2)
            {
                return SecondPositionFreundschaftsSpieleTabelle;
            }
            if (position == 3)
            {
                return ThirdPositionFreundschaftsSpieleTabelle;
            }

            return Color.black;
        }

        /// <summary>
        /// Talent reuses the rarity palette shifted by one step: Wenig shows NormalColor, Mittel
        /// shows UngewoehnlichColor, and so on up to Riesig with LegendaerColor. GewoehnlichColor
        /// therefore never appears here, and unknown values also get NormalColor.
        /// </summary>
        public Color GetTalent(FussballspielerTalentStufe talent)
        {
            switch (talent)
            {
                case FussballspielerTalentStufe.Wenig:
                    return NormalColor;
                case FussballspielerTalentStufe.Mittel:
                    return UngewoehnlichColor;
                case FussballspielerTalentStufe.Gross:
                    return SeltenColor;
                case FussballspielerTalentStufe.SehrGross:
                    return EpischColor;
                case FussballspielerTalentStufe.Riesig:
                    return LegendaerColor;
                default:
                    return NormalColor;
            }
        }

        /// <summary>
        /// Background counterpart to GetTalent that draws from the separate TalentBackground
        /// fields. Values outside the five steps get TalentBackgroundDefault.
        /// </summary>
        public Color GetFussballspielerBackgroundColor(FussballspielerTalentStufe talent)
        {
            switch (talent)
            {
                case FussballspielerTalentStufe.Wenig:
                    return TalentBackgroundWenig;
                case FussballspielerTalentStufe.Mittel:
                    return TalentBackgroundMittel;
                case FussballspielerTalentStufe.Gross:
                    return TalentBackgroundGross;
                case FussballspielerTalentStufe.SehrGross:
                    return TalentBackgroundSehrGross;
                case FussballspielerTalentStufe.Riesig:
                    return TalentBackgroundRiesig;
                default:
                    return TalentBackgroundDefault;
            }
        }

        /// <summary>
        /// Groups individual positions into keeper, defence, midfield and attack, using the same
        /// grouping as the lists in PrilazaExtensions. A position outside those groups logs a
        /// warning and still returns StuermerPosition.
        /// </summary>
        public Color GetGroupedFussballspielerPosition(Fussballspielerposition position)
        {
            switch (position)
            {
                case Fussballspielerposition.TW:
                    return TowartPosition;
                case Fussballspielerposition.LA:
                case Fussballspielerposition.LI:
                case Fussballspielerposition.RA:
                case Fussballspielerposition.RI:
                    return VerteidigerPosition;
                case Fussballspielerposition.DM:
                case Fussballspielerposition.ZM:
                case Fussballspielerposition.LM:
                case Fussballspielerposition.RM:
                case Fussballspielerposition.OM:
                    return MittelfeldPosition;
                case Fussballspielerposition.SS:
                case Fussballspielerposition.HS:
                case Fussballspielerposition.RS:
                case Fussballspielerposition.LS:
                case Fussballspielerposition.MS:
                    return StuermerPosition;
                default:
                    Debug.LogWarning($"Position {position} doenst have a valid groupcolor");
                    return StuermerPosition;
            }
        }

        /// <summary>
        /// Colours by sign only: a delta of +3 gives GreenCard, -2 gives SpielerStaerkeRed, and 0
        /// keeps the initial Color.white. Both colours are read through the singleton's Instance
        /// rather than through this object.
        /// </summary>
        public Color GetStaerkeDeltaColor(int staerkeDelta)
        {
            var statusColor = Color.white;
            if (staerkeDelta > 0)
                statusColor = ColorProvider.Instance.GreenCard;
            else if (staerkeDelta < 0)
            {
                statusColor = ColorProvider.Instance.SpielerStaerkeRed;
            }
            return statusColor;
        }

        /// <summary>
        /// Applies the same sign rule as GetStaerkeDeltaColor to a buff value: positive gives
        /// GreenCard, negative gives SpielerStaerkeRed, and zero gives white.
        /// </summary>
        public Color GetTotalBuffColor(int buff)
        {
            var statusColor = Color.white;
            if (buff > 0)
                statusColor = ColorProvider.Instance.GreenCard;
            else if (buff < 0)
            {
                statusColor = ColorProvider.Instance.SpielerStaerkeRed;
            }
            return statusColor;
        }

        /// <summary>
        /// Returns a new three-element array in the order text, outline, shadow. Negative frische
        /// gives the Malus set, positive gives the Buffed set, and zero gives the normal text and
        /// shadow with GreyCard in the outline slot. Changing that order changes which colour lands
        /// in which slot for every caller.
        /// </summary>
        public Color[] GreenRedWhiteTextLabel(int frische)
        {
            var statusColor = new[]
            {
                ColorProvider.Instance.SpielberichtNormalText, ColorProvider.Instance.GreyCard, ColorProvider.Instance.SpielberichtNormalShadow
            };
            if (frische < 0)
            {
                return new[]
                {
                    ColorProvider.Instance.SpielberichtMalusText, ColorProvider.Instance.SpielberichtMalusOutline, ColorProvider.Instance.SpielberichtMalusShadow
                };
            }
            if (frische > 0)
            {
                return new[]
                {
                    ColorProvider.Instance.SpielberichtBuffedText, ColorProvider.Instance.SpielberichtBuffedOutline, ColorProvider.Instance.SpielberichtBuffedShadow
                };
            }
            return statusColor;
        }

        /// <summary>
        /// Builds the eight-digit hex used after '#' in rich text. Each of r, g and b is scaled
        /// from 0..1 to 0..255, truncated toward zero and printed as two lowercase hex digits, and
        /// alpha is always written as ff whatever col.a is. For example, r = 0.5 gives (int)127.5 =
        /// 127, printed as 7f.
        /// </summary>
        private String Col2String(Color col)
        {
            return String.Format("{0:x2}{1:x2}{2:x2}ff", (int)(col.r * 255), (int)(col.g * 255), (int)(col.b * 255));
        }
    }


}
