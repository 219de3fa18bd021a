using UnityEngine;

namespace SuperMarket.Core.Systems
{
    /// <summary>
    /// Moves the floor's camera sideways to a target.
    /// </summary>
    public class ScrollingListner
    {
        private readonly InteractiveSystem system;

        public ScrollingListner(InteractiveSystem system)
        {
            this.system = system;
        }

        public void SetTargetPosition(Vector2 target)
        {
            system.CameraPositionX = target.x;
        }
    }
}
