using UnityEngine;

namespace SuperMarket.Core.StateManagement
{
    /// <summary>
    /// One state of a StateManager; the object's name is the state's name.
    /// </summary>
    public abstract class IState : MonoBehaviour
    {
        public abstract void Init();
    }
}
