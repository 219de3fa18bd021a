using System.Collections.Generic;
using System.Linq;
using SuperMarket.Core.Systems;
using UnityEngine;

namespace SuperMarket.Core.Enitites
{
    /// <summary>
    /// Base of everything in a floor that can take or be handed an object. Every entity joins the
    /// InteractiveSystem above it when it wakes, then runs Init.
    /// </summary>
    [RequireComponent(typeof(BoxCollider2D), typeof(AudioSource))]
    public abstract class IEntity : MonoBehaviour
    {
        /// <summary>
        /// The value of a pointer id while no pointer owns the object.
        /// </summary>
        public const int EMPTY = -1;

        public int id;
        public bool isContainer;
        public SortedDictionary<int, IEntity> childrenIE;

        /// <summary>
        /// The ids of the entities this one may be hovered over or released onto.
        /// </summary>
        public ReleaseFilter onReleaseFilter = new ReleaseFilter();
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

        /// <summary>
        /// The entities directly below this one in the hierarchy.
        /// </summary>
        public IEnumerable<IEntity> children => transform.Cast<Transform>().Select(t => t.GetComponent<IEntity>()).Where(e => e).ToList();

        protected virtual void Awake()
        {
            audioSource = GetComponent<AudioSource>();
            SetISystem();
            Init();
        }

        public abstract void Init();

        public virtual void IEUpdate()
        {
        }

        /// <summary>
        /// Joins the InteractiveSystem found at or above this object.
        /// </summary>
        public void SetISystem()
        {
            SetISystem(GetComponentInParent<InteractiveSystem>());
        }

        /// <summary>
        /// Leaves the current system, if any, and joins the given one; null only leaves. The system
        /// maps the main collider to this entity before OnRegistered runs.
        /// </summary>
        public void SetISystem(InteractiveSystem system)
        {
            if (iSystem == system)
            {
                return;
            }
            if (iSystem)
            {
                OnUnRegistered();
                iSystem.UnRegisterIEntity(this);
            }
            iSystem = system;
            if (iSystem)
            {
                iSystem.RegisterIEntity(this);
                OnRegistered();
            }
        }

        public virtual void OnRegistered()
        {
        }

        public virtual void OnUnRegistered()
        {
        }

        /// <summary>
        /// The old parent is told first, then the new one. Without a parent the object goes back to
        /// the scene root.
        /// </summary>
        public virtual void SetParent(IEntity parent, Transform parentTransform = null)
        {
            IEntity oldParent = Parent;
            Parent = parent;
            transform.SetParent(parentTransform ? parentTransform : parent ? parent.transform : null);
            if (oldParent)
            {
                oldParent.OnChildRemoved(this);
            }
            if (parent)
            {
                parent.OnChildAttached(this);
            }
        }

        public virtual void OnChildAttached(IEntity child)
        {
        }

        public virtual void OnChildRemoved(IEntity child)
        {
        }

        public virtual bool OnHandleInteractee(IObject interactee)
        {
            return false;
        }

        public virtual bool OnObstructInteractee(IObject interactee)
        {
            return false;
        }

        /// <summary>
        /// The world position at which the bottom of this entity lies at the given height.
        /// </summary>
        public virtual Vector3 PositionAfterSettingBottom(float worldBottom)
        {
            Vector3 pos = transform.position;
            pos.y += worldBottom - Bottom;
            return pos;
        }

        public bool IsOverlapAABB(IEntity other)
        {
            Bounds a = MainCollider.bounds, b = other.MainCollider.bounds;
            return a.min.x < b.max.x && a.max.x > b.min.x && a.min.y < b.max.y && a.max.y > b.min.y;
        }

        public bool IsOverlapPoint(Vector2 worldPoint)
        {
            return MainCollider.OverlapPoint(worldPoint);
        }

        /// <summary>
        /// With restart false a clip that is already playing goes on undisturbed.
        /// </summary>
        public void PlaySound(AudioClip clip, bool restart = true, bool loop = false)
        {
            if (!clip || (!restart && audioSource.isPlaying && audioSource.clip == clip))
            {
                return;
            }
            audioSource.clip = clip;
            audioSource.loop = loop;
            audioSource.Play();
        }

        public void StopSound()
        {
            audioSource.Stop();
        }
    }
}
