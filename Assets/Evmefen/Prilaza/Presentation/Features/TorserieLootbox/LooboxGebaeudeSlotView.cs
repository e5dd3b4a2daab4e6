/*
 * Fills one slot of a Lootbox building display. Init stores IsEmpty, writes the number, hides Item
 * when the slot is empty and picks the Icon sprite by LootboxBedingung. SetupFsm writes a delay
 * into the PlayMaker FSM on Slot and only then enables that FSM.
 */
using Evmefen.Shared.Enums;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.TorserieLootbox
{
	public class LooboxGebaeudeSlotView : MonoBehaviour
	{
		public GameObject Slot;
		public GameObject Item;
		public Text Number;
		public Image Icon;
		public Sprite ToreSprite;
		public Sprite SpieleSprite;
		public Sprite TrainingSprite;

		public bool IsEmpty { get; private set; }

		public void Init(int number, bool isEmpty, LootboxBedingung bedingung)
		{
			IsEmpty = isEmpty;
			Number.text = number.ToString();
			Item.SetActive(!isEmpty);

			// Any other LootboxBedingung value leaves Icon with the sprite it already had, from
			// the prefab or an earlier Init.
			switch (bedingung)
			{
				case LootboxBedingung.Tore:
					Icon.sprite = ToreSprite;
					break;
				case LootboxBedingung.Spiele:
					Icon.sprite = SpieleSprite;
					break;
				case LootboxBedingung.Training:
					Icon.sprite = TrainingSprite;
					break;
			}
		}

		public void SetupFsm(float delay)
		{
			var playmaker = Slot.GetComponent<PlayMakerFSM>();
			// The FSM must define a float variable named "Delay", and it is set before enabling so
			// the FSM already has it when it runs.
			playmaker.FsmVariables.FindFsmFloat("Delay").Value = delay;
			playmaker.enabled = true;
		}
	}
}
