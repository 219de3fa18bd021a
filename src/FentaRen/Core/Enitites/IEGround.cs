using UnityEngine;

namespace FentaRen.Core.Enitites {
/// <summary>
/// The floor, where an object that nothing else takes is left: inside the room's bounds, its depth
/// set from its bottom so that lower objects are drawn in front; one whose bottom is above the
/// floor's top goes behind it.
/// </summary>
public class IEGround : IEntity {
    /// <summary>
    /// Depth lost for each unit the bottom lies below the ground's top.
    /// </summary>
    public float depthPerUnit = 0.1f;

    public override void Init() {
    }

    public override bool OnHandleInteractee(IObject interactee) {
        var room   = iSystem.GetComponent<BoxCollider2D>().bounds;
        var bottom = Mathf.Max(interactee.Bottom, room.min.y);
        var pos    = interactee.PositionAfterSettingBottom(bottom);
        pos.x     += Mathf.Max(0f, room.min.x - interactee.Left) - Mathf.Max(0f, interactee.Right - room.max.x);
        pos.z      = transform.position.z - (Top - bottom) * depthPerUnit;
        interactee.MoveTo(pos, null, false);
        return true;
    }
}
}
