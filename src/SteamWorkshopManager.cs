using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

#if !DISABLESTEAMWORKS
using Steamworks;
#endif

/// <summary>
/// Manager for Steam Workshop
/// </summary>
public class SteamWorkshopManager : PCBS.Singleton<SteamWorkshopManager>
{
    public struct SteamWorkshopItem
    {
        public string Content;
        public string PreviewImage;
        public string Title;
        public string Description;
        public int Visibility;
    }

    #if !DISABLESTEAMWORKS

    private CallResult<SteamUGCQueryCompleted_t> queryCompletedCallResult;
    private CallResult<CreateItemResult_t> createItemResult;
    private CallResult<SubmitItemUpdateResult_t> submitItemUpdateResult;

    SteamWorkshopItem currentWorkshopItem;
    private PublishedFileId_t newPublishedFileId;
    PublishedFileId_t[] subscribedFiles;
    UGCQueryHandle_t m_UGCQueryHandle;

    private Texture2D[] previewFiles;
    private string[] subscribedFilesPath;

    private System.Action onUploadItemCallback;

    /// <summary>
    /// Start Steam Workshop manager with MonoBehaviour
    /// </summary>
    private void Start()
    {
        DownloadSubscribedItems();
        DownloadItemPreviews();
    }

    public void DownloadSubscribedItems()
    {
        // Subscribed files count
        subscribedFiles = new PublishedFileId_t[SteamUGC.GetNumSubscribedItems()];

        // Get subscribed files
        SteamUGC.GetSubscribedItems(subscribedFiles, SteamUGC.GetNumSubscribedItems());

        // Allocate array based on subscribedFiles length
        subscribedFilesPath = new string[subscribedFiles.Length];
    }

    public void DownloadItemPreviews()
    {
        // Allocate array based on subscribedFiles length
        previewFiles = new Texture2D[subscribedFiles.Length];
        StartPreviewQuery();
    }

    /// <summary>
    /// Get Workshop item paths in string array
    /// </summary>
    /// <returns></returns>
    public string[] GetSubscribedItemPaths()
    {
        // Loop subscribed files
        for (int i = 0; i < subscribedFiles.Length; i++)
        {
            ulong sizeOnDisk;
            string folder;
            uint timestamp;
            SteamUGC.GetItemInstallInfo(subscribedFiles[i], out sizeOnDisk, out folder, 1024, out timestamp);

            subscribedFilesPath[i] = folder;
        }

        return subscribedFilesPath;
    }

    public Texture2D[] GetPreviewTextures()
    {
        return previewFiles;
    }

    public void UploadNewItem(SteamWorkshopItem steamWorkshopItem)
    {
        if(ItemUploading() == false)
        {
            currentWorkshopItem = steamWorkshopItem;
            CreateItem();
        }
    }

    public void SetUploadItemCallback(System.Action onUploadItemCallback)
    {
        this.onUploadItemCallback = onUploadItemCallback;
    }

    public void RemoveUploadItemCallback()
    {
        onUploadItemCallback = null;
    }

    /// <summary>
    /// Start preview query
    /// </summary>
    private void StartPreviewQuery()
    {
        m_UGCQueryHandle = SteamUGC.CreateQueryUGCDetailsRequest(subscribedFiles, (uint)subscribedFiles.Length);
        SteamAPICall_t handle = SteamUGC.SendQueryUGCRequest(m_UGCQueryHandle);
        queryCompletedCallResult = CallResult<SteamUGCQueryCompleted_t>.Create();
        queryCompletedCallResult.Set(handle, PreviewQueryCompleted);
    }

    /// <summary>
    /// Loop items and get preview url and get texture
    /// </summary>
    /// <param name="pCallback"></param>
    /// <param name="bIOFailure"></param>
    private void PreviewQueryCompleted(SteamUGCQueryCompleted_t pCallback, bool bIOFailure)
    {
        if (pCallback.m_eResult == EResult.k_EResultOK)
        {
            // Loop all files and get preview textures
            for (uint i = 0; i < subscribedFiles.Length; i++)
            {
                string url;

                SteamUGC.GetQueryUGCPreviewURL(m_UGCQueryHandle, i, out url, 1024);
                StartCoroutine(GetTextureFromServer(url, i));
            }
        }

        SteamUGC.ReleaseQueryUGCRequest(m_UGCQueryHandle);
    }

