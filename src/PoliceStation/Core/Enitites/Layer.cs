/*
 * Two string constants naming layers 8 and 9.
 */
namespace PoliceStation.Core.Enitites {
    public class Layer {
        public const    string INTERACTABLE_8   = "Layer_8";
        public const    string TOUCHABLE_9      = "Layer_9";
    }
}
