/*
 * Tile for a named built-in wallpaper: Init looks up its sprite through the OS above the
 * container, and a click applies that name with false as the second argument.
 */
using UnityEngine;
using UnityEngine.UI;

public class DefaultWallpaperAppItem : SelectWallpaperAppItem
{
    private string m_wallpaper;
    private OS m_os;

    public void Init(string wallpaper, Transform parent)
    {
        GetComponents();
        m_wallpaper = wallpaper;
        m_sprite = parent.GetComponentInParent<OS>().GetWallPaperSprite(wallpaper);
        SetSprite();
    }

    public override void OnClick()
    {
        m_os.SetWallpaper(m_wallpaper, false);
    }

    protected override void GetComponents()
    {
        m_os = GetComponentInParent<OS>();
    }
}
