/*
 * Models a speaker that toggles a looping sound. Opening it plays its open clip and, if background
 * music is not muted, fades that music to 0. Closing it plays the close clip, stops the speaker's
 * sound unless flag is set, and fades the music back to 1 unless it is already at full volume.
 * Each fade moves the volume in steps of 0.1 every 0.2 s.
 */
using SuperMarket.Library.Input;
using System.Collections;
using UnityEngine;

namespace SuperMarket.Object
{
    public class IOSpeakerTap : IOTap
    {
        GameObject backgroundGO;
        AudioSource backgroundAudioSource;
        AudioSource thisAudioSource;
        Coroutine fadeCoroutine;
        public override void Init()
        {
            base.Init();
            backgroundGO = GameObject.FindGameObjectWithTag("Player");
            if (backgroundGO)
            {
                backgroundAudioSource = backgroundGO.GetComponent<AudioSource>();
            }

            thisAudioSource = GetComponent<AudioSource>();
            if (thisAudioSource)
            {
                // Looping is set here so that the sound started by the open state keeps playing
                // until it is stopped.
                thisAudioSource.loop = true;
            }
        }
        public override void SetCurrentState(GameObject state)
        {
            // A fade still running ends here, so two fades never set the volume together.
            if (fadeCoroutine != null)
                StopCoroutine(fadeCoroutine);
            //Set current sprite
            currentState.gameObject.SetActive(false);
            currentState = state;
            currentState.gameObject.SetActive(true);
            if (currentState == open)
            {
                //Play audio clip
                PlaySound(openClip, true, true);
                //check if background music is playing
                if (backgroundAudioSource && backgroundAudioSource.volume != 0)
                {
                    // The handle is kept so the next state change can stop this fade.
                    fadeCoroutine = StartCoroutine(SetBGVolume(true));
                }
            }
            else
            {
                //Play audio clip
                PlaySound(closeClip, true, false);
                // When flag is true, the speaker's sound is left playing; otherwise it is stopped.
                if (flag == true)
                { }
                else
                {
                    StopSound();
                }

                if (backgroundAudioSource && backgroundAudioSource.volume != 1)
                {
                    fadeCoroutine = StartCoroutine(SetBGVolume(false));
                }
            }
        }

        IEnumerator SetBGVolume(bool flag)
        {
            float Final = 0;
            float start;
            if (flag)
            {
                Final = 1;
                // Example of fading down: the volume goes 1.0, 0.9, … about 0.0, which is about 11
                // steps of 0.2 s, or roughly 2.2 s.
                for (start = Final; start >= 0;)
                {
                    backgroundAudioSource.volume = start;
                    yield return new WaitForSeconds(0.2f);
                    start = start - 0.1f;
                }
                // The final assignment sets the volume to exactly 0, whatever rounding error the
                // float steps built up.
                backgroundAudioSource.volume = 0;
            }
            else
            {
                Final = 1;
                for (start = 0; start <= Final;)
                {
                    backgroundAudioSource.volume = start;
                    yield return new WaitForSeconds(0.2f);
                    // The fade up goes 0, 0.1, … about 1.0 in the same 0.2 s steps, then ends at
                    // exactly 1.
                    start = start + 0.1f;
                }
                backgroundAudioSource.volume = 1;
            }
        }
    }
}
