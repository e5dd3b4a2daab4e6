// Stand-in for PlayMaker's FsmTemplate, a plain stand-in: a named asset (the templates' states are not here).
using UnityEngine;

public class FsmTemplate : ScriptableObject
{
}
