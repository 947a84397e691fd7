/*
 * Models theme avatars with a team name and logo per theme, the assignment of an avatar to a bot
 * team in a league, and slogans tied to an avatar by its ID.
 */
namespace CALMEDOR.Communications
{
	public class PlayerOneThemeAvatar
	{
        public int PlayerOneThemeAvatarID { get; set; }
        public int PlayerOneThemeID { get; set; }
        public string TeamName { get; set; }
        public string TeamLogo { get; set; }
        public bool Active { get; set; }
        public int PlayerOneBotTeamAvatarID { get; set; }
        public int BotTeamID { get; set; }
        public int LeagueID { get; set; }
    }

    /// <summary>
    /// Request shape pairing one bot team in a league with an avatar ID.
    /// </summary>
    public class PlayerOneAvatarForBot
    {
        public int LeagueID { get; set; }
        public int BotTeamID { get; set; }
        public int PlayerOneThemeAvatarID { get; set; }
	}

    public class PlayerOneThemeAvatarSlogan
    {
        public int PlayerOneThemeAvatarSloganID { get; set; }
        public int PlayerOneThemeAvatarID { get; set; }
        public string Slogan { get; set; }
        public bool Active { get; set; }
    }
}
