/*
 * Serializable references to the rate-us dialog, rating star and feedback components.
 */
using System;

namespace BrivaRex
{
    [Serializable]
    public class PluginResources
    {
        public UI.RateUs.RateUsDialog RateUsDialog;

        public UI.Feedback.RateUs RateUsStar;

        public UI.Feedback.Feedback Feedback;
    }
}
