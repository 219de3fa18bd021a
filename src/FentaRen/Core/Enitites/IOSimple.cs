/*
 * Generic movable object that can be released onto background, touchable, object and static layers
 * or into a hand, and that tilts a hand hovering over it.
 */
using System.Collections;
using UnityEngine;

namespace FentaRen.Core.Enitites {
/// <summary>
/// IObject Representing the Object that can be trashed or given to children
/// </summary>
public class IOSimple : IObject {
    public override void Init() {
        id = 8;
        onReleaseFilter.AddInteractors (
            FentaRen.Core.Layer.STATICS_BACK_3,
            FentaRen.Core.Layer.TOUCHABLE_9,
            FentaRen.Core.Layer.OBJECT_5,
            FentaRen.Core.Layer.STATIC_7,
            EntityID.HAND_101);
    }
    /// <summary>
    /// Only a hand gets a response; every other hoverer gets false without the base hover handling.
    /// </summary>
    public override bool OnHover(IEntity interactor) {
        if (interactor.id == EntityID.HAND_101 )
            return (interactor as Character.IEHand).OnNearbyInteractee (this);

        return false;
    }
    public virtual bool OnTrashed () {
        return false;
    }

    public virtual IEnumerator Regenerate (Transform newParent, Vector3 localPos) {
        gameObject.SetActive (false);
        yield return new WaitForSeconds (2f);
        gameObject.SetActive (true);
        // Reparenting before setting LocalPosition makes localPos relative to newParent.
        transform.SetParent (newParent);
        LocalPosition = localPos;
    }
}
}
