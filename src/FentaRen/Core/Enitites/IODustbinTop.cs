/*
 * Lid for the bin, id 21, accepting release onto id 20. Leaving a bin parent reopens that bin
 * before reparenting.
 */
using UnityEngine;

namespace FentaRen.Core.Enitites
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
            if (Parent && (Parent.id == 20))
                (Parent as IODustbin).isClosed = false;
            base.SetParent(parent, parentTransform);
        }
    }
}
