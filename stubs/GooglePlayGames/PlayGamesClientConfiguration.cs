// Stand-in for GooglePlayGames.BasicApi's client configuration (nothing to configure here).
namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
    }
}
