// Stand-in for the Steam client and its API (namespace Steamworks): a plain one, only the members the
// game calls. The client "runs" when the setting STEAM_CLIENT_DIR names a folder on this machine; its
// stats, achievements and workshop items are kept there. Results and callbacks are queued and
// delivered by SteamAPI.RunCallbacks. The README names it and its settings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Steamworks;

public struct AppId_t
{
    public uint m_AppId;

    public static explicit operator AppId_t(uint value) => new AppId_t { m_AppId = value };
}

public struct PublishedFileId_t
{
    public ulong m_PublishedFileId;

    public override string ToString() => m_PublishedFileId.ToString();
}
public struct UGCQueryHandle_t { public ulong m_UGCQueryHandle; }
public struct UGCUpdateHandle_t { public ulong m_UGCUpdateHandle; }
public struct SteamAPICall_t { public ulong m_SteamAPICall; }

public struct CSteamID
{
    public ulong m_SteamID;

    public override string ToString() => m_SteamID.ToString();
}
public enum EResult { k_EResultOK = 1, k_EResultFail = 2, k_EResultFileNotFound = 9 }
public enum EGamepadTextInputMode { k_EGamepadTextInputModeNormal }
public enum EGamepadTextInputLineMode { k_EGamepadTextInputLineModeSingleLine }
public enum EWorkshopFileType { k_EWorkshopFileTypeFirst }
public enum ERemoteStoragePublishedFileVisibility { k_ERemoteStoragePublishedFileVisibilityPublic, k_ERemoteStoragePublishedFileVisibilityFriendsOnly, k_ERemoteStoragePublishedFileVisibilityPrivate }
public enum EActivateGameOverlayToWebPageMode { k_EActivateGameOverlayToWebPageMode_Default }
public struct GamepadTextInputDismissed_t { public bool m_bSubmitted; }
public struct UserStatsReceived_t { public ulong m_nGameID; public EResult m_eResult; }
public struct UserStatsStored_t { public ulong m_nGameID; public EResult m_eResult; }
public struct UserAchievementStored_t { public ulong m_nGameID; }
public struct GameOverlayActivated_t { public byte m_bActive; }
public struct SteamUGCQueryCompleted_t { public EResult m_eResult; }
public struct CreateItemResult_t { public EResult m_eResult; public PublishedFileId_t m_nPublishedFileId; }
public struct SubmitItemUpdateResult_t { public EResult m_eResult; }

public delegate void SteamAPIWarningMessageHook_t(int nSeverity, StringBuilder pchDebugText);

/// <summary>The running client: its folder, settings and the queue of results and callbacks.</summary>
internal static class Client
{
    internal static string s_folder;
    internal static readonly List<(object data, ulong call)> s_queue = new List<(object, ulong)>();
    internal static readonly List<Action<object, ulong>> s_handlers = new List<Action<object, ulong>>();
    private static ulong s_lastHandle;

    internal static bool Running => s_folder != null;
    internal static uint AppId => uint.Parse(Setting("SteamAppId", "480"));

    internal static string Setting(string name, string fallback)
    {
        string value = Environment.GetEnvironmentVariable(name);
        return string.IsNullOrEmpty(value) ? fallback : value;
    }

    internal static ulong NextHandle() => ++s_lastHandle;

    /// <summary>Queues a callback for every listener of its type.</summary>
    internal static void Post(object data) => s_queue.Add((data, 0));

    /// <summary>Queues the result of an API call for the CallResult set on its handle.</summary>
    internal static SteamAPICall_t PostResult(object data)
    {
        ulong handle = NextHandle();
        s_queue.Add((data, handle));
        return new SteamAPICall_t { m_SteamAPICall = handle };
    }
}

public class Callback<T>
{
    public static Callback<T> Create(Action<T> func)
    {
        Client.s_handlers.Add((data, call) =>
        {
            if (call == 0 && data is T t)
            {
                func(t);
            }
        });
        return new Callback<T>();
    }
}

public class CallResult<T>
{
    private SteamAPICall_t m_handle;
    private Action<T, bool> m_func;

    public static CallResult<T> Create()
    {
        var result = new CallResult<T>();
        Client.s_handlers.Add((data, call) =>
        {
            if (call != 0 && call == result.m_handle.m_SteamAPICall && data is T t)
            {
                // The I/O failure flag is always false here, while Steam sets it to true when the
                // call failed to deliver its result.
                result.m_func(t, false);
            }
        });
        return result;
    }

