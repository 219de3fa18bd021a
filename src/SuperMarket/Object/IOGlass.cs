/*
 * Makes a drinking object with the glass id, which takes its Animator from its own GameObject
 * after the base Init.
 */
using SuperMarket.Core.Enitites;
using UnityEngine;

namespace SuperMarket.Object
{
    public class IOGlass : IODrinkingObject
    {
        public override void Init()
        {
            base.Init();
            id = (int)Character.Glass;
            animator = GetComponent<Animator>();
        }
    }
}
