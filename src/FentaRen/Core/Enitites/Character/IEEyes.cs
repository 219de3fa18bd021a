/*
 * Holds items such as glasses at a fixed spot on the character. An accepted interactee is parented
 * here and moved to spectRestPoint, shifted by the item's own RestPoint. Attached children are
 * drawn at sorting order 49 and reset to 0 when removed.
 */
using UnityEngine;

namespace FentaRen.Core.Enitites.Character {
public class IEEyes : IEntity {
    public Vector3 spectRestPoint;

    public override void Init() {
        id = EntityID.EYES_103;
    }

    public override void OnChildAttached(IEntity child) {
        var childSpriteRenderer = child.GetComponent<SpriteRenderer>();
        if (childSpriteRenderer) {
            childSpriteRenderer.sortingOrder = 49;
        }
    }

    public override void OnChildRemoved(IEntity child) {
        var childSpriteRenderer = child.GetComponent<SpriteRenderer>();
        if (childSpriteRenderer) {
            childSpriteRenderer.sortingOrder = 0;
        }
    }
    /// <summary>
    /// Subtracting the item's rest point makes that point land on spectRestPoint; e.g.
    /// spectRestPoint (0, 1, 0) and an item rest point (0, 0.2) give a target of (0, 0.8, 0).
    /// </summary>
    public override bool OnHandleInteractee(IObject interactee) {
        interactee.SetParent (this);
        Vector3 glasse_newPosition = spectRestPoint;
        var restPoint = interactee.GetComponent<RestPoint>();
        if (restPoint)
            glasse_newPosition -= (Vector3)restPoint.restPoint;
        interactee.MoveTo (glasse_newPosition, null);
        
        return true;
    }

    void OnDrawGizmosSelected() {
        Gizmos.color = Color.black;
        Vector3 a, b;
        a = b = transform.position + spectRestPoint;
        a.x -= 1;
        a.z -= 0.1f;
        b.x += 1;
        b.z -= 0.1f;
        Gizmos.DrawLine (a, b);

        a = b = transform.position + spectRestPoint;
        a.y += 0.5f;
        a.z -= 0.1f;
        b.y -= 0.5f;
        b.z -= 0.1f;
        Gizmos.DrawLine (a, b);
    }
}
}
