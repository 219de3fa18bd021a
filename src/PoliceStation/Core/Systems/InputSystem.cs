using System.Collections.Generic;
using PoliceStation.Core.Enitites;
using UnityEngine;

namespace PoliceStation.Core.Systems
{
    /// <summary>
    /// Turns the touches into pointer calls: a touch that begins on an object goes as OnPointerDown to
    /// the front-most one under it that takes it, its moves as OnPointerDrag and its end as OnPointerUp.
    /// A short press that hardly moved is also a tap, given to the front-most object under it that
    /// takes it.
    /// </summary>
    public class InputSystem
    {
        private const float TapTime = 0.5f;
        private const float TapDistance = 0.5f;
        private const float ScrollEdge = 0.1f;
        private const float ScrollSpeed = 5f;

        private readonly InteractiveSystem system;
        private readonly Dictionary<int, IObject> dragged = new Dictionary<int, IObject>();
        private readonly Dictionary<int, Vector2> pressPoints = new Dictionary<int, Vector2>();
        private readonly Dictionary<int, float> pressTimes = new Dictionary<int, float>();
        private Vector2 lastScreenPoint;

        public InputSystem(InteractiveSystem system)
        {
            this.system = system;
        }

        private Camera Camera => system.Camera ? system.Camera : Camera.main;

        public void Update()
        {
            foreach (Touch touch in Input.touches)
            {
                int id = touch.fingerId;
                Vector2 point = Camera.ScreenToWorldPoint(touch.position);
                lastScreenPoint = touch.position;
                IObject owner;
                dragged.TryGetValue(id, out owner);
                switch (touch.phase)
                {
                    case TouchPhase.Began:
                        pressPoints[id] = point;
                        pressTimes[id] = Time.time;
                        foreach (IObject hit in system.GetIObjectsAt(point))
                        {
                            IObject pressed = hit.OnPointerDown(point, id);
                            if (pressed)
                            {
                                dragged[id] = pressed;
                                break;
                            }
                        }
                        break;
                    case TouchPhase.Moved:
                    case TouchPhase.Stationary:
                        if (owner)
                        {
                            owner.OnPointerDrag(point, id);
                        }
                        break;
                    default:
                        dragged.Remove(id);
                        if (owner)
                        {
                            owner.OnPointerUp(point, id);
                        }
                        if (pressTimes.ContainsKey(id) && Time.time - pressTimes[id] <= TapTime && (point - pressPoints[id]).magnitude <= TapDistance)
                        {
                            foreach (IObject hit in system.GetIObjectsAt(point))
                            {
                                if (hit.OnTap(point, id))
                                {
                                    break;
                                }
                            }
                        }
                        pressTimes.Remove(id);
                        break;
                }
            }
        }

        /// <summary>
        /// While a finger is near the left or right edge of the screen, the camera moves that way,
        /// as far as the room's bounds allow.
        /// </summary>
        public void AutoScroll()
        {
            float direction = lastScreenPoint.x < Screen.width * ScrollEdge ? -1f : lastScreenPoint.x > Screen.width * (1f - ScrollEdge) ? 1f : 0f;
            Bounds room = system.GetComponent<BoxCollider2D>().bounds;
            float halfWidth = Camera.orthographicSize * Screen.width / Screen.height;
            Vector3 pos = Camera.transform.position;
            if (direction == 0f || room.max.x - room.min.x < 2f * halfWidth)
            {
                return;
            }
            pos.x = Mathf.Clamp(pos.x + direction * ScrollSpeed * Time.deltaTime, room.min.x + halfWidth, room.max.x - halfWidth);
            Camera.transform.position = pos;
        }
    }
}
