/*
 * Drives a swipe gesture Animator by turning on the bool parameter that matches the chosen
 * TutorialSwipeType, both when the type is set and each time the object is enabled.
 */
namespace Evmefen.Prilaza.Presentation
{
	using UnityEngine;

	public class TutorialSwipe : MonoBehaviour
	{
		private const string DragBoolName = "Drag";
		private const string LeftToRightBoolName = "LeftToRight";
		
		private TutorialSwipeType tutorialSwipeType;

		public void SetTutorialSwipeType(TutorialSwipeType tutorialSwipeType)
		{
			this.tutorialSwipeType = tutorialSwipeType;
			
			SetAnimationState();
		}

		private void OnEnable()
		{
			SetAnimationState();
		}

		private void SetAnimationState()
		{
			Animator animator = this.GetComponent<Animator>();

			// Only sets the matching bool to true; the other bool is never cleared, and any other
			// type sets nothing.
			switch (tutorialSwipeType)
			{
				case TutorialSwipeType.Drag:
					animator.SetBool(DragBoolName, true);
					break;

				case TutorialSwipeType.LeftToRight:
					animator.SetBool(LeftToRightBoolName, true);
					break;
			}
		}
	}
}
