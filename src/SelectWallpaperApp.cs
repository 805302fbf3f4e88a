/*
 * Runs the wallpaper picker with three tabs: built-in wallpapers, a custom image picked through a
 * file explorer, and Steam Workshop wallpapers. Start wires the tab and action buttons, builds one
 * tile per distinct wallpaper name, and hooks both this app and the upload form to the explorer's
 * file-selected event. It then initialises the workshop tab and opens the built-in tab. Selecting
 * a tab disables its button and shows only its layout. Choosing a file refreshes the preview and
 * reveals the upload button, and apply and upload act only when a file is selected.
 */
using System.Collections.Generic;
using System.Linq;
using PCBS;
using PCBS.FileExplorer;
using UnityEngine;
using UnityEngine.UI;

public class SelectWallpaperApp : MonoBehaviour
{
    [Header("Prefabs")]
    [SerializeField] private DefaultWallpaperAppItem m_itemPrefab = null;

    [Header("Tabs")]
    [SerializeField] private Transform m_tabsContainer;
    [SerializeField] private Button m_clientWallpaperTab;
    [SerializeField] private Button m_customWallpaperTab;
    [SerializeField] private Button m_workshopWallpaperTab;
    [SerializeField] private GameObject m_workshopWallpaperTabParent;
    
    [Header("Layouts")]
    [SerializeField] private GameObject m_clientWallpaperLayout;
    [SerializeField] private GameObject m_customWallpaperLayout;
    [SerializeField] private GameObject m_workshopWallpaperLayout;
    [SerializeField] private GameObject m_uploadWorkshopLayout;

    [Header("Containers")] 
    [SerializeField] private Transform m_clientWallpaperContainer;

    [Header("Custom Wallpaper")]
    [SerializeField] private Image m_customWallpaperPreview = null;
    [SerializeField] private Toggle m_preserveAspect = null;
    [SerializeField] private Button m_applyCustomWallpaperButton = null;
    [SerializeField] private Button m_uploadToWorkshopButton = null;

    [SerializeField] private FileExplorer m_fileExplorer;
    [SerializeField] private Text m_currentFilePath;

    private VirtualComputer m_vc;
    private UploadToSteamWorkshop m_uploadToSteamWorkshop;
    private SteamWorkshopTab m_steamWorkshopTab;

    /// <summary>
    /// Both switches return true, so OnEnable always shows the tabs and the workshop tab is always
    /// shown.
    /// </summary>
    public static bool AreCustomWallpapersActive => true;
    public bool IsSteamWorkshopActive => true;

    private void OnEnable()
    {
        if (AreCustomWallpapersActive)
        {
            ShowTabs();
        }
        else
        {
            HideTabs();
        }
    }

    private void Start()
    {
        SubscribeButtons();
        m_vc = GetComponentInParent<VirtualComputer>();

        // Distinct gives each wallpaper name a single tile; names with no sprite hide their own
        // tile in SetSprite.
        foreach (string option in Options().Distinct())
        {
            // Init runs after the tile is parented, since it finds the OS through the parents.
            var itemInstance = Instantiate(m_itemPrefab, m_clientWallpaperContainer);
            itemInstance.Init(option, m_clientWallpaperContainer);
        }

        if (m_fileExplorer)
        {
            m_fileExplorer.FileSelectedEvent += OnShowFilePreview;
        }

        // The true argument also finds these components on inactive objects.
        m_uploadToSteamWorkshop = GetComponentInChildren<UploadToSteamWorkshop>(true);

        if (m_fileExplorer)
        {
            m_uploadToSteamWorkshop.SubscribeToFileSelectedEvent(m_fileExplorer);
        }

        m_steamWorkshopTab = GetComponentInChildren<SteamWorkshopTab>(true);
        m_steamWorkshopTab.InitSteamWorkshopTab();

        // Called last so that the built-in tab starts selected and the other layouts start hidden.
        OnClientWallpaperTabSelected();
    }

    private void ShowTabs()
    {
        m_workshopWallpaperTabParent.SetActive(IsSteamWorkshopActive);
        // The upload button stays hidden until OnShowFilePreview runs for a selected file.
        m_uploadToWorkshopButton.gameObject.SetActive(false);
    }

    private void SubscribeButtons()
    {
        SubscribeButton(m_clientWallpaperTab, OnClientWallpaperTabSelected, nameof(m_clientWallpaperTab));
        SubscribeButton(m_customWallpaperTab, OnCustomWallpaperTabSelected, nameof(m_customWallpaperTab));
        SubscribeButton(m_applyCustomWallpaperButton, OnApplyCustomWallpaper, nameof(m_applyCustomWallpaperButton));
        SubscribeButton(m_uploadToWorkshopButton, OnUploadToWorkshop, nameof(m_uploadToWorkshopButton));
        SubscribeButton(m_workshopWallpaperTab, OnWorkshopWallpaperTabSelected, nameof(m_workshopWallpaperTab));
    }

