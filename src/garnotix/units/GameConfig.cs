/*
 * Holds static settings shared across the process: two URLs that default to empty strings, and a
 * game id.
 */
namespace garnotix.units
{
    public class GameConfig
    {
        public static string bugReportUrl = string.Empty;
        public static string sortUrl = string.Empty;

        public static int gameId;

        public static void init()
        {

        }

    }
}
