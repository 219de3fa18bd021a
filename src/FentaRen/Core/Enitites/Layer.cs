using FentaRen.Core;

namespace FentaRen.Core.Enitites {
/// <summary>
/// Class Holding Layer numbers, unique for each of the 
/// Interaction Systems
/// </summary>
public class Layer {
    /// <summary>
    /// Each constant holds the layer name as text, matching the number in the constant's name.
    /// </summary>
    public const string INTERACTABLE_8 = "Layer_8";
    public const string TOUCHABLE_9 = "Layer_9";
}
}
