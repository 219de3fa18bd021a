/*
 * A drinkable bottle. When a mouth hovers over it while the filler sprite still has colour, the
 * mouth is told and a drinking sound plays. After 1.5 seconds the filler turns transparent, which
 * makes the bottle count as empty.
 */
namespace PoliceStation
{
    using System.Collections;
    using PoliceStation.Core.Enitites;
    using PoliceStation.Core.Enitites.Character;
    using UnityEngine;
    using PoliceStation.Core;

    public class IOBottle : IOLiquidCarrier
    {
        private SpriteRenderer fillerRenderer;
        private AudioClip drinkClip;
        private bool drinking;
        /// <summary>
        /// The filler is treated as empty only when its colour exactly equals this fully
        /// transparent black.
        /// </summary>
        private Color emptyColor = new Color(0, 0, 0, 0);

        public override void Init()
        {
            base.Init();
            id = 24;
            onReleaseFilter.AddInteractors(new int[] { 104 });
            groundHitClip = Resources.Load<AudioClip>("Audio/ceramic_impact");
            fillerRenderer = transform.Find("filler").GetComponent<SpriteRenderer>();
            drinkClip = Resources.Load<AudioClip>("Audio/drinking");
            fillerRenderer.color = new Color(255, 255, 255, 255);
        }

        public override bool OnHover(IEntity interactor)
        {
            if (interactor as IEMouth)
            {
                if (!fillerRenderer.color.Equals(emptyColor))
                {
                    ((IEMouth)interactor).OnDrinkableHover(this);
                    // The flag stops repeated hover calls from starting drink coroutines that
                    // overlap; only OnPointerUp clears it.
                    if (!drinking)
                    {
                        StartCoroutine(OnDrink());
                    }
                }
            }
            return true;
        }
        public IEnumerator OnDrink()
        {
            drinking = true;
            PlaySound(drinkClip);
            yield return new WaitForSeconds(1.5f);
            fillerRenderer.color = new Color(0, 0, 0, 0);
        }

        public override IObject OnPointerUp(Vector2 worldPoint, int pointerId)
        {
            // The returned object counts as true only when it is non-null, and only then is
            // drinking reset. This override itself always returns null.
            if (base.OnPointerUp(worldPoint, pointerId))
            {
                drinking = false;
            }
            return null;
        }
        /// <summary>
        /// Moves the bottle two units down from where it is, then after half a second runs the
        /// normal release handling.
        /// </summary>
        IEnumerator MoveDownwards()
        {
            Vector3 v = Position;
            v.y -= 2;
            MoveTo(v, null, false);
            yield return new WaitForSeconds(.5f);
            OnReleased();
        }
    }
}
