/*
 * Shelf that accepts any item, without the base check on its bottom, and places it with the base
 * placement. It plays the barcode scanner sound in place of the drop sound and, if one is
 * assigned, plays the scanning animation.
 */
using SuperMarket.Core.Enitites;
using UnityEngine;

namespace SuperMarket.Entity
{
    public class IEScanner : IEShelf
    {
        public GameObject scanningAnim;

        public override void Init()
        {
            base.Init();
            // Loaded after base.Init, so it replaces the drop sound that base.Init sets.
            acceptInterateeSound = Resources.Load<AudioClip>("Audio/barcode scanner");
        }

        public override bool OnHandleInteractee(IObject interactee)
        {
            HandleInteractee(interactee);
            if ((bool)scanningAnim)
            {
                scanningAnim.GetComponent<Animator>().Play("anim0");
            }
            return true;
        }

        protected override float SetPlacementRange(float pos)
        {
            pos = Mathf.Clamp(pos, (0f - Width) / 2f * placementRange, Width / 2f * placementRange);
            return pos;
        }

        public override void OnChildRemoved(IEntity child)
        {
            base.OnChildRemoved(child);
        }
    }
}
