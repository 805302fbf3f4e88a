// Stand-in for the game engine's art and resources (namespace UnityEngine): images decode and encode
// through StbImageSharp and StbImageWriteSharp; resources load from the game's output folder. The
// README names it.
using System;
using System.IO;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine;

public class Texture : Object
{
    public int width { get; protected set; }
    public int height { get; protected set; }
}

public class Texture2D : Texture
{
    private static Texture2D s_white;
    private byte[] m_pixels;

    public Texture2D(int width, int height)
    {
        this.width = width;
        this.height = height;
        m_pixels = new byte[width * height * 4];
    }

    public static Texture2D whiteTexture
    {
        get
        {
            if (s_white == null)
            {
                s_white = new Texture2D(4, 4);
                Array.Fill(s_white.m_pixels, (byte)255);
            }
            return s_white;
        }
    }

    public bool LoadImage(byte[] data)
    {
        try
        {
            ImageResult image = ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
            width = image.Width;
            height = image.Height;
            m_pixels = image.Data;
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    public byte[] EncodeToPNG()
    {
        using (var stream = new MemoryStream())
        {
            new ImageWriter().WritePng(m_pixels, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream);
            return stream.ToArray();
        }
    }
}

public class Sprite : Object
{
    public Texture2D texture { get; private set; }

    /// <summary>
    /// This stub ignores rect and pivot, so the sprite keeps the whole texture; Unity cuts the
    /// sprite to rect and sets its pivot.
    /// </summary>
    public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, name = texture.name };
}

public class TextAsset : Object
{
    public string text { get; internal set; }
}

public static class Resources
{
    /// <summary>Loads Resources/PATH.png as a Sprite, Resources/PATH.csv or .txt as a TextAsset.</summary>
    public static T Load<T>(string path) where T : Object
    {
        // This stub reads loose files from the output folder, whereas Unity loads assets packed
        // from Resources folders into the build.
        string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
        if (typeof(T) == typeof(Sprite) && File.Exists(file + ".png"))
        {
            var texture = new Texture2D(2, 2) { name = Path.GetFileName(path) };
            texture.LoadImage(File.ReadAllBytes(file + ".png"));
            return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero) as T;
        }
        foreach (string ending in new[] { ".csv", ".txt" })
        {
            if (typeof(T) == typeof(TextAsset) && File.Exists(file + ending))
            {
                return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file + ending) } as T;
            }
        }
        return null;
    }
}