    public void Set(SteamAPICall_t handle, Action<T, bool> func)
    {
        m_handle = handle;
        m_func = func;
    }
}

public static class SteamAPI
{
    /// <summary>Asks for no relaunch only for the invalid app id 0.</summary>
    public static bool RestartAppIfNecessary(AppId_t appId) => appId.m_AppId != 0;

    /// <summary>Fails, as with no client running, unless STEAM_CLIENT_DIR names a folder.</summary>
    public static bool Init()
    {
        string folder = Client.Setting("STEAM_CLIENT_DIR", null);
        Client.s_folder = folder != null && Directory.Exists(folder) ? folder : null;
        return Client.Running;
    }

    public static void Shutdown() => Client.s_folder = null;

    public static void RunCallbacks()
    {
        var queued = Client.s_queue.ToList();
        Client.s_queue.Clear();
        foreach (var (data, call) in queued)
        {
            foreach (var handler in Client.s_handlers.ToList())
            {
                handler(data, call);
            }
        }
    }
}

public static class Packsize
{
    public static bool Test() => true;
}

public static class DllCheck
{
    public static bool Test() => true;
}

public static class SteamClient
{
    /// <summary>
    /// The hook is dropped and never called, while the Steam client passes its warning messages to
    /// it.
    /// </summary>
    public static void SetWarningMessageHook(SteamAPIWarningMessageHook_t function)
    {
    }
}

public static class SteamUtils
{
    private static string s_enteredText;

    public static AppId_t GetAppID() => (AppId_t)Client.AppId;

    /// <summary>Follows the setting SteamTenfoot.</summary>
    public static bool IsSteamInBigPictureMode() => Client.Setting("SteamTenfoot", "0") == "1";

    /// <summary>In Big Picture, one line of standard input is the typed text; submitted unless input ended.</summary>
    public static bool ShowGamepadTextInput(EGamepadTextInputMode inputMode, EGamepadTextInputLineMode lineInputMode, string description, uint charMax, string existingText)
    {
        if (!IsSteamInBigPictureMode())
        {
            return false;
        }
        s_enteredText = Console.In.ReadLine();
        Client.Post(new GamepadTextInputDismissed_t { m_bSubmitted = s_enteredText != null });
        return true;
    }

    public static uint GetEnteredGamepadTextLength() => (uint)(s_enteredText?.Length ?? 0);

    public static bool GetEnteredGamepadTextInput(out string text, uint textLength)
    {
        text = s_enteredText;
        return text != null;
    }
}

public static class SteamUser
{
    public static CSteamID GetSteamID() => new CSteamID { m_SteamID = ulong.Parse(Client.Setting("STEAM_USER_ID", "76561190000000001")) };
}

public static class SteamApps
{
    public static string GetCurrentGameLanguage() => Client.Setting("STEAM_LANGUAGE", "english");

    /// <summary>Answers not installed: nothing is bought here.</summary>
    public static bool BIsDlcInstalled(AppId_t appId) => false;
}

public static class SteamFriends
{
    /// <summary>Prints the address, then reports the overlay active and then closed again.</summary>
    public static void ActivateGameOverlayToWebPage(string url, EActivateGameOverlayToWebPageMode mode = EActivateGameOverlayToWebPageMode.k_EActivateGameOverlayToWebPageMode_Default)
    {
        if (Client.Running)
        {
            Console.WriteLine("[Steam overlay] " + url);
            Client.Post(new GameOverlayActivated_t { m_bActive = 1 });
            Client.Post(new GameOverlayActivated_t { m_bActive = 0 });
        }
    }
}

/// <summary>Stats and achievements, kept in the client's folder as lines "stat NAME VALUE" and "achievement NAME".</summary>
public static class SteamUserStats
{
    private static readonly Dictionary<string, int> s_stats = new Dictionary<string, int>();
    private static readonly HashSet<string> s_achievements = new HashSet<string>();

    private static string StatsFile => Path.Combine(Client.s_folder, "stats_" + Client.AppId + ".txt");

