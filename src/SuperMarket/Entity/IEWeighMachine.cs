/*
 * Scale that shows a running weight. Each accepted item adds its Width times 20, truncated to an
 * int, and each removed child subtracts the same amount. The total is shown as text ending in
 * ".00".
 */
using SuperMarket.Core.Enitites;
using TMPro;
using UnityEngine;

namespace SuperMarket.Entity
{
    public class IEWeighMachine : IEShelf
    {
        public TextMeshProUGUI weighingText;

        private int w;

        public override void Init()
        {
            base.Init();
            // w starts at 0, so the display begins at "0.00".
            SetText(w);
            acceptInterateeSound= Resources.Load<AudioClip>("Audio/weight machine");
        }

        public override bool OnHandleInteractee(IObject interactee)
        {
            if (interactee.Bottom < Bottom)
            {
                return false;
            }
            HandleInteractee(interactee);
            // For example, a Width of 0.73 adds (int)14.6 = 14.
            w += (int)(interactee.Width * 20f);
            weighingText.SetText(w + ".00");
            SetText(w);
            return true;
        }
        public override void OnChildRemoved(IEntity child)
        {
            base.OnChildRemoved(child);
            // The same truncation is used as when adding, so removing an item takes away exactly
            // what placing it added.
            w -= (int)(child.Width * 20f);
            SetText(w);
        }
        private void SetText(int w)
        {
            weighingText.SetText(w + ".00");
        }

        protected override float SetPlacementRange(float pos)
        {
            pos = Mathf.Clamp(pos, (0f - Width) / 2f * placementRange, Width / 2f * placementRange);
            return pos;
        }
    }
}
