/*
 * Exposes an entity and a liquid colour to code that fills liquid.
 */
using UnityEngine;

namespace PoliceStation.Core.Enitites {
    public interface ILiquidFiller {
        IEntity GetEntity();

        Color GetLiquidColor();
    }
}
