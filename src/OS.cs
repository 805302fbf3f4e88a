using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The virtual computer's OS: shows the wallpaper on its desktop and keeps it in the computer's save.
/// </summary>
public class OS : MonoBehaviour
{
    public const string USER_WALLPAPER = "USER_WALLPAPER";

    public Image m_desktop;

    private ComputerSave Save => GetComponentInParent<VirtualComputer>().GetComputer();

    private void Start()
    {
        m_desktop.sprite = GetWallPaperSprite(Save.m_software.m_wallpaper);
    }

    /// <summary>
    /// USER_WALLPAPER is the custom wallpaper; a path on disk is the image there (the first in a
    /// folder); any other name is the art Resources/Wallpapers/NAME. Null where there is none.
    /// </summary>
    public Sprite GetWallPaperSprite(string name)
    {
        string path = name == USER_WALLPAPER ? Save.m_software.m_userWallpaperPath : name;
        if (Directory.Exists(path))
        {
            path = Directory.GetFiles(path).OrderBy(f => f).FirstOrDefault();
        }
        if (File.Exists(path))
        {
            return PCBS.FileExplorer.FileExplorer.LoadSprite(path);
        }
        return name == USER_WALLPAPER ? null : Resources.Load<Sprite>("Wallpapers/" + name);
    }

    public void SetWallpaper(string name, bool preserveAspect)
    {
        Save.m_software.m_wallpaper = name;
        m_desktop.sprite = GetWallPaperSprite(name);
        m_desktop.preserveAspect = preserveAspect;
    }

    public void SetCustomWallpaper(Sprite sprite, string path, bool preserveAspect)
    {
        Save.m_software.m_wallpaper = USER_WALLPAPER;
        Save.m_software.m_userWallpaperPath = path;
        m_desktop.sprite = sprite;
        m_desktop.preserveAspect = preserveAspect;
    }
}
