/*
 * Gives an object the eye-glasses id, and after the base selection logic runs it sets its sprite's
 * sorting order to 0.
 */
using SuperMarket.Core.Enitites;
using UnityEngine;

namespace SuperMarket.Object
{
    public class IOEyeGlass : IOSObject
    {
        public override void Init()
        {
            base.Init();
            id = (int)Character.EyeGlasses;
        }
        protected override void OnSelected()
        {
            base.OnSelected();
            GetComponent<SpriteRenderer>().sortingOrder = 0;
        }
    }
}
