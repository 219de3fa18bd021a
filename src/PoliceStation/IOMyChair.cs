/*
 * Object type whose Init override does nothing, skipping base initialisation.
 */
namespace PoliceStation
{
    using PoliceStation.Core.Enitites;    
    using UnityEngine;
    using PoliceStation.Core;
    public class IOMyChair : IObject
    {
        public override void Init()
        {
        }
    }
}
