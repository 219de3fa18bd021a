/*
 * Models a sliding fridge door. Each state change moves the door to local z = 1 when open or z = 0
 * when closed. One frame later it enables or disables the main collider of every linked shelf, and
 * it plays the matching slide sound. Init uses the Light id and starts the door closed.
 */
using SuperMarket.Entity;
using System.Collections;
using UnityEngine;

namespace SuperMarket.Object
{
    public class IOOpenDoor : IOTap
    {
        Vector3 pos1 = new Vector3(0f, 0f, 1f);
        Vector3 pos0 = new Vector3(0f, 0f, 0f);
        public IEShelf[] iEShelves;
        public override void Init()
        {
            id = (int)Character.Light;
            isStatic = true;
            onReleaseFilter.AddInteractors((int)Character.Hand);
            // currentState is set to open first so that SetCurrentState(close) has a state to
            // leave.
            currentState = open;
            SetCurrentState(close);
            openClip = Resources.Load<AudioClip>("Audio/fridge door slider open");
            closeClip = Resources.Load<AudioClip>("Audio/fridge door slider close");
        }
        public override void SetCurrentState(GameObject state)
        {
            base.SetCurrentState(state);
            if (currentState == open)
            {
                transform.localPosition = pos1;
                // The shelves can take objects only while the door is open.
                StartCoroutine(SetShelfCollider(true));
                PlaySound(openClip, true, false);
            }
            else
            {
                transform.localPosition = pos0;
                StartCoroutine(SetShelfCollider(false));
                PlaySound(closeClip, true, false);
            }
        }
        private IEnumerator SetShelfCollider(bool flag)
        {
            // The shelf colliders change one frame after the door moves, not in the same frame.
            yield return null;
            // An empty array leaves every shelf unchanged.
            if (iEShelves.Length > 0)
            {
                for (int i = 0; i < iEShelves.Length; i++)
                {
                    iEShelves[i].MainCollider.enabled = flag;
                }
            }
        }
    }
}
