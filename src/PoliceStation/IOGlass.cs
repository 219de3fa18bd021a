/*
 * A liquid carrier with id 24 that a mouth can drink from. When an IEMouth hovers and the filler
 * sprite isn't transparent black, the glass reports itself to the mouth. If no drink is running,
 * it starts a coroutine that empties the filler once the two colliders have overlapped for 1.5
 * seconds. The drinking flag blocks a second coroutine until the first ends.
 */
using PoliceStation.Core.Enitites;
using PoliceStation.Core.Enitites.Character;
using PoliceStation.Library.Extensions;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PoliceStation
{
    public class IOGlass : IOLiquidCarrier
    {
        SpriteRenderer fillerRenderer;
        /// <summary>
        /// Transparent black marks an empty glass. IOLiquidCarrier sets the same colour at start.
        /// </summary>
        Color emptyColor = new Color(0, 0, 0, 0f);
        AudioClip drinkClip;
        bool drinking;
        public override void Init()
        {
            base.Init();

            id = 24;
            onReleaseFilter.AddInteractors(new int[] { 40, 104, 25, 26 });
            fillerRenderer = transform.Find("filler").GetComponent<SpriteRenderer>();

            groundHitClip = Resources.Load<AudioClip>("Audio/ceramic_impact");
            drinkClip = Resources.Load<AudioClip>("Audio/drinking");
        }


        public override bool OnHover(IEntity interactor)
        {
            if (interactor as IEMouth)
            {
                // Color.Equals compares all four channels exactly, so any filled colour counts as
                // not empty.
                if (!fillerRenderer.color.Equals(emptyColor))
                {
                    (interactor as IEMouth).OnDrinkableHover(this);
                    if (!drinking)
                        StartCoroutine(OnDrink(interactor as IEMouth));
                }
            }
            return base.OnHover(interactor);
        }

        public IEnumerator OnDrink()
        {
            drinking = true;
            yield return new WaitForSeconds(1.5f);
            fillerRenderer.color = new Color(0, 0, 0, 0f);
        }

        public IEnumerator OnDrink(IEMouth mouth)
        {
            drinking = true;
            var t = 1.5f;
            // A do-while, so at least one frame passes. The loop ends when the glass and the mouth
            // stop overlapping or when 1.5 seconds run out; at 60 fps that is about 90 frames.
            do
            {
                yield return null;
                t -= Time.deltaTime;
            } while (Overlapping(mouth.MainCollider.bounds, MainCollider.bounds) && t > 0f);

            // Emptied only if the timer ran out. Pulling away early keeps the liquid.
            if(t <= 0)
            {
                fillerRenderer.color = new Color(0, 0, 0, 0f);
                PlaySound(drinkClip, true);
            }
            // Cleared on both paths, so the next hover can start a new drink.
            drinking = false;
        }

        /// <summary>
        /// A strict overlap on x and y only. Touching edges don't count, and z is ignored.
        /// </summary>
        bool Overlapping(Bounds b1, Bounds b2)
        {
            bool right = b1.min.x < b2.max.x;
            bool left = b1.max.x > b2.min.x;
            bool top = b1.max.y > b2.min.y;
            bool bottom = b1.min.y < b2.max.y;
            return right && left && top && bottom;
        }

        IEnumerator MoveDownwards()
        {
            // Drops the glass 2 units, then releases it after half a second so release handling
            // runs at the new spot.
            var pos = Position;
            pos.y -= 2;
            MoveTo(pos);
            yield return new WaitForSeconds(0.5f);
            OnReleased();
        }
    }
}
