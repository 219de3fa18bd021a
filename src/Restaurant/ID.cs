namespace Restaurant {
    /// <summary>
    /// Ids shared with the other places of the game; ID_Restaurant adds this game's own. A name
    /// that also stands in ID_Restaurant has the same value there.
    /// </summary>
    public class ID {
        public const int FRUIT = 4;
        public const int GLASS = 24;
        public const int Cleaner = 5117;
        public const int Ladle = 5121;
        public const int Bowl = 5124;
        public const int Pan = 5125;
        public const int StovePot = 5126;
        public const int Brinjal = 5127;
        public const int Tomato = 5130;
        public const int Chopper = 5139;
        public const int WaterTap = 5141;
        public const int Cabbage = 5144;
        public const int Egg = 5147;
        public const int STAND_MIC = 5148;
        public const int FORBIDDEN_AREA = 5149;
        public const int SPEAKER = 5150;
    }
}
