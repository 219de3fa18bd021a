/*
 * Layer name constants whose suffixes match the numbers in their identifiers.
 */
using Restaurant.Core.Enitites.Character;

namespace Restaurant.Core.Enitites
{
    public class Layer
    {
        public const string INTERACTABLE_8 = "Layer_8";
        public const string TOUCHABLE_9 = "Layer_9";
    }
}
