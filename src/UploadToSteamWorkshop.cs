/*
 * Drives the form for publishing the selected custom wallpaper to the Steam Workshop.
 * SelectWallpaperApp hooks it to the file explorer, so each selected file updates the form's
 * preview, and ShowUploadLayout opens the form with cleared fields. Saving checks the title and
 * description sizes, copies the file and a preview to temporary files, locks the buttons behind an
 * animated ellipsis and hands the item to the workshop manager. When the manager calls back, the
 * buttons are restored, the temporary files deleted, the callback removed and the form hidden.
 */
using System.Collections;
using System.Text;
using PCBS;
using UnityEngine;
using UnityEngine.UI;

public class UploadToSteamWorkshop : MonoBehaviour
{
    [Header("Layout")] 
    [SerializeField] private GameObject m_uploadWorkshopLayout = null;
    
    [Header("Buttons")] 
    [SerializeField] private Button m_saveAndUploadButton = null;
    [SerializeField] private GameObject m_saveAndUploadText = null;
    [SerializeField] private GameObject m_uploadingText = null;
    [SerializeField] private Text m_animationText = null;
    [SerializeField] private Button m_cancelWorkshopUploadButton = null;
    
    [Header("Input Fields")] 
    [SerializeField] private InputField m_title = null;
    [SerializeField] private InputField m_description = null;
    [SerializeField] private Dropdown m_visibility = null;
    [SerializeField] private Image m_preview = null;

    /// <summary>
    /// Paths of the temporary copy and preview made for the current upload.
    /// </summary>
    private string contentPath;
    private string previewPath;
    private PCBS.FileExplorer.FileExplorer m_fileExplorer;
    private Coroutine m_ellipsisCoroutine;

    private void Start()
    {
        SubscribeButtons();
    }

    public void ShowUploadLayout()
    {
        ResetInputFields();
        
        m_uploadWorkshopLayout.SetActive(true);
        m_saveAndUploadText.SetActive(true);
        m_uploadingText.SetActive(false);
    }
    
    public void HideUploadLayout()
    {
        m_uploadWorkshopLayout.SetActive(false);
    }

    public void SubscribeToFileSelectedEvent(PCBS.FileExplorer.FileExplorer fileExplorer)
    {
        // The explorer is stored because the preview and the save step read the selected file from
        // it; UnsubscribeToFileSelectedEvent needs this call to have run first.
        m_fileExplorer = fileExplorer;
        fileExplorer.FileSelectedEvent += OnShowFilePreview;
    }

    public void UnsubscribeToFileSelectedEvent()
    {
        m_fileExplorer.FileSelectedEvent -= OnShowFilePreview;
        m_fileExplorer = null;
    }

    private void SubscribeButtons()
    {
        m_saveAndUploadButton.onClick.AddListener(OnSaveAndUploadButton);
        m_cancelWorkshopUploadButton.onClick.AddListener(OnCancelWorkshopUpload);
    }

    private void OnSaveAndUploadButton()
    {
        // A failed check leaves the form as it is, with no upload and no message.
        if (SteamParamsAreCorrect())
        {
            contentPath = GenerateTempCopy();
            previewPath = GeneratePreview();
            SteamWorkshopManager.SteamWorkshopItem workshopItem = new SteamWorkshopManager.SteamWorkshopItem
            {
                Content = contentPath,
                PreviewImage = previewPath,
                Title = GetTitle(),
                Description = GetDescription(),
                Visibility = GetVisibility()
            };
            
            // The buttons are locked before the upload starts so a second save or a cancel cannot
            // be sent while it runs.
            DisableUploadButtons();
            
            // The callback is registered before the upload begins so that its completion reaches
            // OnUploadItemCallback.
            Singleton<SteamWorkshopManager>.Instance.SetUploadItemCallback(OnUploadItemCallback);
            Singleton<SteamWorkshopManager>.Instance.UploadNewItem(workshopItem);
        }
    }
    
    private void OnCancelWorkshopUpload()
    {
        HideUploadLayout();
    }

    private bool SteamParamsAreCorrect()
    {
        // The limits are in UTF-8 bytes, not characters: 65 copies of é take 130 bytes and fail
        // the 129-byte title check.
        if (GetTitleSize() > 129)
        {
            return false;
        }
        if (GetDescriptionSize() > 8000)
        {
            return false;
        }
        return true;
    }

    private string GetTitle()
    {
        return m_title.text;
    }

    private string GetDescription()
    {
        return m_description.text;
    }

    private int GetVisibility()
    {
        // The visibility sent is the dropdown's option index; ResetInputFields puts it back to the
        // first option.
        return m_visibility.value;
    }

    private int GetTitleSize()
    {
        return Encoding.UTF8.GetByteCount(m_title.text);
    }

    private int GetDescriptionSize()
    {
        return Encoding.UTF8.GetByteCount(m_description.text);
    }
    
    private void ResetInputFields()
    {
        m_title.text = string.Empty;
        m_description.text = string.Empty;
        m_visibility.value = default;
    }
    
    private void OnShowFilePreview(object sender, System.EventArgs e)
    {
        m_preview.sprite = m_fileExplorer.GetSelectedFilePreview();
        if (!m_preview.gameObject.activeSelf)
        {
            m_preview.gameObject.SetActive(true);
        }
    }

    private string GeneratePreview()
    {
        return SteamWorkshopWallpaper.GenerateTempWallpaperPreview(m_fileExplorer.GetSelectedFilePreview(),
            m_fileExplorer.GetSelectedFile());
    }

    private string GenerateTempCopy()
    {
        return SteamWorkshopWallpaper.CopyFileToTemp(m_fileExplorer.GetSelectedFile().GetFullPath());
    }

    private void DeletePreviewItem()
    {
        SteamWorkshopWallpaper.DeleteTempFiles();
    }
    
    private void OnUploadItemCallback()
    {
        // No result is passed to this callback, so the same cleanup runs for every finished
        // upload.
        EnableUploadButtons();
        DeletePreviewItem();
       
        Singleton<SteamWorkshopManager>.Instance.RemoveUploadItemCallback();
        HideUploadLayout();
    }

    private void DisableUploadButtons()
    {
        m_saveAndUploadButton.interactable = false;
        m_cancelWorkshopUploadButton.interactable = false;
        m_saveAndUploadText.SetActive(false);
        m_uploadingText.SetActive(true);

        m_ellipsisCoroutine = StartCoroutine(AnimateEllipsis());
    }

    private void EnableUploadButtons()
    {
        m_saveAndUploadButton.interactable = true;
        m_cancelWorkshopUploadButton.interactable = true;
        m_saveAndUploadText.SetActive(true);
        m_uploadingText.SetActive(false);
        
        // The handle is cleared after stopping, so a second call skips StopCoroutine.
        if (m_ellipsisCoroutine != null)
        {
            StopCoroutine(m_ellipsisCoroutine);
            m_ellipsisCoroutine = null;
        }
    }

    private IEnumerator AnimateEllipsis()
    {
        while (true)
        {
            // Shows one, two, then three dots a second apart, clears and repeats until
            // EnableUploadButtons stops it.
            m_animationText.text = string.Empty;
            for (int i = 0; i < 3; i++)
            {
                m_animationText.text += '.';
                yield return new WaitForSeconds(1.0f);
            }
        }    
    }
}
