/*
 * A surface with id 25. It takes only interactees with id 41 or 24, and only when their bottom is
 * at or above its own bottom. It parents them and eases them onto its top in local space.
 */
using PoliceStation.Core.Enitites;
using PoliceStation.Library;
using static PoliceStation.Library.EasingFunction;
using UnityEngine;

namespace PoliceStation
{
    public class IEMidSurface : IEGroundSurface
    {
        public override void Init()
        {
            id = 25;
            onReleaseFilter.AddInteractors(new int[] { 29, 23, 21, 41, 39, 24 });
        }

        public override bool OnHandleInteractee(IObject interactee)
        {
            if (interactee.id != 41 && interactee.id != 24)
                return false;

            if (interactee.Bottom < Bottom)
                return false;

            if (interactee.id == 100)
                return false;

            interactee.SetParent(this);

            // The target is Top plus localY. It is turned into local space because the object is
            // now a child and is moved with the local flag.
            var pos = interactee.PositionAfterSettingBottom(Top + localY);
            pos = transform.InverseTransformPoint(pos);
            pos.z = localZ;

            // Objects below the top slide up linearly, at a step scaled by frame time. Objects
            // above it drop with the ground-hit easing.
            LerpFunction func = interactee.Bottom < Top ? LerpFunction.GetLerpFunction(Linear, Time.deltaTime * 5f) : LerpFunction.GetGroundHitFunction();

            interactee.MoveTo(pos, func, true);
            return true;
        }

    }
}
