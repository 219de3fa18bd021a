/*
 * Holds one public integer constant, id, set to 5133, nothing else.
 */
namespace Restaurant.Common {
    public class Mixing {
        public const int id = 5133;
    }
}
