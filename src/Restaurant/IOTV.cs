/*
 * A fixed TV object that switches its video player on and off on each tap and plays a sound each
 * time.
 */
using Restaurant.Core.Enitites;
using UnityEngine;

namespace Restaurant
{
    public class IOTV : IOSimpleRes
    {
        public GameObject videoPlayer;
        private bool isPlaying = false;

        private AudioClip tv;

        public override void Init()
        {
            // Marks the TV static; the video player starts hidden.
            isStatic = true;
            videoPlayer.SetActive(false);
            tv = Resources.Load<AudioClip> ("Audio/tv on and off");
        }

        public override bool OnTap(Vector2 worldPos, int pointerId)
        {
            // Each tap flips the state, so taps alternate between showing and hiding the video
            // player.
            isPlaying = !isPlaying;

            PlaySound(tv,true);
            if (isPlaying)
            {
                videoPlayer.SetActive(true);
            }
            else
            {
                videoPlayer.SetActive(false);
            }



            return true;

        }

        /// <summary>
        /// Presses produce no object, so the TV responds in this class only through OnTap.
        /// </summary>
        public override IObject OnPointerDown(Vector2 worldPoint, int pointerId)
        {
            return null;
        }
    }
}
