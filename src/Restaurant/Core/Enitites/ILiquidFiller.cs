/*
 * A contract for types that hand back an entity and a colour.
 */
using UnityEngine;

namespace Restaurant.Core.Enitites
{
    public interface ILiquidFiller
    {
        IEntity GetEntity();

        Color GetLiquidColor();
    }
}
