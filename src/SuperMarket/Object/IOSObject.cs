using System.Collections;
using SuperMarket.Core.Enitites;
using UnityEngine;

namespace SuperMarket.Object
{
    /// <summary>
    /// Base of most shop items. It may go to every receiver of the shop; it can swap between two
    /// looks, each with its own sprite and collider shape; it knows where it started.
    /// </summary>
    public class IOSObject : IOSimple
    {
        public SpriteRenderer spriteRenderer;
        public BoxCollider2D boxCollider2D;
        public Transform Collider1, Collider2;
        public Sprite sprite1, sprite2;
        public AudioClip tapClip;
        public bool acceptSound;
        public Vector3 origPos;
        public Vector3 initPos;
        public Transform origParent;

        public override void Init()
        {
            base.Init();
            onReleaseFilter.AddInteractors(11, 13, 14, 16, 19, 21, 23, 29, 30, 38, 41, (int)Character.FoodBasket);
            spriteRenderer = GetComponent<SpriteRenderer>();
            boxCollider2D = GetComponent<BoxCollider2D>();
            origPos = LocalPosition;
            initPos = transform.position;
            origParent = transform.parent;
        }

        public void SetSprite1()
        {
            spriteRenderer.sprite = sprite1;
            SetCollider1();
        }

        public void SetSprite2()
        {
            spriteRenderer.sprite = sprite2;
            SetCollider2();
        }

        protected virtual void SetCollider1()
        {
            CopyShape(Collider1);
        }

        protected virtual void SetCollider2()
        {
            CopyShape(Collider2);
        }

        void CopyShape(Transform shape)
        {
            BoxCollider2D box = shape ? shape.GetComponent<BoxCollider2D>() : null;
            if (box && boxCollider2D)
            {
                boxCollider2D.offset = box.offset;
                boxCollider2D.size = box.size;
            }
        }

        /// <summary>
        /// Hides the item; ResetPosition brings it back.
        /// </summary>
        public virtual void OnConsume()
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Hides the item; the system, which stays active, brings it back at its own place.
        /// </summary>
        public override bool OnTrashed()
        {
            OnConsume();
            iSystem.StartCoroutine(ResetPosition());
            return true;
        }

        /// <summary>
        /// After 5 s the item is back where it started and released there.
        /// </summary>
        public virtual IEnumerator ResetPosition()
        {
            yield return new WaitForSeconds(5);
            gameObject.SetActive(true);
            transform.position = initPos;
            SetParent(null, null);
            OnReleased();
        }
    }
}
