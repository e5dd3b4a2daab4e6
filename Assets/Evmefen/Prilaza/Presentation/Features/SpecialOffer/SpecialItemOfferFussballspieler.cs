/*
 * Fills a special offer's player card with localised age and talent labels and values, a header
 * and the player's strength. Position and rarity visuals come from three configs that each receive
 * data from the offer's player. Init needs offer.Entity.Fussballspieler to be set, and the offer
 * controller creates this card only when that player is non-null.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Prilaza.Presentation.Generic.Configs;
using Evmefen.Prilaza.Presentation.Generic.FussballspielerCard;
using Evmefen.Prilaza.Presentation.Loca.Vars;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.SpecialOffer
{
    public class SpecialItemOfferFussballspieler : MonoBehaviour
    { 
        public Text HeadLabel;
        public Text AgeLabel;
        public Text AgeValue;
        public Text TalentLabel;
        public Text TalentValue;
        public Text SpielerStaerkeValue;
        public FussballspielerPositionTypConfig PositionTypConfig;
        public GenericRarityImageConfig ImageRarity;
        public GenericRarityTextLabelsConfig TextRarity;
        
        public void Init(SpecialOfferWrapper offer)
        {
            var fussballspieler = offer.Entity.Fussballspieler;
            var age = IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_SPIELERDETAILS_ALTER_");
            var talent = IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_SPIELERDETAILS_TALENT_");
            AgeLabel.text = age;
            AgeValue.text = fussballspieler.Alter.ToIntLocaVar().GetValue();
            TalentLabel.text = talent;
            TalentValue.text = fussballspieler.Talent.ToTalentLocaVar().GetValue();
            HeadLabel.text = IoC.Get<ILoca>().Get("_INTERFACE_SPECIALOFFER_NEWPLAYER_");
            // Adding string.Empty turns the strength into text with default formatting, not
            // through a loca var like the other values.
            SpielerStaerkeValue.text = fussballspieler.Spielerstaerke + string.Empty;
            // The position config receives only the position, while both rarity configs receive
            // the whole player.
            PositionTypConfig.Init(fussballspieler.Position);
            ImageRarity.Init(fussballspieler);
            TextRarity.Init(fussballspieler);
        }
    }
}
