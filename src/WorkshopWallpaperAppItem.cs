/*
 * Tile for one workshop preview texture: Init wraps the whole texture in a sprite, and a click
 * passes that sprite and the tile's preview index to the SteamWorkshopTab above it.
 */
using UnityEngine;

public class WorkshopWallpaperAppItem : SelectWallpaperAppItem
{
    private int m_index;
    private SteamWorkshopTab m_workshopTab;
    
    public void Init(Texture2D preview, int index, Transform parent)
    {
        GetComponents();
        m_index = index;
        m_sprite = CreateSprite(preview);
        SetSprite();
    }

    public override void OnClick()
    {
        m_workshopTab.SetWallpaper(m_sprite, m_index);
    }

    protected override void GetComponents()
    {
        m_workshopTab = GetComponentInParent<SteamWorkshopTab>();
    }

    private Sprite CreateSprite(Texture2D preview)
    {
        // A pivot of Vector2.zero puts the sprite's origin at its bottom-left corner.
        return Sprite.Create(preview, new Rect(0.0f, 0.0f, preview.width, preview.height), Vector2.zero);
    }
}
