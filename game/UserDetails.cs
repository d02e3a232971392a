/// <summary>
/// The logged-in player, as the web service sends it.
/// </summary>
public class UserDetails
{
    public string id = string.Empty;
    public string user_name = string.Empty;
    public string email = string.Empty;
    public string profile_picture = string.Empty;
    public string ref_Code = string.Empty;

    public long final_balance;

    public int no_win_game;
    public int no_loss_game;

    /// <summary>
    /// Video-call time left, as minutes.seconds.
    /// </summary>
    public float timerForVideoCall;
}
