/*
 * Places hats on the character's head. An interactee is always accepted, parented here and moved
 * to hatRestPoint minus the item's RestPoint offset. Attached children are drawn at sorting order
 * 50, one above the eyes' 49, until they are removed.
 */
using UnityEngine;

namespace FentaRen.Core.Enitites.Character {
/// <summary>
/// Entity Object Representing Head
/// </summary>
public class IEHead : IEntity {
    public Vector3 hatRestPoint;
    public override void Init() {
        id = EntityID.HEAD_102;
    }
    public override void OnChildAttached(IEntity child) {
        var childSpriteRenderer = child.GetComponent<SpriteRenderer>();
        if (childSpriteRenderer) {
            childSpriteRenderer.sortingOrder = 50;
        }
    }

    public override void OnChildRemoved(IEntity child) {
        var childSpriteRenderer = child.GetComponent<SpriteRenderer>();
        if (childSpriteRenderer) {
            childSpriteRenderer.sortingOrder = 0;
        }
    }

    public override bool OnHandleInteractee(IObject interactee) {
        interactee.SetParent (this);
        var pos = hatRestPoint;
        var restPoint = interactee.GetComponent<RestPoint>();
        if (restPoint)
            pos -= (Vector3)restPoint.restPoint;
        interactee.MoveTo (pos);
        return true;
    }

    /// <summary>
    /// Editor-only marker: a 2-unit horizontal line and a 1-unit vertical line crossing at the hat
    /// rest point, both drawn 0.1 lower in z than the point itself.
    /// </summary>
    private void OnDrawGizmosSelected() {
        Gizmos.color = Color.black;
        Vector3 a, b;
        a = b = transform.position + hatRestPoint;
        a.x -= 1;
        a.z -= 0.1f;
        b.x += 1;
        b.z -= 0.1f;
        Gizmos.DrawLine (a, b);

        a = b = transform.position + hatRestPoint;
        a.y += 0.5f;
        a.z -= 0.1f;
        b.y -= 0.5f;
        b.z -= 0.1f;
        Gizmos.DrawLine (a, b);
    }
}
}
