/*
 * Base for wallpaper tiles: subclasses find their parent component in GetComponents, set m_sprite,
 * then call SetSprite, which hides the tile when no sprite was found.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectWallpaperAppItem : MonoBehaviour
{
    [SerializeField] protected Image m_image = null;
    protected UnityEngine.Sprite m_sprite;

    public virtual void OnClick()
    {
    }

    protected virtual void GetComponents()
    {
    }

    protected void SetSprite()
    {
        if (m_sprite != null)
        {
            m_image.sprite = m_sprite;
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
