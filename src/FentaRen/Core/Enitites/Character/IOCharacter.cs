/*
 * Makes the whole character a draggable interactive object that owns its body-part entities. Init
 * loads fallback sounds, finds the sit and stand torso objects, and sets which layers it may be
 * released onto. It then sets the default state and gathers the hands and mouth so IUpdate can
 * tick them each frame. Dropping the character onto a touchable-layer interactor switches it to
 * the sitting state, selecting it resets it to default, and CopyStateFrom shows the matching torso
 * object. Registration also passes the system on to its hands, mouth and head.
 */
using System.Collections.Generic;
using FentaRen.Core.StateManagement;
using FentaRen.Library.Extensions;
using UnityEngine;

namespace FentaRen.Core.Enitites.Character {
/// <summary>
/// Class representing the IObject called Character, a player character
/// that is interatable
/// </summary>
[RequireComponent (typeof (StateManager))]
public class IOCharacter : IObject, StateManagerDelegate {

    public const int STATE_DEFAULT = 0;
    public const int STATE_SIT = 1;

    public StateManager stateManager;
    GameObject sitState;
    GameObject standState;
    /// <summary>
    /// All the IEntity from the Character to Called the IEUpdate Method
    /// </summary>
    List<IEntity> childEntities;

    public override void Init () {
        if (!pickClip) {
            pickClip = Resources.Load<AudioClip> ("Audio/character_pick");
        }
        if (!releasedClip) {
            releasedClip = Resources.Load<AudioClip> ("Audio/character drop");
        }
        id = EntityID.CHARACTER_100;
        InitBodyParts ();
        stateManager = GetComponent<StateManager> ();
        childrenIE = new SortedDictionary<int, IEntity> ();
        onReleaseFilter.AddInteractors (
            FentaRen.Core.Layer.STATICS_BACK_3,
            FentaRen.Core.Layer.OBJECT_5,
            FentaRen.Core.Layer.CONTAINER_6,
            FentaRen.Core.Layer.TOUCHABLE_9,
            FentaRen.Core.Layer.CHARACTER_25,
            17);
        // Needs stateManager from the GetComponent call above; moving this call earlier would
        // throw.
        stateManager.SetState (STATE_DEFAULT);
        childEntities = new List<IEntity>();
        childEntities.AddRange (GetComponentsInChildren<IEHand> ());
        // GetComponentInChildren can return null when there is no mouth; IUpdate skips such
        // entries with its null check.
        childEntities.Add (GetComponentInChildren<IEMouth> ());
    }
    public override void IUpdate () {
        base.IUpdate ();
        foreach (var entity in childEntities)
            if (entity)
                entity.IEUpdate ();
    }
    void InitBodyParts () {
        // Both lookups throw if the Body/Torso path is missing, because Find returns null and the
        // chained call dereferences it.
        sitState = transform.Find ("Body").Find ("Torso").Find ("Sit State").gameObject;
        standState = transform.Find ("Body").Find ("Torso").Find ("Stand State").gameObject;
    }
    protected override void OnSelected () {
        base.OnSelected ();
        stateManager.SetState (STATE_DEFAULT);
        Stub.LogEvent ("Character_Selected", "Name", name);
    }
    public virtual string[] GetStates () {
        return new string[] { "Default", "Sitting", "Sleeping" };
    }
    public virtual System.Type GetStateType () {
        return typeof (IOCharacterState);
    }
    public virtual void CopyStateTo (IState toState) {
    }
    /// <summary>
    /// Only the names "Default" and "Sitting" change anything; "Sleeping" or any other name leaves
    /// both torso objects as they were.
    /// </summary>
    public virtual void CopyStateFrom (IState newState) {
        IOCharacterState state = newState as IOCharacterState;
        if (state.name == "Default") {
            sitState.SetActive (false);
            standState.SetActive (true);
        }
        if (state.name == "Sitting") {
            sitState.SetActive (true);
            standState.SetActive (false);
        }
    }
    public override bool OnHandleInteractor (IEntity intercator) {
        // A character inside a container refuses every interactor; this is checked by comparing
        // the parent's id with the container layer number.
        if (Parent && Parent.id == FentaRen.Core.Layer.CONTAINER_6)
            return false;
        if (base.OnHandleInteractor (intercator)) {
            switch (intercator.id) {
                case FentaRen.Core.Layer.TOUCHABLE_9:
                    stateManager.SetState (STATE_SIT);
                    break;
                default:
                    break;
            }
            return true;
        }
        return false;
    }
    /// <summary>
    /// Recursively adding all IEntities to the current system
    /// </summary>
    public override void OnRegistered () {
        base.OnRegistered ();
        foreach (IEHand ie in GetComponentsInChildren<IEHand> ()) {
            ie.SetISystem ();
        }
        GetComponentInChildren<IEMouth> ().SetISystem ();
        GetComponentInChildren<IEHead> ().SetISystem ();
    }
    /// <summary>
    /// Always returns true, so taps on the character are reported as handled with no further
    /// action.
    /// </summary>
    public override bool OnTap (Vector2 worldPos, int pointerId) {
        return true;
    }
    public void SetStatic (bool status) {
        isStatic = status;
    }
}
}
