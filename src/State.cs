/// <summary>
/// A state of the game's state machine, entered, ticked and left by the GameController.
/// </summary>
public abstract class State
{
    public GameController ctrl;

    public abstract GameState GetState();

    public virtual void Tick()
    {
    }

    public virtual void OnStateEnter()
    {
    }

    public virtual void OnStateExit()
    {
    }
}
