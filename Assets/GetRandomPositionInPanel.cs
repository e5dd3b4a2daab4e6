/*
 * On entry, picks a point near a RectTransform and writes it to Result, then finishes. For each
 * axis, it takes the value VarianceProvider.GetRange returns for the rect's min and max bounds,
 * halves it, and adds it to the transform's world position; z always comes only from the position.
 */
using HutongGames.PlayMaker;
using Evmefen.Prilaza.Platform;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;
using Tooltip = HutongGames.PlayMaker.TooltipAttribute;

[ActionCategory(ActionCategory.GameObject)]
public class GetRandomPositionInPanel : FsmStateAction
{
    [UIHint(UIHint.Variable)]
    [Tooltip("GameObject with the panel")]
    public FsmGameObject GameObject;

    [Tooltip("Random position in the panel")]
    public FsmVector3 Result;

    /// <summary>
    /// The provider is resolved from the IoC container on every access, not cached.
    /// </summary>
    public IVarianceProvider VarianceProvider { get { return IoC.Get<IVarianceProvider>(); } }

    public override void OnEnter()
    {
        base.OnEnter();

        var rectTransform = GameObject.Value.GetComponent<RectTransform>();
        var rect = rectTransform.rect;

        Result.Value = rectTransform.position + (new Vector3(VarianceProvider.GetRange(rect.xMin, rect.xMax), VarianceProvider.GetRange(rect.yMin, rect.yMax), 0f) / 2);

        Finish();
    }
}
