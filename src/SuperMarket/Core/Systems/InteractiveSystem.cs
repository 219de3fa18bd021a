/*
 * Keeps one floor's registries and drives its per-frame loop. Entities register under their main
 * collider's instance id. Objects register their touch colliders, so GetIObjectsAt can hit-test a
 * point. Awake builds the input system and the scroller, which both call back into this system, so
 * they exist before the first Update.
 */
using System.Collections.Generic;
using SuperMarket.Core.Enitites;
using SuperMarket.Library.Input;
using UnityEngine;

namespace SuperMarket.Core.Systems
{
    /// <summary>
    /// The root of one floor. Its BoxCollider2D gives the floor's bounds. It keeps the floor's
    /// objects, their touch colliders and the main collider of every entity; each frame it runs the
    /// input system, then IUpdate and IEUpdate on every object.
    /// </summary>
    [RequireComponent(typeof(BoxCollider2D))]
    public class InteractiveSystem : MonoBehaviour
    {
        public Camera Camera;
        public IEGround mainGround;
        public InputSystem iInputSystem;
        public ScrollingListner scrollingListner;

        private readonly List<IObject> iObjects = new List<IObject>();
        private readonly Dictionary<Collider2D, IObject> touchColliders = new Dictionary<Collider2D, IObject>();
        /// <summary>
        /// The key is the main collider's instance id, so GetIEntityByInstanceId can turn a
        /// collider back into its entity. An entity registered with the same collider replaces the
        /// earlier one.
        /// </summary>
        private readonly Dictionary<int, IEntity> entities = new Dictionary<int, IEntity>();

        public float CameraPositionX
        {
            get => Camera.transform.position.x;
            // Only x changes; the camera keeps its y and z.
            set => Camera.transform.position = new Vector3(value, Camera.transform.position.y, Camera.transform.position.z);
        }

        private void Awake()
        {
            iInputSystem = new InputSystem(this);
            scrollingListner = new ScrollingListner(this);
        }

        private void Update()
        {
            // Input runs first, so pointer calls made this frame are already applied when the
            // updates below run.
            iInputSystem.Update();
            // This iterates a copy, so an object that registers or unregisters during its update
            // does not break the loop. A destroyed object fails the check below and is skipped.
            foreach (IObject iObject in iObjects.ToArray())
            {
                if (iObject)
                {
                    iObject.IUpdate();
                    iObject.IEUpdate();
                }
            }
        }

        public void RegisterIObject(IObject iObject)
        {
            iObjects.Add(iObject);
        }

        public void UnRegisterIObject(IObject iObject)
        {
            iObjects.Remove(iObject);
        }

        public void RegisterTouchCollider(Collider2D touchCollider, IObject iObject)
        {
            // Indexer assignment: registering the same collider again points it at the new object
            // instead of throwing.
            touchColliders[touchCollider] = iObject;
        }

        public void UnRegisterTouchCollider(Collider2D touchCollider, IObject iObject)
        {
            // Removal goes by the collider key alone.
            touchColliders.Remove(touchCollider);
        }

        public void RegisterIEntity(IEntity entity)
        {
            entities[entity.MainCollider.GetInstanceID()] = entity;
        }

        public void UnRegisterIEntity(IEntity entity)
        {
            entities.Remove(entity.MainCollider.GetInstanceID());
        }

        public IEntity GetIEntityByInstanceId(int instanceId)
        {
            IEntity entity;
            return entities.TryGetValue(instanceId, out entity) ? entity : null;
        }

        /// <summary>
        /// The objects whose touch collider holds the point, front-most (smallest z) first.
        /// </summary>
        public List<IObject> GetIObjectsAt(Vector2 worldPoint)
        {
            List<KeyValuePair<Collider2D, IObject>> hits = new List<KeyValuePair<Collider2D, IObject>>();
            foreach (KeyValuePair<Collider2D, IObject> pair in touchColliders)
            {
                // Destroyed colliders or objects still left in the map are skipped here.
                if (pair.Key && pair.Value && pair.Key.OverlapPoint(worldPoint))
                {
                    hits.Add(pair);
                }
            }
            // Ascending z: a hit at z 1 comes before one at z 3, so callers trying each in turn
            // reach the nearest first.
            hits.Sort((a, b) => a.Key.transform.position.z.CompareTo(b.Key.transform.position.z));
            return hits.ConvertAll(pair => pair.Value);
        }
    }
}
