/// <summary>
/// A prebuilt spec that holds only its wallpaper name, filled by CareerDesc from CSV rows.
/// </summary>
public class PreBuildSpec
{
    public string m_wallpaper;
}
