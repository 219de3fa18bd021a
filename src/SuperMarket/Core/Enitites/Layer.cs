using UnityEngine;
using SuperMarket.Core.Systems;

namespace SuperMarket.Core.Enitites
{
    /// <summary>
    /// Names two layers; new touch colliders use the Layer_9 name.
    /// </summary>
    public class Layer
    {
        public const string INTERACTABLE_8 = "Layer_8";
        public const string TOUCHABLE_9 = "Layer_9";
    }
}
