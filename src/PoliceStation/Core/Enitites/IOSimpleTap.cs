using UnityEngine;

namespace PoliceStation.Core.Enitites {
    /// <summary>
    /// A static two-state object: its children "open" and "close" show the state, and exactly one
    /// of them is active.
    /// </summary>
    public class IOSimpleTap : IOSimple {
        public GameObject open;
        public GameObject close;
        public GameObject currentState;

        public override void Init() {
            base.Init();
            isStatic     = true;
            open         = transform.Find("open").gameObject;
            close        = transform.Find("close").gameObject;
            currentState = open;
        }

        public virtual void SetCurrentState(GameObject state) {
            currentState.SetActive(false);
            currentState = state;
            currentState.SetActive(true);
        }
    }
}
