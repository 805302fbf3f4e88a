/// <summary>
/// Stores whether the world interaction prompts are moved, as MoveWorldInteractionPrompts last set
/// it.
/// </summary>
public static class CommonUI
{
    public static bool s_worldInteractionPromptsMoved;

    public static void MoveWorldInteractionPrompts(bool moved)
    {
        s_worldInteractionPromptsMoved = moved;
    }
}
