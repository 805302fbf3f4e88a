/*
 * A named, imaged page entry whose subclasses supply badge visibility and activation.
 */
using UnityEngine;

public abstract class FauxCategoryPage : MonoBehaviour
{
    public I2.Loc.LocalizedString Name;

    public Sprite Image;

    public abstract bool ShowNewBadge();

    public abstract void OnActivated();
}
