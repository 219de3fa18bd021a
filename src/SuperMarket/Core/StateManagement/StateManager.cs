using System;
using UnityEngine;

namespace SuperMarket.Core.StateManagement
{
    /// <summary>
    /// Switches the StateManagerDelegate on the same object between its states: the children
    /// of its state type named as GetStates lists them.
    /// </summary>
    public class StateManager : MonoBehaviour
    {
        private IState currentState;

        public void SetState(int index)
        {
            StateManagerDelegate stateDelegate = GetComponent<StateManagerDelegate>();
            string stateName = stateDelegate.GetStates()[index];
            Type stateType = stateDelegate.GetStateType();
            foreach (IState state in GetComponentsInChildren<IState>(true))
            {
                if (stateType.IsInstanceOfType(state) && state.name == stateName)
                {
                    if (currentState)
                    {
                        stateDelegate.CopyStateTo(currentState);
                    }
                    state.Init();
                    currentState = state;
                    stateDelegate.CopyStateFrom(state);
                    return;
                }
            }
        }
    }
}
