namespace BrivaRex
{
    public class Localization
    {
        // No translation tables ship, so every key gives its fallback.
        public string GetText(string key, string fallback)
        {
            return fallback;
        }
    }
}
