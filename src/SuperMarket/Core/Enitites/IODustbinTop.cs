/*
 * A bin lid (id 39) that targets bins (id 38). Before any reparent while it sits on a bin, it
 * reopens that bin, so removing the lid lets the bin accept trash again.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SuperMarket.Core.Enitites
{
    public class IODustbinTop : IOSimple
    {
        public override void Init()
        {
            base.Init();
            id = 39;
            onReleaseFilter.AddInteractors(new int[] { 38 });
        }

        public override void SetParent(IEntity parent, Transform parentTransform = null)
        {
            if (Parent && Parent.id == 38)
                ((IODustbin)Parent).isClosed =  false;
            base.SetParent(parent, parentTransform);
               
        }
    }
}
