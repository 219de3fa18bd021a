/*
 * A hand that runs the full IEHand setup, then reports id 9.
 */
using UnityEngine;

namespace SuperMarket.Core.Enitites.Character
{
    public class IEEyes : IEHand
    {
        public override void Init()
        {
            base.Init();
            id = 9;
        }
    }
}
