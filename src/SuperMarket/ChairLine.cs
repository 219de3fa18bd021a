using UnityEngine;

namespace SuperMarket
{
    /// <summary>
    /// The line, above the object's origin, that rests on a chair's base line.
    /// </summary>
    public class ChairLine : MonoBehaviour
    {
        public float restingLine;

        void OnDrawGizmosSelected()
        {
            Gizmos.color = Color.red;
            Vector3 t = transform.position;
            t.x -= 1;
            t.y += restingLine;
            t.z -= 0.1f;
            Vector3 t2 = transform.position;
            t2.x += 1;
            t2.y += restingLine;
            t2.z -= 0.1f;
            Gizmos.DrawLine(t, t2);
        }
    }
}
