/// <summary>
/// Values shared by every scene.
/// </summary>
public class GLOBALS
{
    /// <summary>
    /// The game picked in the lobby: 1 Teen Patti, 2 Rummy, 3 Poker, 4 Andar Bahar.
    /// </summary>
    public static int gameNoSelected;
}
