public class ComputerSoftware
{
    public string m_wallpaper;
    public string m_userWallpaper;
    /// <summary>
    /// The file or folder on disk shown as the custom wallpaper, USER_WALLPAPER.
    /// </summary>
    public string m_userWallpaperPath;
}