    private void SubscribeButton(Button button, UnityEngine.Events.UnityAction action, string propertyName)
    {
        if (button)
        {
            button.onClick.AddListener(action);
        }
        else
        {
            // A missing button is logged by field name instead of failing, and the other buttons
            // are still wired.
            Debug.LogError("Please assign the " + propertyName + " property at the Wallpaper App prefab");
        }
    }

    private void HideTabs()
    {
        if (m_tabsContainer)
        {
            m_tabsContainer.gameObject.SetActive(false);
        }
    }

    private void OnDestroy()
    {
        if (m_fileExplorer)
        {
            m_fileExplorer.FileSelectedEvent -= OnShowFilePreview;
        }
        if (m_fileExplorer)
        {
             m_uploadToSteamWorkshop.UnsubscribeToFileSelectedEvent();
        }
    }

    private IEnumerable<string> Options()
    {
        var comp = m_vc.GetComputer();
        // Options is lazy, so this fill-in runs when Start enumerates it and sets the computer's
        // saved user wallpaper to its current one when it is unset.
        if (string.IsNullOrEmpty(comp.m_software.m_userWallpaper))
        {
            comp.m_software.m_userWallpaper = comp.m_software.m_wallpaper;
        }
        // The order is the user wallpaper, an empty name, the USER_WALLPAPER name, then the
        // wallpapers of the client and wallpaper_only prebuilds; Distinct drops duplicates
        // afterwards.
        yield return comp.m_software.m_userWallpaper;
        yield return string.Empty;
        yield return "USER_WALLPAPER";

        foreach (var spec in CareerDesc.GetPreBuildFromRoot("client"))
        {
            yield return spec.m_wallpaper;
        }
        foreach (var spec in CareerDesc.GetPreBuildFromRoot("wallpaper_only"))
        {
            yield return spec.m_wallpaper;
        }
    }

    private void OnClientWallpaperTabSelected()
    {
        DeselectAllTabs();

        m_clientWallpaperTab.interactable = false;
        m_clientWallpaperLayout.SetActive(true);
    }

    private void OnCustomWallpaperTabSelected()
    {
        DeselectAllTabs();

        m_customWallpaperTab.interactable = false;
        m_customWallpaperLayout.SetActive(true);
    }

    private void OnWorkshopWallpaperTabSelected()
    {
        DeselectAllTabs();

        m_workshopWallpaperTab.interactable = false;
        m_workshopWallpaperLayout.SetActive(true);
    }

    private void DeselectAllTabs()
    {
        m_clientWallpaperTab.interactable = true;
        m_customWallpaperTab.interactable = true;
        m_workshopWallpaperTab.interactable = true;

        m_clientWallpaperLayout.SetActive(false);
        m_customWallpaperLayout.SetActive(false);
        m_workshopWallpaperLayout.SetActive(false);
        // Hiding the upload layout too means any tab change closes an open upload form.
        m_uploadWorkshopLayout.SetActive(false);
    }

    private void OnShowFilePreview(object sender, System.EventArgs e)
    {
        if (m_fileExplorer)
        {
            // The previous preview texture is destroyed before the new one is assigned, so
            // repeated selections do not pile up textures.
            FreeTextureMemory();
            m_customWallpaperPreview.sprite = m_fileExplorer.GetSelectedFilePreview();
            if (!m_customWallpaperPreview.gameObject.activeSelf)
            {
                m_customWallpaperPreview.gameObject.SetActive(true);
            }
            if (m_currentFilePath)
            {
                m_currentFilePath.text = m_fileExplorer.GetSelectedFileName();
            }
            m_uploadToWorkshopButton.gameObject.SetActive(IsSteamWorkshopActive);
        }
    }

    private void FreeTextureMemory()
    {
        // The shared built-in white texture is not owned by this preview and so is never
        // destroyed.
        if (m_customWallpaperPreview.mainTexture != Texture2D.whiteTexture)
        {
            Destroy(m_customWallpaperPreview.mainTexture);
        }
    }

    private void OnApplyCustomWallpaper()
    {
        if (m_fileExplorer && m_fileExplorer.GetSelectedFile() != null)
        {
            var texture = m_fileExplorer.GetSelectedFilePreview();
            // Passes the preview texture, the file's full path and the preserve-aspect toggle to
            // the OS.
            GetComponentInParent<OS>().SetCustomWallpaper(texture, m_fileExplorer.GetSelectedFile().GetFullPath(), m_preserveAspect.isOn);
        }
    }

    private void OnUploadToWorkshop()
    {
        if (m_fileExplorer && m_fileExplorer.GetSelectedFile() != null)
        {
            // Only the form is shown here; the upload itself starts from the form's own button.
            m_uploadToSteamWorkshop.ShowUploadLayout();
        }           
    }
}
