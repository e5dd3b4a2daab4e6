/*
 * Spawns balls that fly from a start point to rest targets in a grid and then on into lootbox
 * slots, configuring each ball through its PlayMaker FSM. Init creates one RectTransform target in
 * the grid and one ball per item, placing each ball at FlyInStart with zero scale, then starts a
 * coroutine that launches the balls after the frame ends. UpdateFsm is then called once per ball
 * to point it at a slot. BallTargets and FlyInBalls only grow here and are never cleared.
 */
using Evmefen.Prilaza.Presentation.Features.LootboxGebaeude;
using Evmefen.Shared.Enums;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.TorserieLootbox
{
	public class MoveBallParentView : MonoBehaviour
	{
		public GridLayoutGroup GridLayout;
		public Transform FlyInStart;
		public GameObject FlyInBallPrefab;
		public List<GameObject> BallTargets = new List<GameObject>();
		public List<GameObject> FlyInBalls = new List<GameObject>();

		//#misc
		public float StartDelay = 0.2f;
		/// <summary>
		/// Wait added to the ball delay before a slot's glow burst starts.
		/// </summary>
		public float GlowBurstDelay = 0.4f;

		//#icons
		public Sprite TorserieIcon, SiegeIcon, TrainingIcon, SpieleIcon;

		public float ScreenheightPercentageForPassingpoint = 0.32f;

		public void Init(int scoredGoals, LootboxBedingung bedingung)
		{

			for (int i = 0; i < scoredGoals; i++)
			{
				var ballTarget = new GameObject(i.ToString(), typeof(RectTransform));

				// worldPositionStays is not passed as false, and the grid layout places the
				// target.
				ballTarget.transform.SetParent(GridLayout.transform);
				BallTargets.Add(ballTarget);

				var ball = Instantiate(FlyInBallPrefab);
				ball.transform.SetParent(transform, false);

				ball.transform.position = FlyInStart.transform.position;
				ball.transform.localScale = Vector3.zero;

				SetFlyInIcon(ball,bedingung);

				FlyInBalls.Add(ball);
			}

			StartCoroutine(StartFsm());
		}

		public void UpdateFsm(int index, LooboxGebaeudeSlotView looboxGebaeudeSlotView)
		{
			//use count-1-index for start to stop and not stop to start
			var key = FlyInBalls.Count - 1 - index;
			// Balls are taken in reverse order. With 3 balls, index 0 uses ball 2 and index 2 uses
			// ball 0.
			var flyinball = FlyInBalls[key];
			var playmaker = flyinball.GetComponent<PlayMakerFSM>();


			//#update ball end pos
			playmaker.FsmVariables.FindFsmGameObject("BallEndPos").Value = looboxGebaeudeSlotView.Item;

			//#update parent
			playmaker.FsmVariables.FindFsmGameObject("TorserieEntry").Value = looboxGebaeudeSlotView.gameObject;

			//#update start var
			playmaker.FsmVariables.FindFsmFloat("Delay").Value = StartDelay * 2 * (index + 1);


			// The rest position comes from the target StartFsm assigned. The pass-through point is
			// the midpoint between rest and slot, pushed down by Screen.height times the
			// percentage, so a 1000-pixel screen with 0.32 gives 320. The delay is StartDelay
			// times 2 times (index + 1), which gives 0.4 then 0.8 with the default 0.2.
			var startPos = playmaker.FsmVariables.FindFsmGameObject("BallRestPos").Value.transform.position;
			var slotPos = looboxGebaeudeSlotView.Slot.transform.position;

			//#spawn vector with a downward offset of screenheight*ScreenheightPercentageForPassingpoint
			playmaker.FsmVariables.FindFsmVector3("BallFlythroughPosToFinalPos").Value = startPos + ((slotPos-startPos) * 0.5f + (Vector3.down * (Screen.height * ScreenheightPercentageForPassingpoint)));

			playmaker.enabled = true;
		}

		//-----------------------------------------------------------------------------------
		IEnumerator StartFsm()
		{
			// Waiting lets the grid layout position the targets before their positions are read.
			yield return new WaitForEndOfFrame();
			for (int i = 0; i < FlyInBalls.Count; i++)
			{
				var flyfor = FlyInBalls[i];
				// Stops launching at the first ball that has been destroyed.
				if (flyfor == null) yield break;

				var playmaker = flyfor.GetComponent<PlayMakerFSM>();
				//#update start object
				playmaker.FsmVariables.FindFsmGameObject("BallStartObject").Value = FlyInStart.gameObject;

				//#update rest parent
				playmaker.FsmVariables.FindFsmGameObject("BallRestPos").Value = BallTargets[i];
				playmaker.FsmVariables.FindFsmVector3("BallFlythroughPosToRest").Value = new Vector3(BallTargets[i].transform.position.x, FlyInStart.transform.position.y, 0.0f);


				//#start var
				playmaker.FsmVariables.FindFsmFloat("Delay").Value = StartDelay * (i + 1);
				// Launch delays grow by StartDelay per ball, so the defaults give 0.2, 0.4 and
				// 0.6.
				playmaker.SendEvent("Start");
			}
		}

		void SetFlyInIcon(GameObject flyinObject, LootboxBedingung bedingung)
		{
			// Any condition not listed, such as Keine, leaves the sprite null.
			Sprite flyinSprite = null;
			switch (bedingung)
			{
				case LootboxBedingung.Tore:
					flyinSprite = TorserieIcon;
					break;
				case LootboxBedingung.Spiele:
					flyinSprite = SiegeIcon;
					break;
				case LootboxBedingung.Training:
					flyinSprite = TrainingIcon;
					break;
			}

			flyinObject.GetComponent<Image>().sprite = flyinSprite;
		}
	}
}
