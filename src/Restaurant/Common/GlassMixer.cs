/*
 * Holds one public integer constant, id, set to 5132, nothing else.
 */
namespace Restaurant.Common {
    public class GlassMixer {
        public const int id = 5132;
    }
}
