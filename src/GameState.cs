/// <summary>
/// The values a State returns from GetState; only one is defined.
/// </summary>
public enum GameState
{
    WorkingOnComputerStateBase
}
