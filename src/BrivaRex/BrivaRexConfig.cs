namespace BrivaRex
{
    public static class BrivaRexConfig
    {
        // Where the feedback form is posted; a run sets both.
        public static string FEEDBACK_URL = "";

        public static string FEEDBACK_MAIL = "";
    }
}
