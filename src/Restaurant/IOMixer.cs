/*
 * Serves as the stand for the mixer pot. It takes the object with Mixing.id and seats it with its
 * bottom on baseLine, centred on baseLine's x and z. Selecting it in the editor draws baseLine as
 * a red line as wide as the object.
 */
using UnityEngine;
using Restaurant.Core.Enitites;
using Restaurant.Common;
using Restaurant.Library;
using Restaurant.DTO;

namespace Restaurant
{
    public class IOMixer : IObject
    {
        public Vector3 baseLine;

        public override void Init()
        {
            id = GlassMixer.id;
            onReleaseFilter.AddInteractors(Mixing.id);
        }

        public override bool OnHandleInteractee(IObject interactee)
        {
            Vector3 worldPos = transform.TransformPoint(baseLine);
            switch (interactee.id)
            {
                case Mixing.id:
                    interactee.SetParent(this);
                    worldPos = transform.InverseTransformPoint(interactee.PositionAfterSettingBottom(worldPos.y));
                    worldPos.x = baseLine.x;
                    worldPos.z = baseLine.z;
                    interactee.MoveTo(worldPos);
                    break;
            }
            // Interactees other than the pot are not moved, but the drop is still reported as
            // handled.
            return true;
        }

        private void OnDrawGizmosSelected()
        {
            Gizmos.color = Color.red;

            Vector3 A = new Vector3(-(Width * 0.5f) + baseLine.x, baseLine.y, baseLine.z);
            Vector3 B = new Vector3(+(Width * 0.5f) + baseLine.x, baseLine.y, baseLine.z);

            A = transform.TransformPoint(A);
            B = transform.TransformPoint(B);

            Gizmos.DrawLine(A, B);
        }

    }
}
