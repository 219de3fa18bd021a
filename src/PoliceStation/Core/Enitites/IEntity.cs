using System.Collections.Generic;
using PoliceStation.Core.Systems;
using UnityEngine;

namespace PoliceStation.Core.Enitites {
    /// <summary>
    /// Base of everything in a room that can take or be handed an object. Every entity joins the
    /// InteractiveSystem above it when it wakes, then runs Init.
    /// </summary>
    [RequireComponent(typeof(BoxCollider2D), typeof(AudioSource))]
    public abstract class IEntity : MonoBehaviour {
        /// <summary>
        /// The value of a pointer id while no pointer owns the object.
        /// </summary>
        public const int EMPTY = -1;

        public int id;
        public SortedDictionary<int, IEntity> childrenIE;

        /// <summary>
        /// The ids of the entities this one may be released onto.
        /// </summary>
        protected ReleaseFilter onReleaseFilter = new ReleaseFilter();
        protected InteractiveSystem iSystem;
        protected AudioSource audioSource;
        BoxCollider2D mainCollider;

        public IEntity Parent { get; private set; }

        public BoxCollider2D MainCollider => mainCollider ? mainCollider : (mainCollider = GetComponent<BoxCollider2D>());

        public float Width => MainCollider.bounds.size.x;
        public float Top => MainCollider.bounds.max.y;
        public float Bottom => MainCollider.bounds.min.y;
        public float Left => MainCollider.bounds.min.x;
        public float Right => MainCollider.bounds.max.x;

        protected virtual void Awake() {
            audioSource = GetComponent<AudioSource>();
            SetISystem();
            Init();
        }

        public abstract void Init();

        public virtual void IEUpdate() {
        }

        /// <summary>
        /// Joins the InteractiveSystem found at or above this object.
        /// </summary>
        public void SetISystem() {
            SetISystem(GetComponentInParent<InteractiveSystem>());
        }

        /// <summary>
        /// Leaves the current system, if any, and joins the given one; null only leaves.
        /// </summary>
        public void SetISystem(InteractiveSystem system) {
            if (iSystem == system) {
                return;
            }
            if (iSystem) {
                OnUnRegistered();
            }
            iSystem = system;
            if (iSystem) {
                OnRegistered();
            }
        }

        public virtual void OnRegistered() {
            iSystem.RegisterIEntity(this);
        }

        public virtual void OnUnRegistered() {
            iSystem.UnRegisterIEntity(this);
        }

        /// <summary>
        /// The old parent is told first, then the new one. Without a parent the object goes back to
        /// the scene root.
        /// </summary>
        public virtual void SetParent(IEntity parent, Transform parentTransform = null) {
            var oldParent = Parent;
            Parent = parent;
            transform.SetParent(parentTransform ? parentTransform : parent ? parent.transform : null);
            if (oldParent) {
                oldParent.OnChildRemoved(this);
            }
            if (parent) {
                parent.OnChildAttached(this);
            }
        }

        public virtual void OnChildAttached(IEntity child) {
        }

        public virtual void OnChildRemoved(IEntity child) {
        }

        public virtual bool OnHandleInteractee(IObject interactee) {
            return false;
        }

        /// <summary>
        /// The world position at which the bottom of this entity lies at the given height.
        /// </summary>
        public virtual Vector3 PositionAfterSettingBottom(float bottom) {
            var pos = transform.position;
            pos.y += bottom - Bottom;
            return pos;
        }

        public bool IsOverlapAABB(IEntity other) {
            Bounds a = MainCollider.bounds, b = other.MainCollider.bounds;
            return a.min.x < b.max.x && a.max.x > b.min.x && a.min.y < b.max.y && a.max.y > b.min.y;
        }

        public bool IsOverlapPoint(Vector2 point) {
            return MainCollider.OverlapPoint(point);
        }

        /// <summary>
        /// With restart false a clip that is already playing goes on undisturbed.
        /// </summary>
        public void PlaySound(AudioClip clip, bool restart = true) {
            if (!clip || (!restart && audioSource.isPlaying && audioSource.clip == clip)) {
                return;
            }
            audioSource.clip = clip;
            audioSource.Play();
        }

        public void StopSound() {
            audioSource.Stop();
        }
    }
}
