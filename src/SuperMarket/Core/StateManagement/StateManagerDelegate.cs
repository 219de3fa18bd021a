/*
 * The calls StateManager makes to its owner: state names, state type, and copying state.
 */
using System;

namespace SuperMarket.Core.StateManagement
{
    public interface StateManagerDelegate
    {
        string[] GetStates();

        Type GetStateType();

        void CopyStateTo(IState toState);

        void CopyStateFrom(IState newState);
    }
}
