/*
 * An object that also treats id 10 as a release target. When hovered by an id-10 interactor, it
 * first notifies that interactor, then returns the base hover result.
 */
using SuperMarket.Entity;
using SuperMarket.Object;

namespace SuperMarket.Core.Enitites { 
    public class IOEatable : IOSObject
    {
        public override void Init()
        {
            base.Init();
            onReleaseFilter.AddInteractors(new int[] { 10 });
        }

        public override bool OnHover(IEntity interactor)
        {
            switch (interactor.id)
            {
                case 10:
                    (interactor as IECharacterMouth).OnMouthHover(this);
                    break;
            }
            return base.OnHover(interactor);
        }
    }
}
