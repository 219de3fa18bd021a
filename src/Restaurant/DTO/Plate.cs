/*
 * Holds the constant id by which a plate is known in code.
 */
namespace Restaurant.DTO {
    public class Plate {
        public const int id = 5120;
    }
}
