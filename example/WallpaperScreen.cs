using System;
using System.IO;
using System.Linq;
using PCBS;
using PCBS.FileExplorer;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The computer's wallpaper app: preset tiles, a file of one's own, and the workshop tab and upload form.
/// </summary>
public class WallpaperScreen
{
    public SelectWallpaperApp m_app;
    public OS m_os;
    public Transform m_tiles;
    public Button m_clientTab, m_customTab, m_workshopTab, m_apply, m_upload;
    public Image m_preview;
    public Text m_fileName;
    public FileExplorer m_files;
    public Button m_saveAndUpload, m_openWorkshop, m_select, m_warning;
    public InputField m_title, m_description;
    public Text m_ellipsis;
    public GameObject m_uploadLayout;
    public Transform m_workshopTiles;
    public Image m_workshopPreview;

    public static int RunWallpaper(string[] args)
    {
        Program.Boot();
        WallpaperScreen s = Build();
        s.Print("the app opened");
        Program.Click(s.Tiles(s.m_tiles).Skip(1).FirstOrDefault());
        s.Print("a click on the second tile");
        Program.Click(s.m_customTab);
        s.Print("the custom tab");
        s.m_files.SelectFile(args[0]);
        Program.Frames();
        s.Print("choosing " + args[0]);
        Program.Click(s.m_apply);
        s.Print("Apply");
        return 0;
    }

    public static int RunWorkshop(string[] args)
    {
        Program.Boot();
        if (Application.quitRequested)
        {
            Console.WriteLine("Steam did not start: set STEAM_CLIENT_DIR to the Steam stand-in's folder.");
            return 1;
        }
        WallpaperScreen s = Build();
        Program.Click(s.m_customTab);
        s.m_files.SelectFile(args[0]);
        Program.Click(s.m_upload);
        s.m_title.text = args[1];
        s.m_description.text = args[2];
        s.Print("the upload form filled");
        Program.Click(s.m_saveAndUpload);
        s.Print("Save and Upload");
        Program.Frames(5);
        s.Print("the upload ended");
        Program.Click(s.m_workshopTab);
        s.Print("the workshop tab");
        Program.Click(s.Tiles(s.m_workshopTiles).FirstOrDefault());
        Program.Click(s.m_select);
        s.Print("a click on the first tile and Select");
        Program.Click(s.m_openWorkshop);
        Program.Frames(2);
        s.Print("the Workshop opened and closed");
        Program.Click(s.m_warning);
        s.Print("a click on the warning");
        return 0;
    }

