/*
 * Shows Steam Workshop wallpapers as tiles built from the workshop manager's preview textures,
 * remembers and previews the clicked tile's index, and applies the matching subscribed item path
 * when the select button is pressed. SelectWallpaperApp calls InitSteamWorkshopTab once from
 * Start. When Steam is running, closing the Steam overlay downloads subscribed items, rebuilds the
 * tiles and, if the tab is visible, shows a dismissable notice.
 */
using PCBS;
using Steamworks;
using UnityEngine;
using UnityEngine.UI;

    public class SteamWorkshopTab : MonoBehaviour
    {
        [Header("Prefabs")]
        [SerializeField] private WorkshopWallpaperAppItem m_wallpaperPrefab;
        
        [Header("Preview")]
        [SerializeField] private Image m_wallpaperPreview = null;
        
        [Header("Containers")]
        [SerializeField] private Transform m_workshopWallpaperContainer = null;
        
        [Header("Buttons")]
        [SerializeField] private Button m_selectWallpaperButton = null;
        [SerializeField] private Toggle m_preserveAspectToggle = null;
        [SerializeField] private Button m_openWorkshopButton = null;
        [SerializeField] private Button m_warningChangesButton = null;

        private const string STEAM_WORKSHOP_URL = "https://steamcommunity.com/app/STEAM_APP_ID/workshop/";
        
        private int m_selectedWallpaper = default;
        private OS m_parentOs = null;
        /// <summary>
        /// Held in a field so the Steam callback object stays referenced for the lifetime of this
        /// tab.
        /// </summary>
        private Callback<GameOverlayActivated_t> m_GameOverlayActivated;


        public void InitSteamWorkshopTab()
        {
            m_parentOs = GetComponentInParent<OS> ();
            
            InstantiateWorkshopItems();
            SubscribeButtons();
            m_warningChangesButton.gameObject.SetActive(false);

            // Without an initialised Steam API no overlay callback is made, so the list is only
            // built here.
            if (SteamManager.Initialized)
            {
                m_GameOverlayActivated = Callback<GameOverlayActivated_t>.Create(OnGameOverlayActivated);
            }
        }
        
        private void SubscribeButtons()
        {
            m_selectWallpaperButton.onClick.AddListener(OnSelectWallpaper);
            m_openWorkshopButton.onClick.AddListener(OnOpenWorkshop);
            m_warningChangesButton.onClick.AddListener(OnWarningChanges);
        }

        private void InstantiateWorkshopItems()
        {
            DeleteWorkshopItems();
            // The list may have changed, so the selection and its preview start over.
            m_selectedWallpaper = default;
            m_wallpaperPreview.gameObject.SetActive(false);
            
            Texture2D[] wallpaperPreviews = Singleton<SteamWorkshopManager>.Instance.GetPreviewTextures();
            
            // Null previews get no tile, but the index i is kept, so previews A, null, C give
            // tiles with indices 0 and 2.
            for (int i = 0; i < wallpaperPreviews.Length; i++)
            {
                if (wallpaperPreviews[i] != null)
                {
                    WorkshopWallpaperAppItem instantiatedWallpaper = Instantiate(m_wallpaperPrefab, m_workshopWallpaperContainer);
                    instantiatedWallpaper.Init(wallpaperPreviews[i], i, m_workshopWallpaperContainer);
                }
            }
        }

        private void DeleteWorkshopItems()
        {
            foreach (Transform workshopWallpaper in m_workshopWallpaperContainer)
            {
                // The open-workshop button sits in the same container and is kept; Destroy is
                // deferred, so the loop can go on iterating the children it marks.
                if (workshopWallpaper != m_openWorkshopButton.gameObject.transform)
                {
                    Destroy(workshopWallpaper.gameObject);
                }
            }
        }

        private void OnSelectWallpaper()
        {
            // m_selectedWallpaper starts at 0, so selecting before clicking a tile uses the first
            // subscribed path; with no subscribed items nothing is applied.
            string[] wallpaperPaths = Singleton<SteamWorkshopManager>.Instance.GetSubscribedItemPaths();
            if (m_selectedWallpaper < wallpaperPaths.Length)
            {
                m_parentOs.SetWallpaper(wallpaperPaths[m_selectedWallpaper], m_preserveAspectToggle.isOn);
            }
        }

        private void OnOpenWorkshop()
        {
            // Opens the workshop page in the Steam overlay; closing the overlay later triggers
            // OnGameOverlayActivated.
            SteamFriends.ActivateGameOverlayToWebPage(STEAM_WORKSHOP_URL, EActivateGameOverlayToWebPageMode.k_EActivateGameOverlayToWebPageMode_Default);
        }

        private void OnGameOverlayActivated(GameOverlayActivated_t pCallback)
        {
            // A zero m_bActive means the overlay was closed, the point at which subscriptions may
            // have changed.
            if (pCallback.m_bActive == 0)
            {
                Singleton<SteamWorkshopManager>.Instance.DownloadSubscribedItems();
                InstantiateWorkshopItems();
                // The notice is shown only while the tab is visible, but the tiles are rebuilt
                // either way.
                if (gameObject.activeInHierarchy)
                {
                    ShowWarning();
                }
            }
        }

        private void ShowWarning()
        {
            m_warningChangesButton.gameObject.SetActive(true);
        }
        
        private void OnWarningChanges()
        {
            m_warningChangesButton.gameObject.SetActive(false);
        }

        public void SetWallpaper(Sprite wallpaperSprite, int index)
        {
            // Only records and previews the choice; applying it waits for the select button.
            m_selectedWallpaper = index;
            OnShowFilePreview(wallpaperSprite);
        }

        private void OnShowFilePreview(Sprite wallpaperSprite)
        {
            m_wallpaperPreview.sprite = wallpaperSprite;
            if (!m_wallpaperPreview.gameObject.activeSelf)
            {
                // The preview starts hidden after each rebuild and is shown on the first tile
                // click.
                m_wallpaperPreview.gameObject.SetActive(true);
            }
        }
    }
