/*
 * An IOSimple that can be eaten. Hovering by an id-104 mouth notifies it, and OnConsume hides the
 * object by deactivating it.
 */
using Restaurant.Core.Enitites.Character;
using UnityEngine;

namespace Restaurant.Core.Enitites
{
    public class IOEatable : IOSimple
    {
        public override void Init()
        {
            base.Init();
            // Keeps IOSimple's id 8 and adds 104 to its release interactors.
            onReleaseFilter.AddInteractors(104);
        }

        public virtual void OnConsume()
        {
            gameObject.SetActive(false);
        }

        public override bool OnHover(IEntity interactor)
        {
            switch (interactor.id)
            {
                case 104:
                    (interactor as IEMouth).OnEatableHover(this);
                    break;
            }
            return base.OnHover(interactor);
        }
    }
}
