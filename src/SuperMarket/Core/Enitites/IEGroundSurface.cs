using UnityEngine;

namespace SuperMarket.Core.Enitites
{
    /// <summary>
    /// A surface that takes an object arriving from above, at the point where a ray down from the
    /// object met it.
    /// </summary>
    public class IEGroundSurface : IEntity
    {
        public override void Init()
        {
        }

        public virtual bool OnHandleInteracteeFromTop(IObject interactee, Vector2 raycastPoint)
        {
            interactee.SetParent(this);
            Vector3 pos = interactee.PositionAfterSettingBottom(raycastPoint.y);
            pos.x = raycastPoint.x;
            interactee.MoveTo(pos);
            return true;
        }
    }
}
