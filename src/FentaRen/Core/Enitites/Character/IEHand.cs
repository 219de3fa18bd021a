/*
 * Lets a character hand hold one object at a time and drives the puppet's hand visuals.
 * OnHandleInteractee parents an item to the holding slot at restPoint minus the item's RestPoint
 * and plays the drop sound. OnChildAttached and OnChildRemoved swap the puppet's empty-hand and
 * holding-hand objects. Hovering a simple object tilts the puppet hand by 20 degrees through
 * OnNearbyInteractee, and IEUpdate clears that offset once the object is gone or no longer
 * overlaps. Init must run first, because it finds the puppet, the state objects and the slot.
 */
using FentaRen.Library.Extensions;
using UnityEngine;
using UnityEngine.Rendering;

namespace FentaRen.Core.Enitites.Character {
/// <summary>
/// Entity Object hand
/// </summary>
public class IEHand : IEntity {
    
    AudioClip releasedClip;
    GameObject idleHand;
    GameObject holdingHand;
    IObject holdingObject;
    Puppet puppet;
    bool isLeftHand;
    IOSimple nearbyInteractee;
    Transform holdingSlot;
    public Vector2 restPoint; //position for placing glasses
    SortingGroup sortingGroup;
    Transform slot;
    public override void Init () {
        id = EntityID.HAND_101;
        idleHand = transform.Find ("Empty State").gameObject;
        holdingHand = transform.Find ("Holding State").gameObject;
        if (!releasedClip) {
            releasedClip = Resources.Load<AudioClip> ("Audio/drop");
        }
        // Handedness comes only from the GameObject name: exactly "Left" means left, and any other
        // name is treated as the right hand.
        isLeftHand = gameObject.name.Equals ("Left");
        puppet = GetComponentInParent<Puppet> ();
        holdingSlot = transform.FindDeepChild ("Slot");
        // A missing Slot is created under the holding-state object, so holdingSlot is never null
        // after Init. Its SortingGroup at order 21 makes the held item's sprites sort together as
        // one group.
        if (!holdingSlot) {
            holdingSlot = new GameObject ("Slot").transform;
            holdingSlot.SetParent (holdingHand.transform);
        }
        if (sortingGroup == null) {
            sortingGroup = holdingSlot.gameObject.AddComponent<SortingGroup> ();
            sortingGroup.sortingOrder = 21;
        }
    }
    public override void IEUpdate () {
        // Re-applies the holding visuals on every update while something is held, on top of the
        // switch already done in OnChildAttached.
        if (this.IsOccupied ()) {
            if (isLeftHand) {
                puppet.leftHand.gameObject.SetActive (false);
                puppet.leftHandHolding.gameObject.SetActive (true);
            } else {
                puppet.rightHand.gameObject.SetActive (false);
                puppet.rightHandHolding.gameObject.SetActive (true);
            }
        }
        if (!nearbyInteractee || !nearbyInteractee.IsOverlapAABB (this)) {
            if (isLeftHand) {
                puppet.leftHandOffset = 0;
            } else {
                puppet.rightHandOffset = 0;
            }
        }
    }
    public override bool OnHandleInteractee (IObject interactee) {
        if (IsOccupied ())
            return false;

        // restPoint is a Vector2, so the target has z = 0; e.g. restPoint (0.5, 0) and an item
        // rest point (0.2, 0.1) give (0.3, -0.1, 0).
        interactee.SetParent (this, holdingSlot);
        Vector3 newPosition = restPoint;
        var interacteeRestPoint = interactee.GetComponent<RestPoint>();
        if (interacteeRestPoint)
            newPosition -= (Vector3)interacteeRestPoint.restPoint;
        interactee.MoveTo (newPosition);
        holdingObject = interactee;
        PlaySound (releasedClip);

        return true;
    }
    internal bool OnNearbyInteractee (IOSimple interactee) {
        nearbyInteractee = interactee;
        if (isLeftHand) {
            puppet.leftHandOffset = -20;
        } else {
            puppet.rightHandOffset = 20;
        }
        return true;
    }
    public override void OnChildAttached (IEntity child) {
        holdingObject = child as IObject;
        if (!holdingObject)
            return;
        if (isLeftHand) {
            puppet.leftHand.gameObject.SetActive (false);
            puppet.leftHandHolding.gameObject.SetActive (true);
        } else {
            puppet.rightHand.gameObject.SetActive (false);
            puppet.rightHandHolding.gameObject.SetActive (true);
        }
        string entity = isLeftHand ? "L_Hand" : "R_Hand";
        Stub.LogEvent ("Placed_On_Character", "Name", name, "Entity", entity, "Object", holdingObject.name);
    }
    /// <summary>
    /// Only the object this hand is tracking restores the empty-hand visuals; removing any other
    /// child leaves the hand showing as holding.
    /// </summary>
    public override void OnChildRemoved (IEntity child) {
        if (holdingObject == child) {
            holdingObject = null;
            if (isLeftHand) {
                puppet.leftHand.gameObject.SetActive (true);
                puppet.leftHandHolding.gameObject.SetActive (false);
            } else {
                puppet.rightHand.gameObject.SetActive (true);
                puppet.rightHandHolding.gameObject.SetActive (false);
            }
        }
    }
    /// <summary>
    /// Uses Unity's object-to-bool conversion, so a destroyed held object also counts as a free
    /// hand.
    /// </summary>
    bool IsOccupied () {
        return holdingObject;
    }
    public override void OnRegistered () {
        base.OnRegistered ();
        var newIObject = GetIObject ();
        if (newIObject) {
            newIObject.SetISystem (iSystem);
        }
    }
    public override void OnUnRegistered () {
        base.OnUnRegistered ();
        var iObject = GetIObject ();
        if (iObject) {
            iObject.SetISystem (null);
        }

    }
    IObject GetIObject () {
        return GetComponentInChildren<IObject> ();
    }
    void OnDrawGizmosSelected () {
        // Caches the slot lookup across gizmo draws; the cross is centered on slot.position plus
        // restPoint.
        slot = slot ?? transform.FindByHierarchy ("Holding State", "Slot");
        if (!slot)
            return;

        Gizmos.color = Color.white;
        Vector3 a, b;
        a = b = slot.position + (Vector3)restPoint;
        a.x -= 1;
        a.z -= 0.1f;
        b.x += 1;
        b.z -= 0.1f;
        Gizmos.DrawLine (a, b);

        a = b = slot.position + (Vector3)restPoint;
        a.y += 0.5f;
        a.z -= 0.1f;
        b.y -= 0.5f;
        b.z -= 0.1f;
        Gizmos.DrawLine (a, b);
    }
}
}
