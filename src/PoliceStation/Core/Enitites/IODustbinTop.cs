/*
 * A lid with id 21 that reopens its dustbin: before any reparenting, a current parent with id 20
 * has isClosed cleared, then the base SetParent runs.
 */
using UnityEngine;
namespace PoliceStation.Core.Enitites {
    public class IODustbinTop : IOSimple {

        public override void Init() {
            base.Init();
            id = 21;

            onReleaseFilter.AddInteractors(20);
        }

        public override void SetParent(IEntity parent, Transform parentTransform = null) {
            if (Parent && Parent.id == 20) {
                var dustbin    = (IODustbin) Parent;
                dustbin.isClosed = false;
            }
            base.SetParent(parent, parentTransform);
        }
    }
}
