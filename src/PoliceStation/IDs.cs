/*
 * Adds integer identifier constants for this scene's object kinds to the ones inherited from ID.
 * As C# constants they are compiled into each place that uses them, so changing a value means
 * rebuilding that code.
 */
namespace PoliceStation{

    using PoliceStation.Core;

    public class IDS : ID
    {
        /// <summary>
        /// The values skip some numbers, so check any new constant against every existing one,
        /// including the inherited ones, so that two kinds never share an id.
        /// </summary>
        public const int BURGER = 16;
        public const int DOOR = 17;
        public const int KEY = 18;
        public const int HANDLER_KEY = 19;
        public const int SHORTLENGHT = 21;
        public const int MIDLENGHT = 22;
        public const int SHORTBREADTH = 23;
        public const int MIDBREADTH = 24;
        public const int MIDSURFACE = 25;
        public const int SHORTSURFACE = 26;
        public const int HANGING = 27;
        public const int CUP = 28;
        public const int PLATE = 29;
        public const int HANDLER_TOOL = 31;
        public const int TOOL = 32;
        public const int FOLDER = 33;
        public const int CATCHER = 34;
        public const int HOLDER = 35;
        public const int MEDICAL_EATABLE = 36;
        public const int SIMPLEDRAG = 37;
        public const int COOKIES = 39;
        public const int WATER_PURIFIER = 40;
        public const int BOOK = 41;
        public const int BOOK_SHELF = 42;
        public const int VERYSHORTSURFACE = 43;
        public const int RADIO = 44;
        public const int BOWL = 45;
        public const int PAPER = 46;
        public const int MOVING_CAR = 47;
    }
}
