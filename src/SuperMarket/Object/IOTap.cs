using UnityEngine;

namespace SuperMarket.Object
{
    /// <summary>
    /// A static two-state object: a tap switches between its open and close children, exactly one
    /// of which is active. It starts closed.
    /// </summary>
    public class IOTap : IOSObject
    {
        public GameObject open;
        public GameObject close;
        public GameObject currentState;
        public AudioClip openClip, closeClip;
        public bool flag;

        public override void Init()
        {
            base.Init();
            isStatic = true;
            currentState = open;
            SetCurrentState(close);
        }

        public virtual void SetCurrentState(GameObject state)
        {
            currentState.SetActive(false);
            currentState = state;
            currentState.SetActive(true);
        }

        public override bool OnTap(Vector2 worldPos, int pointerId)
        {
            SetCurrentState(currentState == open ? close : open);
            return true;
        }
    }
}