    public static WallpaperScreen Build()
    {
        var s = new WallpaperScreen();
        Transform prefabs = Program.Root("Prefabs").transform;
        DefaultWallpaperAppItem item = Program.Add<DefaultWallpaperAppItem>(prefabs, "WallpaperItem");
        Program.Wire(item, "m_image", Program.Add<Image>(item.transform, "Image"));
        item.gameObject.AddComponent<Button>().onClick.AddListener(item.OnClick);
        WorkshopWallpaperAppItem workshopItem = Program.Add<WorkshopWallpaperAppItem>(prefabs, "WorkshopItem");
        Program.Wire(workshopItem, "m_image", Program.Add<Image>(workshopItem.transform, "Image"));
        workshopItem.gameObject.AddComponent<Button>().onClick.AddListener(workshopItem.OnClick);

        GameObject scene = Program.Root("Computer");
        VirtualComputer vc = Program.Add<VirtualComputer>(scene.transform, "VirtualComputer");
        vc.m_computer = new ComputerSave { caseID = "case_tower", m_name = "Client PC" };
        vc.m_computer.m_software.m_wallpaper = "wall_green";
        s.m_os = Program.Add<OS>(vc.transform, "OS");
        s.m_os.m_desktop = Program.Add<Image>(s.m_os.transform, "Desktop");
        SelectWallpaperApp app = s.m_app = Program.Add<SelectWallpaperApp>(s.m_os.transform, "WallpaperApp");
        Transform tabs = Program.Child(app.transform, "Tabs").transform;
        s.m_clientTab = Program.Add<Button>(tabs, "ClientTab");
        s.m_customTab = Program.Add<Button>(tabs, "CustomTab");
        GameObject workshopTabParent = Program.Child(tabs, "WorkshopTabParent");
        s.m_workshopTab = Program.Add<Button>(workshopTabParent.transform, "WorkshopTab");
        GameObject clientLayout = Program.Child(app.transform, "ClientLayout");
        s.m_tiles = Program.Child(clientLayout.transform, "Tiles").transform;
        GameObject customLayout = Program.Child(app.transform, "CustomLayout");
        s.m_preview = Program.Add<Image>(customLayout.transform, "Preview");
        s.m_preview.gameObject.SetActive(false);
        Toggle aspect = Program.Add<Toggle>(customLayout.transform, "PreserveAspect");
        aspect.isOn = true;
        s.m_apply = Program.Add<Button>(customLayout.transform, "Apply");
        s.m_upload = Program.Add<Button>(customLayout.transform, "UploadToWorkshop");
        s.m_files = Program.Add<FileExplorer>(customLayout.transform, "FileExplorer");
        s.m_fileName = Program.Add<Text>(customLayout.transform, "FilePath");

        GameObject workshopLayout = Program.Child(app.transform, "WorkshopLayout");
        SteamWorkshopTab tab = Program.Add<SteamWorkshopTab>(workshopLayout.transform, "SteamWorkshopTab");
        s.m_workshopTiles = Program.Child(tab.transform, "Tiles").transform;
        s.m_openWorkshop = Program.Add<Button>(s.m_workshopTiles, "OpenWorkshop");
        s.m_workshopPreview = Program.Add<Image>(tab.transform, "Preview");
        s.m_workshopPreview.gameObject.SetActive(false);
        s.m_select = Program.Add<Button>(tab.transform, "Select");
        s.m_warning = Program.Add<Button>(tab.transform, "ChangesWarning");
        Toggle workshopAspect = Program.Add<Toggle>(tab.transform, "PreserveAspect");
        Program.Wire(tab, "m_wallpaperPrefab", workshopItem, "m_wallpaperPreview", s.m_workshopPreview, "m_workshopWallpaperContainer", s.m_workshopTiles,
            "m_selectWallpaperButton", s.m_select, "m_preserveAspectToggle", workshopAspect, "m_openWorkshopButton", s.m_openWorkshop,
            "m_warningChangesButton", s.m_warning);

        UploadToSteamWorkshop upload = Program.Add<UploadToSteamWorkshop>(app.transform, "Upload");
        s.m_uploadLayout = Program.Child(upload.transform, "UploadLayout");
        Transform form = s.m_uploadLayout.transform;
        s.m_saveAndUpload = Program.Add<Button>(form, "SaveAndUpload");
        GameObject uploading = Program.Child(form, "Uploading");
        s.m_ellipsis = Program.Add<Text>(uploading.transform, "Ellipsis");
        s.m_title = Program.Add<InputField>(form, "Title");
        s.m_description = Program.Add<InputField>(form, "Description");
        Program.Wire(upload, "m_uploadWorkshopLayout", s.m_uploadLayout, "m_saveAndUploadButton", s.m_saveAndUpload,
            "m_saveAndUploadText", Program.Child(form, "SaveAndUploadText"), "m_uploadingText", uploading, "m_animationText", s.m_ellipsis,
            "m_cancelWorkshopUploadButton", Program.Add<Button>(form, "Cancel"), "m_title", s.m_title, "m_description", s.m_description,
            "m_visibility", Program.Add<Dropdown>(form, "Visibility"), "m_preview", Program.Add<Image>(form, "Preview"));
        s.m_uploadLayout.SetActive(false);

        Program.Wire(app, "m_itemPrefab", item, "m_tabsContainer", tabs, "m_clientWallpaperTab", s.m_clientTab, "m_customWallpaperTab", s.m_customTab,
            "m_workshopWallpaperTab", s.m_workshopTab, "m_workshopWallpaperTabParent", workshopTabParent, "m_clientWallpaperLayout", clientLayout,
            "m_customWallpaperLayout", customLayout, "m_workshopWallpaperLayout", workshopLayout, "m_uploadWorkshopLayout", s.m_uploadLayout,
            "m_clientWallpaperContainer", s.m_tiles, "m_customWallpaperPreview", s.m_preview, "m_preserveAspect", aspect,
            "m_applyCustomWallpaperButton", s.m_apply, "m_uploadToWorkshopButton", s.m_upload, "m_fileExplorer", s.m_files, "m_currentFilePath", s.m_fileName);
        scene.SetActive(true);
        Program.Frames();
        return s;
    }

    public Button[] Tiles(Transform container)
    {
        return container.GetComponentsInChildren<SelectWallpaperAppItem>().Select(t => t.GetComponent<Button>()).ToArray();
    }

    private static string Sprite(Image image)
    {
        Sprite sprite = image.gameObject.activeSelf ? image.sprite : null;
        return !sprite ? "none" : sprite.name ?? sprite.texture.width + "x" + sprite.texture.height + " image";
    }

    public void Print(string step)
    {
        ComputerSoftware save = m_os.GetComponentInParent<VirtualComputer>().GetComputer().m_software;
        Console.WriteLine("== after " + step);
        string active = new[] { m_clientTab, m_customTab, m_workshopTab }.First(t => !t.interactable).name;
        Console.WriteLine("tab: " + active + "; tiles: " + string.Join(", ", Tiles(m_tiles).Select(t => Sprite(t.GetComponentInChildren<Image>()))));
        Console.WriteLine("desktop: " + Sprite(m_os.m_desktop) + (m_os.m_desktop.preserveAspect ? " (aspect kept)" : "")
            + "; save: wallpaper " + save.m_wallpaper + ", user wallpaper " + save.m_userWallpaper + ", path " + save.m_userWallpaperPath);
        Console.WriteLine("custom: preview " + Sprite(m_preview) + ", file " + m_fileName.text + ", upload button " + Program.Shown(m_upload.gameObject));
        if (SteamManager.Initialized)
        {
            Console.WriteLine("upload form " + Program.Shown(m_uploadLayout) + ": title '" + m_title.text + "', Save and Upload " + (m_saveAndUpload.interactable ? "enabled" : "disabled")
                + ", '" + m_ellipsis.text + "'; temporary files " + (Directory.Exists(Path.Combine(Application.temporaryCachePath, "WorkshopUpload")) ? "present" : "gone"));
            Console.WriteLine("workshop: tiles " + Tiles(m_workshopTiles).Length + ", preview " + Sprite(m_workshopPreview) + ", changes warning " + Program.Shown(m_warning.gameObject));
        }
    }
}
