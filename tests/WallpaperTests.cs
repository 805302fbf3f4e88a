/*
 * Checks the wallpaper screen: preset tiles, the tabs, custom files with their preview and Apply,
 * and Steam Workshop upload and subscription. A 6×4 PNG written to a temp folder serves as the
 * custom image. Most checks read one shared example run. Workshop runs share a Steam folder, so a
 * second run can see the first run's item. Tests run in this process share the folders set when
 * the module loads.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

public class WallpaperTests
{
    /// <summary>
    /// Static fields initialise in text order, so the image exists before the run below uses it.
    /// </summary>
    private static readonly string s_image = Image();
    private static readonly string s_run = ExampleRun.Run("wallpaper", s_image);

    private static string Image()
    {
        string file = Path.Combine(ExampleRun.NewFolder(), "mine.png");
        // The 6×4 size is what the workshop run later reports as the preview.
        File.WriteAllBytes(file, new UnityEngine.Texture2D(6, 4).EncodeToPNG());
        return file;
    }

    [Fact]
    public void PresetTilesAreDistinctWithArtAndSetTheWallpaper()
    {
        Assert.Contains("tab: ClientTab; tiles: wall_green, wall_blue, wall_sunset\ndesktop: wall_green;", s_run);
        Assert.Contains("== after a click on the second tile\ntab: ClientTab; tiles: wall_green, wall_blue, wall_sunset\ndesktop: wall_blue; save: wallpaper wall_blue,", s_run);
    }

    [Fact]
    public void TabsSwitchTheLayouts()
    {
        Assert.Contains("== after the custom tab\ntab: CustomTab; tiles: \n", s_run);
    }

    [Fact]
    public void AChosenFileIsPreviewedAndApplied()
    {
        Assert.Contains("custom: preview mine.png, file mine.png, upload button shown\n== after Apply", s_run);
        // Applying a custom file records USER_WALLPAPER and keeps the earlier preset, wall_green,
        // as the user wallpaper.
        Assert.Contains("desktop: mine.png (aspect kept); save: wallpaper USER_WALLPAPER, user wallpaper wall_green, path " + s_image, s_run);
    }

    [Fact]
    public void ApplyWithoutAFileDoesNothingAndANewFileFreesTheOldPreview()
    {
        Program.Boot();
        WallpaperScreen s = WallpaperScreen.Build();
        // With no file chosen, Apply leaves the preset desktop in place.
        Program.Click(s.m_apply);
        Assert.Equal("wall_green", s.m_os.m_desktop.sprite.name);
        s.m_files.SelectFile(s_image);
        UnityEngine.Texture first = s.m_preview.mainTexture;
        s.m_files.SelectFile(s_image);
        Program.Frames();
        // The first preview texture is destroyed by the next frame, and Unity's == then reports
        // null.
        Assert.True(first == null);
        Assert.False(s.m_preview.mainTexture == null);
    }

    [Fact]
    public void UploadSubscribedTilesAndTheWorkshopOverlay()
    {
        // Both runs below use this one Steam folder, so the second run sees the item that the
        // first uploaded.
        var steam = new Dictionary<string, string> { ["STEAM_CLIENT_DIR"] = ExampleRun.NewFolder() };
        string first = ExampleRun.RunWith(steam, null, "workshop", s_image, "Red", "All red").output;
        Assert.Contains("upload form shown: title 'Red', Save and Upload disabled, '.'; temporary files present", first);
        Assert.Contains("[Steam overlay] https://steamcommunity.com/sharedfiles/filedetails/?id=1\n== after the upload ended", first);
        Assert.Contains("upload form hidden: title 'Red', Save and Upload enabled, '.'; temporary files gone\nworkshop: tiles 0, preview none, changes warning hidden\n== after the workshop tab", first);
        // The desktop points at the subscribed item's content folder.
        Assert.Contains("desktop: mine.png; save: wallpaper " + Path.Combine(steam["STEAM_CLIENT_DIR"], "workshop", "1", "content"), first);
        Assert.Contains("== after the Workshop opened and closed\n", first);
        Assert.Contains("changes warning shown\n== after a click on the warning", first);
        Assert.EndsWith("changes warning hidden\n", first);
        // item.txt stores the title, the visibility and the description, one per line.
        Assert.Equal("Red\nk_ERemoteStoragePublishedFileVisibilityPublic\nAll red\n", File.ReadAllText(Path.Combine(steam["STEAM_CLIENT_DIR"], "workshop", "1", "item.txt")));
        // This 65-character title is rejected: no Save and Upload lock appears and no second item
        // folder is made.
        string second = ExampleRun.RunWith(steam, null, "workshop", s_image, new string('é', 65), "Too long").output;
        Assert.Contains("workshop: tiles 1, preview 6x4 image", second);
        Assert.DoesNotContain("Save and Upload disabled", second);
        Assert.Single(Directory.GetDirectories(Path.Combine(steam["STEAM_CLIENT_DIR"], "workshop")));
    }

    [Fact]
    public void AFailedCreationEndsTheUploadAndSelectWithNoItemsChangesNothing()
    {
        var steam = new Dictionary<string, string> { ["STEAM_CLIENT_DIR"] = ExampleRun.NewFolder() };
        // A file named workshop stands where the item folder would go, so item creation fails, yet
        // the run exits with 0 and the form resets.
        File.WriteAllText(Path.Combine(steam["STEAM_CLIENT_DIR"], "workshop"), "");
        var (code, output) = ExampleRun.RunWith(steam, null, "workshop", s_image, "Red", "All red");
        Assert.Equal(0, code);
        Assert.Contains("upload form hidden: title 'Red', Save and Upload enabled, '.'; temporary files gone\nworkshop: tiles 0, preview none, changes warning hidden\n== after the upload ended", output);
        // Select with no tiles leaves the desktop on wall_green.
        Assert.Contains("== after a click on the first tile and Select\ntab: WorkshopTab; tiles: \ndesktop: wall_green;", output);
    }

    [Fact]
    public void AFailedUpdateDeletesTheEmptyItem()
    {
        Program.Boot();
        WallpaperScreen s = WallpaperScreen.Build();
        string workshop = Path.Combine(System.Environment.GetEnvironmentVariable("STEAM_CLIENT_DIR"), "workshop");
        // The items are counted first because earlier tests in this process may already have added
        // some.
        int items = Directory.Exists(workshop) ? Directory.GetDirectories(workshop).Length : 0;
        Program.Click(s.m_customTab);
        s.m_files.SelectFile(s_image);
        Program.Click(s.m_upload);
        Program.Frames();
        s.m_saveAndUpload.OnPointerClick();
        // Deleting the temp files before the update runs makes it fail. After four frames the
        // empty item is gone, the button works again and the form is hidden.
        SteamWorkshopWallpaper.DeleteTempFiles();
        Program.Frames(4);
        Assert.Equal(items, Directory.GetDirectories(workshop).Length);
        Assert.True(s.m_saveAndUpload.interactable);
        Assert.False(s.m_uploadLayout.activeSelf);
    }
}
