/*
 * On entry, finds a Fussball object in the scene, sets its IsTribbling flag to IsActive and
 * finishes. A Fussball must exist, because the result is used without a check.
 */
using HutongGames.PlayMaker;
using Evmefen.Prilaza.Presentation.Features.Spielbericht.Spielzug;
using UnityEngine;

[ActionCategory(ActionCategory.GameObject)]
public class Tribble : FsmStateAction
{
	
    public FsmBool IsActive;

    public override void OnEnter()
	{
		base.OnEnter();

        var fussball = Object.FindObjectOfType<Fussball>();
		fussball.IsTribbling = IsActive.Value;
		Finish();
	}
}
