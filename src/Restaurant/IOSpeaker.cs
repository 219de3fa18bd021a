/*
 * A speaker that moves to the next music clip on each tap. It shows its "open" child whenever a
 * clip other than the first is playing. It returns null from OnPointerDown, so it is only tapped,
 * never picked up.
 */
using UnityEngine;
using Restaurant.Core.Enitites;

namespace Restaurant
{
    public class IOSpeaker : IOSimpleRes
    {
        AudioSource music;
        AudioClip clippp;
        public AudioClip[] audioClips;
        int current = 0;
        GameObject open;

		/// <summary>
		/// Does not call base.Init, so only this id is set and no release interactors are added.
		/// </summary>
		public override void Init()
		{

            id = 0x141E;
            music = GetComponent<AudioSource>();
            open = transform.Find("open").gameObject;
            open.SetActive(false);
		}
        public override bool OnTap(Vector2 worldPos, int pointerId) {
            ChangeMuisic();
			return true;
        }


  


        void ChangeMuisic() {
            // The index is raised first, so the first tap plays clip 1. With 3 clips the sequence
            // is 1, 2, 0, 1. An empty array makes the modulo throw.
            current = (++current) % audioClips.Length;
            clippp = audioClips[current];
            music.clip = clippp;
            music.Play();
            // The open child is hidden only on clip 0, the starting clip.
            if (current == 0) {

                open.SetActive(false);
            }
            else
            {
                open.SetActive(true);
            }
        }
        public override IObject OnPointerDown(Vector2 worldPoint, int pointerId)
        {
            return null;
		}
        public virtual IObject OnPointerDrag(Vector2 worldPoint, int pointerId)
		{
			return null;
		}

    }

}
