/*
 * Integer identifiers for restaurant objects, added to the base ID set. Entities assign one of
 * these to their id in Init and list them in release filters to say which objects they may be
 * dropped onto. Handlers such as the chopping pad switch on these values to pick a behaviour.
 */
using Restaurant.Core;
using UnityEngine;


namespace Restaurant {
	            public class ID_Restaurant : ID {
		            /// <summary>
		            /// Values must stay distinct. A switch on id that lists two constants with the
		            /// same value would not compile, because case labels would be duplicated.
		            /// </summary>
		            public const int CUP              = 5118;
		            public const int FOOD             = 5119;
		            public const int PLATE            = 5120;
		            public const int STOVE            = 5125;
		            public const int STOVEPOT         = 5126;
		            public const int BRINJAL          = 5127;
		            public const int POTATO           = 5128;
		            public const int MEAT             = 5129;
		            public const int TOMATO           = 5130;
		            public const int FRIDGE           = 5131;
		            public const int MIXER            = 5132;
		            public const int MIXERPOT         = 5133;
		            public const int OVEN             = 5134;
		            public const int SALTBOTTLE       = 5135;
		            public const int JUICE_MACHINE    = 5136;
		            public const int FISH             = 5137;
		            public const int KNIFE            = 5138;
		            public const int CHOPPINGPAD      = 5139;
		            public const int JUICEGLASS       = 5140;
		            public const int WATER_TAP        = 5141;
		            public const int SLICEDFOOD       = 5142;
		            public const int BROCCOLI         = 5143;
		            public const int CABBAGE          = 5144;
		            public const int COOKING_POT      = 5145;
		            public const int CANDLE           = 5146;
                    public const int EGG = 5147;
                    public const int SPEAKER = 5150;

                    /// <summary>
                    /// The chopping pad matches PREPARABLE in its switch, so an item reaches that
                    /// case only when its id equals this shared value rather than an item-specific
                    /// constant.
                    /// </summary>
                    public const int PREPARABLE = 5122;
		            public const int EATABLE = 5123;
                }
}
