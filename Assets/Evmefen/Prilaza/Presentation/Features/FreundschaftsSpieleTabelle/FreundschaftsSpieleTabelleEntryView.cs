/*
 * Fills one leaderboard row from an entry.
 */
using UnityEngine;
using UnityEngine.UI;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Prilaza.Presentation.Loca.Vars;

namespace Evmefen.Prilaza.Presentation.Features.FreundschaftsSpieleTabelle
{
	public class FreundschaftsSpieleTabelleEntryView : MonoBehaviour
	{
		public Image Panel;
		public Text Position;
		public Image Arrow;
		public Text PositionBefore;
		public Text ClubName;
		public Text ClubLevel;
		public Text Fame;

		public Sprite ArrowUpSprite;
		public Sprite ArrowSameSprite;
		public Sprite ArrowDownSprite;


		public void Init(FreundschaftsSpieleTabelleEntry entry)
		{
			// Rows alternate in colour: position 0 is white, position 1 uses the provider's
			// background colour, and so on.
			Panel.color = entry.Position % 2 == 0
				? Color.white
				: SingletonMonoBehaviour<ColorProvider>.Instance.FreundschaftsSpieleTabelleEntryBg;

			Position.color = SingletonMonoBehaviour<ColorProvider>.Instance.GetFreunfschaftsSpieleTabellePositionColor(entry.Position);
			Position.text = IoC.Get<Prilaza.Platform.Loca.ILoca>().Get("_INTERFACE_CONTENT_FRIENDLYTABELLE_POSITION_", entry.Position.ToIntLocaVar());
			// A negative PositionBefore marks a new entry, so the row shows the localised "new"
			// text in place of a number.
			if (entry.PositionBefore < 0)
			{
				PositionBefore.text = IoC.Get<Prilaza.Platform.Loca.ILoca>().Get("_INTERFACE_CONTENT_FRIENDLYTABELLE_LETZTE_POSITION_", IoC.Get<Prilaza.Platform.Loca.ILoca>().Get("_INTERFACE_CONTENT_FRIENDLYTABELLE_POSITION_NEW_").ToStringLocaVar());
			}
			else
			{
				PositionBefore.text = IoC.Get<Prilaza.Platform.Loca.ILoca>().Get("_INTERFACE_CONTENT_FRIENDLYTABELLE_LETZTE_POSITION_", entry.PositionBefore.ToIntLocaVar());
			}

			// A lower number is a better rank. Example: PositionBefore 5 and Position 3 shows the
			// up arrow, 3 to 5 shows the down arrow, and new entries also show the up arrow.
			if (entry.PositionBefore < 0 || entry.Position < entry.PositionBefore)
			{
				Arrow.sprite = ArrowUpSprite;
			}
			else if (entry.Position > entry.PositionBefore)
			{
				Arrow.sprite = ArrowDownSprite;
			}
			else
			{
				Arrow.sprite = ArrowSameSprite;
			}

			// An empty club name falls back to the localised standard club name. The fame text
			// shows EloValue.
			ClubName.text = !string.IsNullOrEmpty(entry.ClubName) ? entry.ClubName : IoC.Get<Prilaza.Platform.Loca.ILoca>().Get("_STANDARD_NAME_CLUB_");
			ClubLevel.text = entry.ClubLevel.ToString();
			Fame.text = entry.EloValue.ToString();
		}
	}
}
