/*
 * A dustbin lid with id 21. When it is reparented away from a bin with id 20, it reopens that bin.
 */
using UnityEngine;

namespace Restaurant.Core.Enitites
{
    public class IODustbinTop : IOSimple
    {
        public override void Init()
        {
            base.Init();
            id = 21;
            onReleaseFilter.AddInteractors(20);
        }

        public override void SetParent(IEntity parent, Transform parentTransform = null)
        {
            // Checked before base.SetParent, while Parent is still the old parent.
            if (Parent && Parent.id == 20)
            {
                ((IODustbin)Parent).isClosed = false;
            }

            base.SetParent(parent, parentTransform);
        }
    }
}
