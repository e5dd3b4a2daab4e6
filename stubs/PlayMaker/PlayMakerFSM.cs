// Stand-in for PlayMaker's PlayMakerFSM, a plain stand-in: it holds its template, its variables (made on first ask, the template asset not being here) and its state name, and records the events sent to it; it runs no state machine.
using System.Collections.Generic;
using HutongGames.PlayMaker;
using UnityEngine;

public class PlayMakerFSM : MonoBehaviour
{
    [SerializeField]
    private FsmTemplate fsmTemplate;

    private readonly FsmVariables fsmVariables = new FsmVariables();

    private Fsm fsm;

    public FsmTemplate FsmTemplate
    {
        get { return fsmTemplate; }
    }

    public FsmVariables FsmVariables
    {
        get { return fsmVariables; }
    }

    public Fsm Fsm
    {
        get { return fsm ?? (fsm = new Fsm(this)); }
    }

    public string ActiveStateName { get; private set; }

    // Stand-in only: the events sent to this FSM, oldest first, for the player and tests to read.
    public List<string> SentEvents { get; } = new List<string>();

    public void SetFsmTemplate(FsmTemplate template)
    {
        fsmTemplate = template;
        fsmVariables.Clear();
    }

    /// <summary>
    /// This only records the name, while PlayMaker's SetState enters that state and runs its
    /// actions.
    /// </summary>
    public void SetState(string stateName)
    {
        ActiveStateName = stateName;
    }

    public void SendEvent(string eventName)
    {
        SentEvents.Add(eventName);
    }
}
