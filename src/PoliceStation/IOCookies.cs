/*
 * An eatable with id 39 that remembers where it started. Init stores its local position, world
 * position and parent. Eating it trashes it. Trashing either destroys a copy made at runtime
 * (isCreated) or starts Regenerate with the stored parent and local position. ResetPosition moves
 * it far away for five seconds, then puts it back at its start world position with no parent and
 * releases it.
 */
using PoliceStation.Core.Enitites;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PoliceStation
{
    public class IOCookies : IOEatable
    {
        [HideInInspector]
        public bool isSliceable;
        [HideInInspector]
        public bool isCreated;
        public string slicedPrefabName;
        public Transform origParent;
        public Vector3 origPos;
        public Vector3 initPos;
        public override void Init()
        {
            base.Init();
            id = 39;
            onReleaseFilter.AddInteractors(new int[] { 29, 101, 20, 104, 26, 25 });

            // Captured in Init, so later re-parenting doesn't move the restore point.
            origPos = LocalPosition;
            initPos = transform.position;
            origParent = transform.parent;
        }

        public override void OnConsume()
        {
            OnTrashed();
        }

        public override bool OnTrashed()
        {
            if (isCreated)
            {
                print("OnTrash Foodd ");
                Destroy(gameObject);
                return true;
            }

            // Started on the system rather than on this object, so the coroutine isn't tied to
            // this object staying active.
            iSystem.StartCoroutine(Regenerate(origParent, origPos));
            return true;
        }

        public void SetStatic(bool status)
        {
            isStatic = status;
            print("static called " + status);

        }

        public override IEnumerator ResetPosition()
        {
            // Moves it far below and far back in z while it waits.
            Position = new Vector3(Position.x, -25, 10);
            yield return new WaitForSeconds(5);
            gameObject.SetActive(true);
            transform.position = initPos;
            SetParent(null);
            // Releases it after the reset, so it is handled as if it had been dropped at its
            // start.
            OnReleased();
        }
    }
}
