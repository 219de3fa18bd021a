/*
 * A tomato that can be combined with a brinjal to make vegetable food and returns to its start
 * position when trashed or consumed.
 */
using Restaurant.Core.Enitites;
using UnityEngine;

namespace Restaurant
{
    public class IOTomato : IOPreparable
    {
        public override void Init()
        {
            base.Init();

            onReleaseFilter.AddInteractors(new[] { (int)ID.Chopper, (int)ID.StovePot, 20, (int)ID.Cabbage, (int)ID.Ladle, (int)ID.Brinjal });
            // Records the world position at Init time as initPos.
            initPos = transform.position;
        }

        public override bool OnHandleInteractee(IObject interactee)
        {
            // Any preparable is accepted with true. Only a brinjal starts PrepareFood("VegFood")
            // at the tomato's local position under its current parent.
            if (interactee as IOPreparable)
            {
                if (interactee as IOBrinjal)
                {
                    StartCoroutine(PrepareFood("VegFood", LocalPosition, (IOPreparable)interactee, Parent));
                }
                return true;
            }
            return false;
        }

        public override void OnConsume()
        {
            // Consuming goes through the same path as trashing, which starts the ResetPosition
            // coroutine.
            OnTrashed();
        }

        public override bool OnTrashed()
        {
            StartCoroutine(ResetPosition());
            return true;
        }
    }
}
