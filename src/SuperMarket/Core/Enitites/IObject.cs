/*
 * A base for draggable scene objects. On registration it registers itself and a touch collider
 * with the ISystem. OnPointerDown claims one pointer, and OnSelected unparents the object and
 * lifts it to z -45. IUpdate chases the touch point, and each Position set passes through
 * OnPositionUpdate to OnMoved, which looks for a hover target. OnPointerUp calls OnReleased, which
 * hands the object to the hover target, then to the first overlapping entity that accepts it, and
 * otherwise to the main ground. MoveTo, DropTo and OnSelected share moveCoroutine, so a new move
 * stops the old one.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SuperMarket.Core.Systems;
using SuperMarket.Entity;
using SuperMarket.Library.Extensions;
using System.Collections;
using SuperMarket.Library;

namespace SuperMarket.Core.Enitites
{
    public abstract class IObject : IEntity, IComparable<IObject>
    {
        [SerializeField]
        protected bool isStatic;

        /// <summary>
        /// offset is the object's position minus the touch point at press time. Elevate later
        /// raises offset.y.
        /// </summary>
        protected Vector2 offset, speed;
        protected Vector2 prevPos;
        protected Vector2 currPos;
        protected Vector2 touchPoint;

        /// <summary>
        /// triggers are enabled in OnRegistered, so GetCastedInteractors also finds trigger
        /// colliders.
        /// </summary>
        ContactFilter2D contactFilter;
        public bool onRelease = true;

        protected Coroutine moveCoroutine;

        [SerializeField]
        protected AudioClip pickClip, groundHitClip, releasedClip;

        public Vector3 Position 
        {
            get
            {
                return this.transform.position;
            }
            set=>OnPositionUpdate(value);
        }

        public Vector3 LocalPosition
        {
            get
            {
                return this.transform.localPosition;
            }
            set
            {
                this.transform.localPosition = value;
            }
        }

        public Vector3 LocalScale
        {
            get
            {
                return this.transform.localScale;
            }
            set
            {
                this.transform.localScale = value;
            }
        }

        public bool IsSelected => draggingPointerId != EMPTY;

        /// <summary>
        /// Holds the EMPTY sentinel whenever no pointer is dragging the object.
        /// </summary>
        protected int draggingPointerId = EMPTY;

        /// <summary>
        /// A shared buffer for overlap queries; each query sees at most 50 colliders.
        /// </summary>
        Collider2D[] colliders = new Collider2D[50];

        protected Vector2 speedMultiplier = new Vector2(10, 10); //for two axis;

        Collider2D touchCollider;

        /// <summary>
        /// Set by OnMoved during a drag, tried first by OnReleased, then cleared.
        /// </summary>
        protected IEntity hoverInteractor;

        /// <summary>
        /// The touch collider is created lazily. An existing child named "TouchCollider" is reused.
        /// Otherwise a BoxCollider2D child is made on the Layer_9 layer, with its size and offset
        /// copied from MainCollider.
        /// </summary>
        public Collider2D TouchCollider
        {
            get
            {
                if (!touchCollider)
                {
                    Transform touchTransform = transform.Find("TouchCollider");
                    if (touchTransform)
                    {
                        touchCollider = touchTransform.GetComponent<Collider2D>();
                    }
                    if (!touchCollider)
                    {
                        touchCollider = new GameObject("TouchCollider").AddComponent<BoxCollider2D>();
                        touchCollider.gameObject.layer = LayerMask.NameToLayer("Layer_9");
                        touchCollider.transform.SetParent(transform);
                        touchCollider.transform.localPosition = Vector3.zero;
                        ((BoxCollider2D)touchCollider).size = MainCollider.size;
                        touchCollider.offset = MainCollider.offset;
                    }
                }
                return touchCollider;
            }
        }

        protected override void Awake()
        {
            base.Awake();
            if(!groundHitClip)
                groundHitClip = Resources.Load<AudioClip>("Audio/ground_hit");
        }

        public override void OnRegistered()
        {
            iSystem.RegisterIObject(this);
            iSystem.RegisterTouchCollider(TouchCollider, this);

            contactFilter.useTriggers = true;

        }

        public override void OnUnRegistered()
        {
            iSystem.UnRegisterIObject(this);
            iSystem.UnRegisterTouchCollider(TouchCollider, this);
        }

        public virtual void IUpdate()
        {
            if (isStatic) return;
            if (draggingPointerId != EMPTY)
            {
                // The target is the touch point plus the grab offset, and speed is the target
                // minus the position recorded on the previous update. Example: a gap of 1 unit
                // with Time.deltaTime 0.02 gives a step of 1 × 10 × 0.02 = 0.2 units.
                currPos = touchPoint + offset;
                speed = currPos - prevPos;
                prevPos = transform.position;
                Vector3 pos = transform.position;
                pos.x += speed.x * speedMultiplier.x * Time.deltaTime;
                pos.y += speed.y * speedMultiplier.y * Time.deltaTime;
                // This goes through the Position setter, so each drag step triggers the hover
                // search in OnMoved.
                Position = pos;
            }
        }
        protected virtual Vector3 OnPositionUpdate(Vector3 newPosition)
        {
            // The delta is measured before the transform changes, so OnMoved receives the actual
            // movement. The setter discards the returned value.
            Vector2 moveVector2 = newPosition - Position;
            this.OnMoved(moveVector2);
            transform.position = newPosition;
            return newPosition;
        }

        public virtual int GetTouchableInstanceID()
        {
            return TouchCollider.GetInstanceID();
        }

        public virtual IObject OnPointerDown(Vector2 worldPoint, int pointerId)
        {
            // Only the first pointer claims the object; others get null until it is released.
            if (draggingPointerId == EMPTY)
            {
                touchPoint = worldPoint;
                offset = gameObject.transform.position - new Vector3(worldPoint.x, worldPoint.y, 0);
                currPos = prevPos = transform.position;
                draggingPointerId = pointerId;
                OnSelected();
                return this;
            }
            return null;
        }

        protected virtual void OnSelected()
        {
			Stub.LogEvent("Object Selected",
				"Name",
				gameObject.name);
			// A static object still logs the selection but is not unparented, lifted or animated.
			if (isStatic) return;

            SetParent(null);
            // The object is forced to z -45 while held, and any running move is cancelled.
            Position = Position.SetZ(-45);

            if (moveCoroutine != null)
                StopCoroutine(moveCoroutine);

            // Elevate is not stored in moveCoroutine, so a later MoveTo does not stop it.
            StartCoroutine(Elevate());
            PlayPickSound();
        }

        public virtual IObject OnPointerDrag(Vector2 worldPoint, int pointerId)
        {
            if (draggingPointerId == pointerId)
            {
                touchPoint = worldPoint;
                // Scrolling is requested on every drag event from the owning pointer.
                iSystem.iInputSystem.AutoScroll();
                return this;
            }
            return null;
        }

        public virtual IObject OnPointerUp(Vector2 worldPoint, int pointerId)
        {
            if (draggingPointerId == pointerId)
            {
                draggingPointerId = EMPTY;
                OnReleased();
                return this;
            }
            return null;
        }

        internal IEnumerable<IEntity> GetCastedInteractors()
        {

            // MainCollider's overlaps fill the shared buffer. Colliders with no entity registered
            // in iSystem are skipped. The iterator runs only when enumerated.
            var hitCount = MainCollider.OverlapCollider(contactFilter, colliders);

            SortColliders(hitCount, colliders);

            for (int i = 0; i < hitCount; i++)
            {
                int id = colliders[i].GetInstanceID();
                IEntity ie = iSystem.GetIEntityByInstanceId(id);
                if (ie)
                    yield return ie;
            }
        }

        /// <summary>
        /// Finds runs of neighbours whose z rises by less than 0.07, or falls, and sorts each run
        /// by distance to this object. Example: z values 0, 0.05 and 0.5 form one run of the first
        /// two, because 0.5 minus 0.05 is 0.45, which ends the run.
        /// </summary>
        void SortColliders(int count, Collider2D[] colliders)
        {
            float _threshold = 0.07F;

            int _start = -1, _end = -1;

            for (int i = 1; i < count; i++)
            {
                if (colliders[i].transform.position.z - colliders[i - 1].transform.position.z < _threshold)
                {
                    if (_start == -1)
                        _start = i - 1;
                    _end = i;
                }
                else if (_start != -1)
                {
                    SortList(colliders, _start, _end);
                    _start = _end = -1;
                }
            }
            if (_start != -1)
            {
                SortList(colliders, _start, _end);
            }
        }

        /// <summary>
        /// Sorts the range from..to inclusive by squared distance from this object's position,
        /// nearest first, swapping in place.
        /// </summary>
        void SortList(Collider2D[] colliders, int from, int to)
        {
            for (int i = from; i <= to; i++)
            {
                for (int j = i + 1; j <= to; j++)
                {
                    float disSq1 = (Position - colliders[i].transform.position).sqrMagnitude;
                    float disSq2 = (Position - colliders[j].transform.position).sqrMagnitude;
                    if (disSq2 < disSq1)
                    {
                        //swap
                        var temp = colliders[i];
                        colliders[i] = colliders[j];
                        colliders[j] = temp;
                    }
                }
            }
        }

        /// <summary>
        /// z snaps to the target at once, in local or world space. Only x and y animate, and any
        /// running move is stopped first.
        /// </summary>
        public void MoveTo(Vector3 newPos, LerpFunction lerpFunction = null, bool onParent = false)
        {
            if(onParent)
                LocalPosition = LocalPosition.SetZ(newPos.z);
            else
                transform.position = transform.position.SetZ(newPos.z);
            if (moveCoroutine != null)
                StopCoroutine(moveCoroutine);
            moveCoroutine = StartCoroutine(MoveToCoroutine(newPos, lerpFunction, onParent));
        }

        IEnumerator MoveToCoroutine(Vector3 end, LerpFunction lerpFunction = null, bool isLocal = false)
        {
            Vector3 start = isLocal? LocalPosition : transform.position;
            // Without a LerpFunction, the step is 5 × deltaTime, fixed at the start, and each
            // iteration waits one frame. At 0.02 s per frame, alpha rises by 0.1 and the move
            // takes about ten frames.
            float step = lerpFunction == null ? 5 * Time.deltaTime : lerpFunction.step;
            EasingFunction.Function function = lerpFunction == null ? EasingFunction.Linear : lerpFunction.function;
            WaitForSeconds wait = lerpFunction == null ? null : lerpFunction.wait;
            bool playGroundHitSound = lerpFunction == null ? false : lerpFunction.playGroundHitSound;

            float alpha = 0;

            while (true)
            {
                if(isLocal)
                    LocalPosition = start.Lerp(end, alpha, function);
                else
                    transform.position = start.Lerp(end, alpha, function);
                // The ground-hit sound plays once, after alpha passes about 0.36. On that
                // iteration the end check is skipped, so the loop runs one more step.
                if (alpha > .3636363636f && playGroundHitSound)
                {
                    PlayGroundHitSound();
                    playGroundHitSound = false;
                }
                else if(alpha >= 1)
                    break;
                yield return wait;
                alpha += step;
            }

            // Cleared before OnFinish, so a move that OnFinish starts keeps its handle.
            moveCoroutine = null;

            if (lerpFunction != null && lerpFunction.OnFinish != null)
                lerpFunction.OnFinish(this);
        }

        protected virtual void OnMoved(Vector2 moveVector)
        {
            if (isStatic)
            {
                return;
            }
            // Hover is searched only while dragged. It is cleared first, so leaving every target
            // resets it, and the first matching entity whose OnHover agrees is kept.
            if(draggingPointerId != EMPTY)
            {
                hoverInteractor = null;
                foreach(var interactee in GetCastedInteractors())
                {
                    if (onReleaseFilter.IsMatch(interactee.id) && OnHover(interactee))
                    {
                        hoverInteractor = interactee;
                        break;
                    }
                }
            }
        }

        public virtual void OnReleased()
        {
            if (isStatic) return;
            IEntity resultEntity = null;
            // The hover target is tried first. If it refuses, the overlaps are scanned in sorted
            // order.
            if(hoverInteractor && OnHandleInteractor(hoverInteractor))
            {
                resultEntity = hoverInteractor;
            }else
            {
                foreach (var interactee in GetCastedInteractors())
                {
                    if (onReleaseFilter.IsMatch(interactee.id) && OnHandleInteractor(interactee))
                    {
                        resultEntity = interactee;
                        break;
                    }
                    else if(interactee.OnObstructInteractee(this))
                    {
                        Debug.Log(name + " obstructed By "+ interactee, interactee);
                        break;
                    }
                }
            }

            if (resultEntity)
            {
                // The analytics event skips walls and ground; the debug log and the release sound
                // do not.
                if (!resultEntity.GetComponent<IEWall>() && !resultEntity.GetComponent<IEGround>())
                {
					Stub.LogEvent(gameObject.name,
                           "handled by",
                           resultEntity + "");

                }
                Debug.Log(name +" handled By "+resultEntity, resultEntity);
                
				PlaySound(releasedClip);

                

            }
            else
            {
                iSystem.mainGround.OnHandleInteractee(this);
            }
            hoverInteractor = null;
        }

        public virtual bool OnHover(IEntity interactor)
        {
            return false;
        }

        public virtual bool OnTap(Vector2 worldPos, int pointerId)
        {
            return false;
        }

        public virtual bool OnHandleInteractor(IEntity intercator)
        {
            // The target entity decides through its own OnHandleInteractee.
            return intercator.OnHandleInteractee(this);
        }

        /// <summary>
        /// Orders by descending z. Example: this at z 1 and the other at z 2 returns 1, so this
        /// object sorts after the other.
        /// </summary>
        public int CompareTo(IObject other)
        {
            if (other.Position.z > Position.z)
                return 1;
            else if (other.Position.z < Position.z)
                return -1;
            return 0;
        }

        public virtual void PlayGroundHitSound() => PlaySound(groundHitClip);
        public virtual void PlayPickSound() => PlaySound(pickClip);

        public void DropTo(float worldBotton, float zOrder)
        {
            Vector3 pos = PositionAfterSettingBottom(worldBotton);
            pos.z = zOrder;
            // A vertical drop of more than 2 units bounces through FallFromAbove; a smaller one
            // uses a plain MoveTo. Example: y 5 to y 1 falls.
            if (Mathf.Abs(Position.y - pos.y) > 2)
            {
                if (moveCoroutine != null)
                    StopCoroutine(moveCoroutine);
                moveCoroutine = StartCoroutine(FallFromAbove(pos));
            }
            else
            {
                MoveTo(pos);
            }
        }

        private IEnumerator FallFromAbove(Vector3 targetPosition)
        {
            bool playGroundHitSound = true;
            var startPosition = Position;
            float k=0;
            while (true)
            {
                // k rises by 0.04 per frame, so the fall lasts 25 frames. The ground-hit sound
                // plays once k passes 0.5.
                if(k > .5f && playGroundHitSound)
                {
                    PlayGroundHitSound();
                    playGroundHitSound = false;
                }
                Vector3 pos;
                // x is passed k until 0.5 and 1 after, so x is at its target for the whole bounce
                // phase and never bounces.
                pos.x = EaseOutSingleBounce(startPosition.x, targetPosition.x, k<.5f?k:1);
                pos.y = EaseOutSingleBounce(startPosition.y, targetPosition.y, k);
                pos.z = targetPosition.z;
                Position = pos;
                // Clamp01 makes k exactly 1 on the last step, so this exact comparison ends the
                // loop.
                if (k == 1) break;
                k = Mathf.Clamp01(k + 4f * 0.01f);
                yield return null;
            }
        }

        float EaseOutSingleBounce(float start, float end, float value)
        {
            // The first half eases in from start to end. Between 0.5 and 0.75 the value rebounds 1
            // unit against the travel direction, and by 1 it eases back to end. Example: start 5
            // and end 1 give 1 at 0.5, 2 at 0.75 and 1 at 1.
            end -= start;
            if (value < .5f) return end * EasingFunction.EaseInQuad(0, 1, value *2) + start;
            if (value < .75)
            {
                value -= .5f;
                return 1.00f * Mathf.Sign(-end) * EasingFunction.EaseOutQuad(0, 1, value *4) + (end + start);
            }
            value -= .75f;
            return 1.00f*Mathf.Sign(-end) * EasingFunction.EaseInQuad(1, 0, value*4) + (end + start);
        }

        IEnumerator Elevate()
        {
            Vector2 touchStart = touchPoint;

            yield return new WaitForSeconds(.5f);
            // The object lifts only if it is still held after half a second and the touch has
            // moved no more than 1 unit.
            if (draggingPointerId == EMPTY || (touchStart-touchPoint).sqrMagnitude > 1f)
                yield break;
            float origOffset = offset.y;
            float finalOffset = offset.y + 1;
            float step = 0.1f;
            float progress = 0;
            while (true)
            {

                // Over about ten frames, the grab offset eases up by 1 unit, raising the held
                // object above the touch point.
                offset.y = EasingFunction.EaseOutCirc(origOffset, finalOffset, progress);
                if (progress == 1)
                    break;
                progress = Mathf.Clamp01(progress + step);
                yield return null;
            }
        }

    }
}
