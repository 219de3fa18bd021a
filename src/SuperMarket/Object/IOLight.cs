/*
 * Models a light switch. It is static and takes the Hand on release. It finds its LightOn and
 * LightOff children by name when they are not assigned, and it starts switched off. Each tap plays
 * a click before the base tap handling.
 */
using SuperMarket.Library.Input;
using UnityEngine;

namespace SuperMarket.Object
{
    public class IOLight : IOTap
    {
        public GameObject LightOn;
        public GameObject LightOff;

        public override void Init()
        {
            id = (int)Character.Light;
            isStatic = true;
            onReleaseFilter.AddInteractors((int)Character.Hand);

            pickClip = Resources.Load<AudioClip>("Audio/light tap");

            if (!LightOn)
                LightOn = transform.Find("LightOn").gameObject;

            if (!LightOff)
                LightOff = transform.Find("LightOff").gameObject;

            open = LightOn;
            close = LightOff;
            // Setting currentState to open first gives SetCurrentState a state to switch away
            // from, so the light starts off.
            currentState = open;
            SetCurrentState(close);
        }

        public override bool OnTap(Vector2 worldPos, int pointerId)
        {
            PlaySound(pickClip, true, false);
            return base.OnTap(worldPos, pointerId);
        }
    }
}
