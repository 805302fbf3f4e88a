/// <summary>
/// The game's modes, which GameController.IsEsportsDLC compares with DLC_ESPORTS.
/// </summary>
public enum GameMode
{
    CAREER,
    DLC_ESPORTS
}
