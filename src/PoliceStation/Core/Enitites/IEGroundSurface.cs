using PoliceStation.Library;
using UnityEngine;

namespace PoliceStation.Core.Enitites {
    /// <summary>
    /// A shelf or tabletop: an object released on it becomes its child and sits on its top, raised
    /// by localY, at depth localZ.
    /// </summary>
    public class IEGroundSurface : IEntity {
        public float localY;
        public float localZ = -0.1f;

        public override void Init() {
        }

        public override bool OnHandleInteractee(IObject interactee) {
            interactee.SetParent(this);
            var pos = transform.InverseTransformPoint(interactee.PositionAfterSettingBottom(Top + localY));
            pos.z   = localZ;
            interactee.MoveTo(pos, LerpFunction.GetGroundHitFunction(), true);
            return true;
        }
    }
}