    public static bool RequestCurrentStats()
    {
        if (!Client.Running)
        {
            return false;
        }
        s_stats.Clear();
        s_achievements.Clear();
        foreach (string[] line in File.Exists(StatsFile) ? File.ReadAllLines(StatsFile).Select(l => l.Split(' ')) : new string[0][])
        {
            if (line[0] == "stat")
            {
                s_stats[line[1]] = int.Parse(line[2]);
            }
            else
            {
                s_achievements.Add(line[1]);
            }
        }
        Client.Post(new UserStatsReceived_t { m_nGameID = Client.AppId, m_eResult = EResult.k_EResultOK });
        return true;
    }

    public static bool StoreStats()
    {
        File.WriteAllLines(StatsFile, s_stats.Select(s => "stat " + s.Key + " " + s.Value).Concat(s_achievements.Select(a => "achievement " + a)));
        Client.Post(new UserStatsStored_t { m_nGameID = Client.AppId, m_eResult = EResult.k_EResultOK });
        return true;
    }

    public static bool SetStat(string name, int data)
    {
        // Takes any name, whether or not stats have been received. Steam returns false for a stat
        // the app does not define, or before the current stats have arrived.
        s_stats[name] = data;
        return true;
    }

    public static bool GetStat(string name, out int data) => s_stats.TryGetValue(name, out data);

    public static bool SetAchievement(string name)
    {
        s_achievements.Add(name);
        return true;
    }

    /// <summary>
    /// Returns true for any name, while Steam returns false for an achievement the app does not
    /// define.
    /// </summary>
    public static bool GetAchievement(string name, out bool achieved)
    {
        achieved = s_achievements.Contains(name);
        return true;
    }

    public static bool ResetAllStats(bool achievementsToo)
    {
        s_stats.Clear();
        if (achievementsToo)
        {
            s_achievements.Clear();
        }
        return true;
    }
}

/// <summary>
/// The workshop: each item is a folder workshop/ID/ in the client's folder, with its content in
/// content/ and its preview.png; every item there counts as subscribed.
/// </summary>
public static class SteamUGC
{
    private static readonly Dictionary<ulong, PublishedFileId_t[]> s_queries = new Dictionary<ulong, PublishedFileId_t[]>();
    private static readonly Dictionary<ulong, Dictionary<string, string>> s_updates = new Dictionary<ulong, Dictionary<string, string>>();

    private static string ItemFolder(PublishedFileId_t id) => Path.Combine(Client.s_folder, "workshop", id.ToString());

    private static PublishedFileId_t[] Items()
    {
        string workshop = Client.Running ? Path.Combine(Client.s_folder, "workshop") : null;
        return workshop == null || !Directory.Exists(workshop) ? new PublishedFileId_t[0]
            : Directory.GetDirectories(workshop).Select(d => ulong.Parse(Path.GetFileName(d))).OrderBy(id => id)
                .Select(id => new PublishedFileId_t { m_PublishedFileId = id }).ToArray();
    }

    public static uint GetNumSubscribedItems() => (uint)Items().Length;

    public static uint GetSubscribedItems(PublishedFileId_t[] pvecPublishedFileID, uint cMaxEntries)
    {
        PublishedFileId_t[] items = Items().Take((int)cMaxEntries).ToArray();
        items.CopyTo(pvecPublishedFileID, 0);
        return (uint)items.Length;
    }

    public static bool GetItemInstallInfo(PublishedFileId_t id, out ulong punSizeOnDisk, out string pchFolder, uint cchFolderSize, out uint punTimeStamp)
    {
        pchFolder = Path.Combine(ItemFolder(id), "content");
        bool installed = Directory.Exists(pchFolder);
        punSizeOnDisk = installed ? (ulong)Directory.GetFiles(pchFolder).Sum(f => new FileInfo(f).Length) : 0;
        // The timestamp is always 0 here, while Steam gives the time the item was last updated.
        punTimeStamp = 0;
        return installed;
    }

    public static UGCQueryHandle_t CreateQueryUGCDetailsRequest(PublishedFileId_t[] pvecPublishedFileID, uint unNumPublishedFileIDs)
    {
        var handle = new UGCQueryHandle_t { m_UGCQueryHandle = Client.NextHandle() };
        s_queries[handle.m_UGCQueryHandle] = pvecPublishedFileID.Take((int)unNumPublishedFileIDs).ToArray();
        return handle;
    }

