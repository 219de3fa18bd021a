using System;
using FentaRen.Core.Enitites;
using UnityEngine;

namespace FentaRen.Library
{
    /// <summary>
    /// How IObject.MoveTo travels: the curve, the progress added each step, the wait between
    /// steps (null: one frame), whether the ground-hit sound plays, and what runs at the end.
    /// </summary>
    public class LerpFunction
    {
        public EasingFunction.Function function = EasingFunction.Linear;
        public float step;
        public WaitForSeconds wait;
        public bool playGroundHitSound;
        public Action<IObject> OnFinish;
    }
}
