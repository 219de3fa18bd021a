/*
 * An IOSimple that keeps id 8, adds 104 to its release filter, and on hover by an id-104
 * interactor calls that IEMouth before the usual hover handling. OnConsume deactivates it.
 */
using PoliceStation.Core.Enitites.Character;
using UnityEngine;
namespace PoliceStation.Core.Enitites {
    public class IOEatable : IOSimple {
        public override void Init() {
            base.Init();
            
            onReleaseFilter.AddInteractors(104);
        }

        public virtual void OnConsume() {
            gameObject.SetActive(false);
        }

        public override bool OnHover(IEntity interactor) {
            switch (interactor.id) { 
                case 104:
                    (interactor as IEMouth).OnEatableHover(this);
                    break;
            }
            return base.OnHover(interactor);
        }
    }
}
