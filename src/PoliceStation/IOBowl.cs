/*
 * A bowl with id 29 that holds one object at a time. It refuses a new interactee while any direct
 * child carries an IObject component, except id 4, which always gets in. Id 39 is set on the bowl
 * floor at a random depth. Every other accepted id is snapped to baseLine in the bowl's local
 * space. The gizmo draws baseLine across the bowl's width.
 */
using PoliceStation.Core.Enitites;
using PoliceStation.Core.Systems;
using PoliceStation.Library;
using UnityEngine;

namespace PoliceStation
{
    public class IOBowl : IObject
    {
        /// <summary>
        /// A point in the bowl's local space that objects rest on. Its x and z also fix where
        /// objects are placed.
        /// </summary>
        public Vector3 baseLine;

        public float localBottom = 0.1f;
        public float localZ = -0.1f;
        public override void Init()
        {
            id = 29;
            onReleaseFilter.AddInteractors(new int[] { 3, 5, 8, 7, 101, 16, 39, 9, 4 });
            groundHitClip = Resources.Load<AudioClip>("Audio/ceramic_impact");
        }

        public override bool OnHandleInteractee(IObject interactee)
        {
            // Id 4 skips the occupancy check, so several of them can pile in.
            if (interactee.id != 4 && IsOccupied())
            {
                return false;
            }
            switch (interactee.id)
            {

                case 39:
                    interactee.SetParent(this);
                    // The bottom is set localBottom above the bowl's own bottom.
                    var pos = interactee.PositionAfterSettingBottom(Bottom + localBottom);
                    // A random z between localZ - 0.2 and localZ past the bowl's z. With the
                    // default -0.1, that is between -0.3 and -0.1.
                    pos.z = Position.z + Random.Range(localZ - 0.2f, localZ);
                    // Unlike the default case, this move is in world space (local flag false).
                    interactee.MoveTo(pos, null, false);
                    return true;

                default:
                    interactee.SetParent(this);
                    interactee.MoveTo(GetPositionAfterInteraction(interactee),null,true);
                    return true;
            }
        }

        public Vector3 GetPositionAfterInteraction(IObject interactee)
        {
            // Turns baseLine into world space to get the rest height. It then asks the interactee
            // where its centre would be with its bottom there, and turns that back into local
            // space. Finally it forces x and z to baseLine's.
            var pos = transform.TransformPoint(baseLine);
            pos = transform.InverseTransformPoint(interactee.PositionAfterSettingBottom(pos.y));
            pos.x = baseLine.x;
            pos.z = baseLine.z;
            return pos;
        }


        bool IsOccupied()
        {
            // Checks direct children only.
            foreach (Transform child in transform)
            {
                if (child.GetComponent<IObject>())
                    return true;
            }
            return false;
        }

        private void OnDrawGizmosSelected()
        {
            Gizmos.color = Color.red;
            var start = new Vector3(-(Width * 0.5f) + baseLine.x, baseLine.y, baseLine.z);
            var end = new Vector3((Width * 0.5f) + baseLine.x, baseLine.y, baseLine.z);
            start = transform.TransformPoint(start);
            end = transform.TransformPoint(end);
            Gizmos.DrawLine(start, end);
        }
    }
}