    public static SteamAPICall_t SendQueryUGCRequest(UGCQueryHandle_t handle) =>
        Client.PostResult(new SteamUGCQueryCompleted_t { m_eResult = Client.Running ? EResult.k_EResultOK : EResult.k_EResultFail });

    public static bool GetQueryUGCPreviewURL(UGCQueryHandle_t handle, uint index, out string pchURL, uint cchURLSize)
    {
        pchURL = new Uri(Path.Combine(ItemFolder(s_queries[handle.m_UGCQueryHandle][index]), "preview.png")).AbsoluteUri;
        return true;
    }

    public static bool ReleaseQueryUGCRequest(UGCQueryHandle_t handle) => s_queries.Remove(handle.m_UGCQueryHandle);

    /// <summary>Makes the next item id, with an empty item folder; fails when the folder cannot be made.</summary>
    public static SteamAPICall_t CreateItem(AppId_t nConsumerAppId, EWorkshopFileType eFileType)
    {
        ulong next = Items().Select(i => i.m_PublishedFileId).DefaultIfEmpty(0UL).Max() + 1;
        var id = new PublishedFileId_t { m_PublishedFileId = next };
        try
        {
            Directory.CreateDirectory(ItemFolder(id));
        }
        catch (IOException)
        {
            return Client.PostResult(new CreateItemResult_t { m_eResult = EResult.k_EResultFail });
        }
        return Client.PostResult(new CreateItemResult_t { m_eResult = EResult.k_EResultOK, m_nPublishedFileId = id });
    }

    public static UGCUpdateHandle_t StartItemUpdate(AppId_t nConsumerAppId, PublishedFileId_t nPublishedFileID)
    {
        var handle = new UGCUpdateHandle_t { m_UGCUpdateHandle = Client.NextHandle() };
        s_updates[handle.m_UGCUpdateHandle] = new Dictionary<string, string> { ["id"] = nPublishedFileID.ToString() };
        return handle;
    }

    public static bool SetItemTitle(UGCUpdateHandle_t handle, string pchTitle) => Set(handle, "title", pchTitle);
    public static bool SetItemDescription(UGCUpdateHandle_t handle, string pchDescription) => Set(handle, "description", pchDescription);
    public static bool SetItemContent(UGCUpdateHandle_t handle, string pszContentFolder) => Set(handle, "content", pszContentFolder);
    public static bool SetItemPreview(UGCUpdateHandle_t handle, string pszPreviewFile) => Set(handle, "preview", pszPreviewFile);
    public static bool SetItemVisibility(UGCUpdateHandle_t handle, ERemoteStoragePublishedFileVisibility eVisibility) => Set(handle, "visibility", eVisibility.ToString());

    private static bool Set(UGCUpdateHandle_t handle, string key, string value)
    {
        s_updates[handle.m_UGCUpdateHandle][key] = value;
        return true;
    }

    /// <summary>Copies the content folder and the preview into the item; fails when either is missing.</summary>
    public static SteamAPICall_t SubmitItemUpdate(UGCUpdateHandle_t handle, string pchChangeNote)
    {
        Dictionary<string, string> update = s_updates[handle.m_UGCUpdateHandle];
        string item = Path.Combine(Client.s_folder, "workshop", update["id"]);
        bool found = Directory.Exists(update.GetValueOrDefault("content")) && File.Exists(update.GetValueOrDefault("preview"));
        if (found)
        {
            Directory.CreateDirectory(Path.Combine(item, "content"));
            foreach (string file in Directory.GetFiles(update["content"]))
            {
                File.Copy(file, Path.Combine(item, "content", Path.GetFileName(file)), true);
            }
            File.Copy(update["preview"], Path.Combine(item, "preview.png"), true);
            File.WriteAllLines(Path.Combine(item, "item.txt"), new[] { update["title"], update["visibility"], update["description"] });
        }
        return Client.PostResult(new SubmitItemUpdateResult_t { m_eResult = found ? EResult.k_EResultOK : EResult.k_EResultFileNotFound });
    }

    public static SteamAPICall_t DeleteItem(PublishedFileId_t nPublishedFileID)
    {
        Directory.Delete(ItemFolder(nPublishedFileID), true);
        // The item folder is deleted at once and no result is queued, so a CallResult set on this
        // handle never runs. Steam delivers a DeleteItemResult_t instead.
        return new SteamAPICall_t { m_SteamAPICall = Client.NextHandle() };
    }
}
