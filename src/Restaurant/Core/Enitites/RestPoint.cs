using UnityEngine;

namespace Restaurant.Core.Enitites
{
    /// <summary>
    /// The point of an item, in its own space, that lands on a seat, hand or head.
    /// </summary>
    public class RestPoint : MonoBehaviour
    {
        public Vector2 restPoint;
    }
}
