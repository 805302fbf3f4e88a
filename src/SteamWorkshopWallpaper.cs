/*
 * Stages a wallpaper for upload under the WorkshopUpload folder in the temp cache. The file is
 * copied into its content subfolder and a PNG preview is written beside that subfolder.
 * DeleteTempFiles removes the whole folder.
 */
using System.IO;
using PCBS.FileExplorer;
using UnityEngine;

/// <summary>
/// The temporary content folder and preview of a wallpaper being uploaded to the workshop.
/// </summary>
public static class SteamWorkshopWallpaper
{
    private static string TempFolder => Path.Combine(Application.temporaryCachePath, "WorkshopUpload");

    public static string CopyFileToTemp(string path)
    {
        string content = Path.Combine(TempFolder, "content");
        Directory.CreateDirectory(content);
        // A file with the same name that is already staged is overwritten.
        File.Copy(path, Path.Combine(content, Path.GetFileName(path)), true);
        return content;
    }

    public static string GenerateTempWallpaperPreview(Sprite sprite, FileEntry file)
    {
        string preview = Path.Combine(TempFolder, Path.GetFileNameWithoutExtension(file.GetFullPath()) + "_preview.png");
        // TempFolder must exist here, and CopyFileToTemp creates it, so call that first.
        File.WriteAllBytes(preview, sprite.texture.EncodeToPNG());
        return preview;
    }

    public static void DeleteTempFiles()
    {
        if (Directory.Exists(TempFolder))
        {
            Directory.Delete(TempFolder, true);
        }
    }
}
