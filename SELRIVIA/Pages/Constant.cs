namespace SELRIVIA.Pages
{
    public static class Constant
    {
        // Preferences key of the league whose table was asked for last.
        public const string LAST_LEAGUE_ID = "LAST_LEAGUE_ID";
    }
}
