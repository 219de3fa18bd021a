/*
 * Machine that holds one drink (id 36 or 37) at a time, within a fifth of its width, and recolours
 * its liquid sprite according to which drink it holds.
 */
using SuperMarket.Core.Enitites;
using UnityEngine;

namespace SuperMarket.Entity
{
    public class IETeaMachine : IEShelf
    {
        public GameObject Liquid;

        private Color color;

        private Color newColor;

        public override void Init()
        {
            base.Init();
            // The liquid's starting colour is saved so that a drink with id 36 can restore it.
            color = Liquid.GetComponent<SpriteRenderer>().color;
            placementRange=0.2f;
        }

        public override bool OnHandleInteractee(IObject interactee)
        {
            if (interactee.id != 36 && interactee.id != 37)
            {
                return false;
            }
            // An item below the machine's bottom is refused, and so is any item while a child is
            // already present.
            if (interactee.Bottom < Bottom || base.transform.childCount > 0)
            {
                return false;
            }
            HandleInteractee(interactee);
            if (interactee.id == 37)
            {
                // Lerping at 0.2 gives (0.8, 0.2, 0, 1), which is red shifted slightly toward
                // green.
                newColor = Color.Lerp(Color.red, Color.green, 0.2f);
                Liquid.GetComponent<SpriteRenderer>().color = newColor;
            }
            if (interactee.id == 36)
            {
                Liquid.GetComponent<SpriteRenderer>().color = color;
            }
            return true;
        }

        protected override float SetPlacementRange(float pos)
        {
            pos = Mathf.Clamp(pos, (0f - Width) / 2f * placementRange, Width / 2f * placementRange);
            return pos;
        }
    }
}
