using System;
using System.IO;
using UnityEngine;

namespace PCBS.FileExplorer;

/// <summary>
/// Lists files on disk; a click on one selects it and raises FileSelectedEvent.
/// </summary>
public class FileExplorer : MonoBehaviour
{
    public event EventHandler FileSelectedEvent;

    private FileEntry m_selectedFile;

    public void SelectFile(string path)
    {
        m_selectedFile = new FileEntry(path);
        FileSelectedEvent?.Invoke(this, EventArgs.Empty);
    }

    public FileEntry GetSelectedFile()
    {
        return m_selectedFile;
    }

    public string GetSelectedFileName()
    {
        return Path.GetFileName(m_selectedFile.GetFullPath());
    }

    /// <summary>
    /// A new sprite of the selected file's image on each call; its owner frees it.
    /// </summary>
    public Sprite GetSelectedFilePreview()
    {
        return LoadSprite(m_selectedFile.GetFullPath());
    }

    public static Sprite LoadSprite(string path)
    {
        Texture2D texture = new Texture2D(2, 2) { name = Path.GetFileName(path) };
        texture.LoadImage(File.ReadAllBytes(path));
        return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero);
    }
}
