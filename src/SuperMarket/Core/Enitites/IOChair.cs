/*
 * A seat (id 8) that takes one direct IObject child, or only id 0 when characterOnly is set. It
 * places the child on the chair's local baseLine, or places the child's ChairLine resting line
 * there. Objects with id 2 or 4 are valid release targets. OnDrawGizmosSelected draws the baseline
 * across the chair's width.
 */
using SuperMarket.Core.Enitites.Character;
using UnityEngine;

namespace SuperMarket.Core.Enitites
{
    public class IOChair: IObject
    {
        public bool characterOnly;
        public Vector3 baseLine;
        IOCharacter character;

        public override void Init()
        {
            id =  8;
            onReleaseFilter.AddInteractors(new int[] { 2, 4 });

            if (!releasedClip)
                releasedClip = Resources.Load<AudioClip>("Audio/drop");
        }

        public override bool OnHandleInteractee(IObject interactee)
        {

            if (IsOccupied())
                return false;

            if (characterOnly && interactee.id != 0)
                return false;

            // The baseline is made world-space so that PositionAfterSettingBottom gets a world y.
            // The result is turned back into local space, with x and z forced to the baseline's
            // values.
            Vector3 baseLine = transform.TransformPoint(this.baseLine);

            interactee.SetParent(this);

            baseLine = transform.InverseTransformPoint(interactee.PositionAfterSettingBottom(baseLine.y));
            baseLine.x = this.baseLine.x;
            baseLine.z = this.baseLine.z;

            ChairLine chairline = interactee.GetComponent<ChairLine>();

            if (chairline)
            {
                float dif = this.baseLine.y - chairline.restingLine - baseLine.y;
                baseLine.y += dif;

            }

            interactee.MoveTo(baseLine, null, true);
            
            PlaySound(releasedClip);
                return true;
        }

        /// <summary>
        /// Only direct children count; an IObject nested deeper does not make the chair occupied.
        /// </summary>
        protected virtual bool IsOccupied()
        {
            foreach(Transform transform in transform)
            {
                if (transform.GetComponent<IObject>())
                    return true;
            }
            return false;
        }

        public override IObject OnPointerDown(Vector2 worldPoint, int pointerId)
        {
            // A static chair ignores presses, so it cannot be picked up.
            if (isStatic) return null;
            return base.OnPointerDown(worldPoint, pointerId);
        }

        void OnDrawGizmosSelected()
        {
            Gizmos.color = Color.red;
            Vector3 a = new Vector3(-0.5f * Width + baseLine.x, baseLine.y, baseLine.z);
            Vector3 b = new Vector3(0.5f * Width + baseLine.x, baseLine.y, baseLine.z);
            a = transform.TransformPoint(a);
            b = transform.TransformPoint(b);
            Gizmos.DrawLine(a, b);
        }
    }
}
