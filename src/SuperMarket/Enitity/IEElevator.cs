/*
 * Carries a dropped item in two timed moves, first onto the moveFrom point and then to the moveTo
 * point. OnHandleInteractee parents the item and starts the first move with lerpFrom. When that
 * move finishes, its OnFinish callback runs StartElevator, which starts the second move with
 * lerpTo, passes the item to the optional scene switch and plays the escalator clip.
 */
using SuperMarket.Core.Enitites;
using SuperMarket.Library;
using UnityEngine;

namespace SuperMarket.Enitity
{
    public class IEElevator : IEntity
    {
        public Transform moveFrom;

        public Transform moveTo;

        public IOSceneSwitch sceneSwitch;

        private AudioClip clip;

        private LerpFunction lerpFrom;

        private LerpFunction lerpTo;

        public override void Init()
        {
            id = 29;
            // The two lerps differ only in their numeric argument. Setting lerpFrom's OnFinish to
            // StartElevator is what links the first move to the second.
            lerpFrom = LerpFunction.GetLerpFunction(EasingFunction.Linear, 0.1f);
            lerpFrom.OnFinish = StartElevator;
            lerpTo = LerpFunction.GetLerpFunction(EasingFunction.Linear, 0.01f);
            lerpTo.OnFinish = OnFinish;
            clip = Resources.Load<AudioClip>("Audio/escalator");
        }

        public override bool OnHandleInteractee(IObject interactee)
        {
            interactee.SetParent(this);
            // Only y is kept from PositionAfterSettingBottom, so the item's bottom sits at
            // moveFrom's height; x and z are then replaced with moveFrom's own.
            Vector3 vector = interactee.PositionAfterSettingBottom(moveFrom.position.y);
            vector.x = moveFrom.position.x;
            vector.z = moveFrom.position.z;
            interactee.MoveTo(vector, lerpFrom);
            return true;
        }

        public void StartElevator(IObject iObject)
        {
            Vector3 vector = iObject.PositionAfterSettingBottom(moveTo.position.y);
            vector.x = moveTo.position.x;
            vector.z = moveTo.position.z;
            if ((bool)sceneSwitch)
            {
                sceneSwitch.SendParcel(iObject);
            }
            iObject.MoveTo(vector, lerpTo);
            if ((bool)clip)
            {
                PlaySound(clip);
            }
        }

        public void OnFinish(IObject iObject)
        {
        }
    }
}