    /// <summary>
    /// Get preview image
    /// </summary>
    /// <param name="uri"></param>
    /// <param name="index"></param>
    /// <returns></returns>
    private IEnumerator GetTextureFromServer(string uri, uint index)
    {
        if (uri != string.Empty)
        {
            UnityWebRequest www = UnityWebRequestTexture.GetTexture(uri);

            yield return www.SendWebRequest();

            if (www.isNetworkError || www.isHttpError)
            {
                Debug.LogError("[SteamWorkshopManager] Get preview image from server failed: " + uri, this);
            }
            else
            {
                previewFiles[index] = ((DownloadHandlerTexture)www.downloadHandler).texture;
            }

            www.Dispose();
        }
        else
        {
            Debug.LogError("[SteamWorkshopManager] Preview URI is empty", this);
        }
    }

    /// <summary>
    /// Create a new Workshop item
    /// </summary>
    private void CreateItem()
    {
        SteamAPICall_t handle = SteamUGC.CreateItem(SteamUtils.GetAppID(), EWorkshopFileType.k_EWorkshopFileTypeFirst);
        createItemResult = CallResult<CreateItemResult_t>.Create();
        createItemResult.Set(handle, CreateItemResult);
    }

    /// <summary>
    /// Create a new Workshop item result
    /// </summary>
    /// <param name="param"></param>
    /// <param name="bIOFailure"></param>
    private void CreateItemResult(CreateItemResult_t param, bool bIOFailure)
    {
        if (param.m_eResult == EResult.k_EResultOK)
        {
            newPublishedFileId = param.m_nPublishedFileId;
            UpdateItem();
        }
        else
        {
            Debug.LogError("[SteamWorkshopManager] Create Item failed: " + param.m_eResult, this);
            onUploadItemCallback?.Invoke();
        }

        createItemResult = null;
    }

    /// <summary>
    /// Update the empty Workshop item with content, description, etc
    /// </summary>
    private void UpdateItem()
    {
        UGCUpdateHandle_t handle = SteamUGC.StartItemUpdate(SteamUtils.GetAppID(), newPublishedFileId);

        // Set item metadata
        SteamUGC.SetItemTitle(handle, currentWorkshopItem.Title);
        SteamUGC.SetItemDescription(handle, currentWorkshopItem.Description);
        SteamUGC.SetItemContent(handle, currentWorkshopItem.Content);
        SteamUGC.SetItemPreview(handle, currentWorkshopItem.PreviewImage);

        // Set item visibility
        SteamUGC.SetItemVisibility(handle, (ERemoteStoragePublishedFileVisibility)currentWorkshopItem.Visibility);

        // Submit the item update
        SteamAPICall_t call = SteamUGC.SubmitItemUpdate(handle, string.Empty);
        submitItemUpdateResult = CallResult<SubmitItemUpdateResult_t>.Create();
        submitItemUpdateResult.Set(call, UpdateItemResult);
    }

    /// <summary>
    /// Update the item result
    /// </summary>
    /// <param name="param"></param>
    /// <param name="bIOFailure"></param>
    private void UpdateItemResult(SubmitItemUpdateResult_t param, bool bIOFailure)
    {
        // Open create item page if we got no error
        if (param.m_eResult == EResult.k_EResultOK)
        {
            OpenItemResults();
        }
        else
        {
            Debug.LogError("[SteamWorkshopManager] Update Item failed: " + param.m_eResult, this);

            // Delete empty item
            DeleteEmptyItem();
        }

        if(onUploadItemCallback != null)
        {
            onUploadItemCallback();
        }

        submitItemUpdateResult = null;
    }

    /// <summary>
    /// If we failed to upload item, the workshop item will be empty, 
    /// so we have to delete this
    /// </summary>
    private void DeleteEmptyItem()
    {
        SteamUGC.DeleteItem(newPublishedFileId);
    }

    public bool ItemUploading()
    {
        return createItemResult != null || submitItemUpdateResult != null;
    }

    /// <summary>
    /// Open created workshop item page
    /// </summary>
    private void OpenItemResults()
    {
        SteamFriends.ActivateGameOverlayToWebPage("https://steamcommunity.com/sharedfiles/filedetails/?id=" + newPublishedFileId.ToString());
    }
    #endif
}
