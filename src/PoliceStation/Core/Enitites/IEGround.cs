using UnityEngine;

namespace PoliceStation.Core.Enitites {
    /// <summary>
    /// A floor: an object released on it stays where it is, its depth set from its bottom so that
    /// lower objects are drawn in front; one whose bottom is above the floor's top goes behind it.
    /// </summary>
    public class IEGround : IEntity {
        /// <summary>
        /// Depth lost for each unit the bottom lies below the ground's top.
        /// </summary>
        public float depthPerUnit = 0.1f;

        public override void Init() {
        }

        public override bool OnHandleInteractee(IObject interactee) {
            var pos = interactee.Position;
            pos.z   = GetZOrder(interactee.Bottom);
            interactee.MoveTo(pos, null, false);
            return true;
        }

        public float GetZOrder(float bottom) {
            return transform.position.z - (Top - bottom) * depthPerUnit;
        }
    }
}
