/*
 * A stove pot that takes dropped items and cooks food from them. OnHandleInteractee checks the
 * pot's current children to accept or refuse each dropped item. Accepted items are parented to the
 * pot and lined up on the local baseLine. An egg starts the PrepareFood coroutine, which spawns an
 * omelet food object on the baseLine after one second. The same coroutine also shows a smoke
 * animation and sound, then hides the smoke two seconds later. Init must run first, since it finds
 * the smoke child and loads the sound clip.
 */
using System.Collections;
using Restaurant.Core.Enitites;
using UnityEngine;

namespace Restaurant
{
    public class IOStovePot : IOSimple
    {
        public Vector3 baseLine;
        private IOEgg egg;
        private Animator foggie;
        private GameObject stovePotSmoke;
        private AudioClip foodAudioClip;

        public override void Init()
        {
            base.Init();

            id = (int)ID.StovePot;
            // Registers pan, ladle, egg and brinjal as interactors for the release filter.
            onReleaseFilter.AddInteractors(new[] { (int)ID.Pan, (int)ID.Ladle, (int)ID.Egg, (int)ID.Brinjal });

            FetchChildSmoke();
            foodAudioClip = Resources.Load<AudioClip>("Audio/FoodMakingSound");
        }

        public override bool OnHandleInteractee(IObject interactee)
        {
            // Once an IOFood child exists, any drop returns true without moving or parenting the
            // item.
            if (IsOccupied())
            {
                return true;
            }

            // baseLine is local, so it is converted to world space; SetNewPosition uses only its
            // y.
            Vector3 worldBase = transform.TransformPoint(baseLine);

            switch (interactee.id)
            {
                case (int)ID.Bowl:
                    if (IsPreparablePresent())
                    {
                        return false;
                    }
                    // A bowl is placed directly at baseLine, with no bottom adjustment. It is
                    // refused while any preparable child is present.
                    interactee.SetParent(this, null);

                    interactee.LocalPosition = baseLine;

                    break;
                case (int)ID.Egg:
                    // A second egg, or an egg added to another preparable, is refused, so only one
                    // omelet is started per egg.
                    if (IsEggPresent() || IsPreparablePresent())
                    {
                        return false;
                    }

                    SetNewPosition(interactee, worldBase);
                    StartCoroutine(PrepareFood("OmletFood"));

                    break;
                case (int)ID.Ladle:
                    if (IsPreparablePresent())
                    {
                        return false;
                    }
                    SetNewPosition(interactee, worldBase);
                    break;
                case (int)ID.Tomato:
                    if (IsPreparablePresent())
                    {
                        return false;
                    }
                    // Tomato and brinjal pass an x offset of 0, so they are centred on baseLine
                    // like the ladle.
                    SetNewPosition(interactee, worldBase, 0);
                    break;

                case (int)ID.Brinjal:
                    if (IsPreparablePresent())
                    {
                        return false;
                    }
                    SetNewPosition(interactee, worldBase, 0);
                    break;


                default:

                    return false;
            }
            return true;
        }

        private bool IsOccupied()
        {
            // Only direct children are checked, not deeper descendants.
            foreach (Transform child in transform)
            {
                if (child.GetComponent<IOFood>())
                {
                    return true;
                }
            }

            return false;
        }

        private void FetchChildSmoke()
        {
            // The pot needs a direct child named StovePotSmoke; it starts hidden until
            // PlaySmokeAnim turns it on.
            stovePotSmoke = transform.Find("StovePotSmoke").gameObject;
            stovePotSmoke.SetActive(false);
        }

        private void SetNewPosition(IObject interactee, Vector3 newPos, float incX = 0)
        {          
            interactee.SetParent(this,null);   
            // Bottom alignment is computed in world space, then converted back to local space.
            // After that, x and z are replaced by baseLine, so only the height depends on the
            // item's size.
            newPos = transform.InverseTransformPoint(interactee.PositionAfterSettingBottom(newPos.y)); 
            newPos.x = baseLine.x + incX;
            newPos.z = baseLine.z;
            interactee.MoveTo(newPos, null, true);
        }

        private bool IsEggPresent()
        {
            foreach (Transform child in transform)
            {
                // This also stores the found egg in the egg field, which PrepareFood uses right
                // after the check.
                egg = child.GetComponent<IOEgg>();
                if (egg) { return true;}
            }
            return false;
        }
        private IEnumerator PrepareFood(string foodName)
        {
            // Gives the egg one second before cooking; if the egg was removed in that time,
            // nothing resets it.
            yield return new WaitForSeconds(1f);

            if (IsEggPresent())
            {
                StartCoroutine(egg.ResetPosition());
            }

            FoggAnimation();

            // The food prefab is loaded by name from Resources. It is placed under iSystem before
            // it is logically parented to the pot.
            IOFood food = GameObject.Instantiate(Resources.Load<GameObject>(foodName)).GetComponent<IOFood>();
            food.isCreated = true;
            food.transform.SetParent(iSystem.transform);
            food.SetISystem();
            food.SetParent(this, null);


            // Same bottom alignment as SetNewPosition, but the local position is set directly
            // instead of being moved to.
            Vector3 pos1 = transform.InverseTransformPoint(food.PositionAfterSettingBottom(transform.TransformPoint(baseLine).y));
            pos1.x = baseLine.x;
            pos1.z = baseLine.z;
            food.transform.localPosition = pos1;
            yield return new WaitForSeconds(2f);
            // The smoke object from FoggAnimation is hidden two seconds after the food appears.
            foggie.gameObject.SetActive(false);

        }



        public void FoggAnimation()
        {
            // The smoke prefab is instantiated on first use only and reused for later cooks.
            if (!foggie)
            {
                foggie = GameObject.Instantiate(Resources.Load<Animator>("foodmakingSmoke"));
            }

            foggie.gameObject.SetActive(true);
            foggie.Play("foodmakingSmoke");
            PlaySound(foodAudioClip, true);
            // The smoke is parented to the pot and placed at baseLine on every call.
            foggie.transform.parent = transform;
            foggie.transform.localPosition = baseLine;
        }

        public void PlaySmokeAnim(bool status)
        {
            stovePotSmoke.SetActive(status);
        }

        private void OnDrawGizmosSelected()
        {
            Gizmos.color = Color.red;
            // The gizmo line is one Width wide, centred on baseLine, and converted to world space.
            Vector3 left = new Vector3(-(Width * .5f) + baseLine.x, baseLine.y, baseLine.z);
            Vector3 right = new Vector3((Width * .5f) + baseLine.x, baseLine.y, baseLine.z);
            left = transform.TransformPoint(left);
            right = transform.TransformPoint(right);

            Gizmos.DrawLine(left, right);
        }

        private bool IsPreparablePresent()
        {
            // Any direct child that is an IOPreparable blocks bowls, eggs, ladles, tomatoes and
            // brinjals.
            foreach (Transform child in transform)
            {
                if (child.GetComponent<IOPreparable>())
                {
                    return true;
                }
            }

            return false;
        }
    }
}
