/*
 * Toy item with id 27 that, when tapped, plays its child animator and a looping gift wrap sound.
 * After CreateToyFunc is called, it spawns a copy of itself at its initial position two seconds
 * later.
 */
using System.Collections;
using SuperMarket.Core;
using UnityEngine;

namespace SuperMarket.Object
{
    public class IOToys : IOSObject
    {
        private Animator animator;

        public override void Init()
        {
            base.Init();
            id = 27;
            onReleaseFilter.AddInteractors(new int[1] { 25 });
            animator = GetComponentInChildren<Animator>();
            tapClip = Resources.Load<AudioClip>("Audio/gift wrap sound");
        }

        public override bool OnTap(Vector2 worldPos, int pointerId)
        {
            // A tap is consumed only when an Animator was found among the children; otherwise it
            // returns false.
            if (animator)
            {
                animator.Play("anim0");
                PlaySound(tapClip, loop: true);
                return true;
            }
            return false;
        }

        public void CreateToyFunc()
        {
            StartCoroutine(CreateToy());
        }

        IEnumerator CreateToy()
        {
            yield return new WaitForSeconds(2f);
            // The copy is given the original's name, replacing the "(Clone)" suffix that
            // Instantiate adds.
            GameObject obj = Instantiate(gameObject, initPos, Quaternion.identity, origParent);
            obj.name = gameObject.name;
        }
    }
}
