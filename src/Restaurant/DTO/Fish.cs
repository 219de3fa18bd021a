/*
 * Holds the constant id by which a fish is known in code.
 */
namespace Restaurant.DTO {
    public class Fish {
        public const int id = 5137;
    }
}
