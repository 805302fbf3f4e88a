/// <summary>
/// Holds one tooltip text and its component. SetComponent replaces both, and Clear sets both to
/// null.
/// </summary>
public static class ToolTips
{
    public static string s_text;
    public static PartInstanceContainer s_component;

    public static void SetComponent(string text, PartInstanceContainer component)
    {
        s_text = text;
        s_component = component;
    }

    public static void Clear()
    {
        s_text = null;
        s_component = null;
    }
}
