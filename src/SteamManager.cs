using I2.Loc;
using PCBS;
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

#if !DISABLESTEAMWORKS
using Steamworks;
#endif
//
// The SteamManager provides a base implementation of Steamworks.NET on which you can build upon.
// It handles the basics of starting up and shutting down the SteamAPI for use.
//
[DisallowMultipleComponent]
public class SteamManager : MonoBehaviour
{
    // Singleton
    private static SteamManager s_instance;
    private static bool s_EverInitialized;
    private static bool s_userStatsReceived;

    /// <summary>
    /// Application ID in Steam
    /// </summary>
    private const int s_appID = 0;

    private bool m_bInitialized;

    /// <summary>
    /// Instance of the Steam Manager
    /// </summary>
    private static SteamManager Instance
    {
        get =>
            s_instance == null ? new GameObject("SteamManager").AddComponent<SteamManager>() : s_instance;
    }
    public static bool Initialized =>
        Instance.m_bInitialized;

    /// <summary>
    /// UserID for the current logged in Steam client
    /// </summary>
    public static string s_userID
    {
        get;
        private set;
    }

#if !DISABLESTEAMWORKS

    private static bool s_statsDirty;

    private InputField m_steamKeyboardFocus;
    private Callback<GamepadTextInputDismissed_t> m_kbCallback;

    private Callback<UserStatsReceived_t> m_userStatsReceivedCallback;
    private Callback<UserStatsStored_t> m_userStatsStoredCallback;
    private Callback<UserAchievementStored_t> m_userAchievementStoredCallback;
    private SteamAPIWarningMessageHook_t m_SteamAPIWarningMessageHook;

    private static void SteamAPIDebugTextHook(int nSeverity, StringBuilder pchDebugText)
    {
        Debug.LogWarning(pchDebugText);
    }

    private void Awake()
    {
        if (s_instance != null)
        {
            Destroy(gameObject);
            return;
        }

        s_instance = this;

        if (s_EverInitialized)
        {
            throw new System.Exception("Tried to Initialize the SteamAPI twice in one session!");
        }

        DontDestroyOnLoad(gameObject);

        if (!Packsize.Test())
        {
            Debug.LogError("[Steamworks.NET] Packsize Test returned false, the wrong version of Steamworks.NET is being run in this platform.", this);
        }

        if (!DllCheck.Test())
        {
            Debug.LogError("[Steamworks.NET] DllCheck Test returned false, One or more of the Steamworks binaries seems to be the wrong version.", this);
        }

        DeleteSteamAppID();
        try
        {
            // If Steam is not running or the game wasn't started through Steam, SteamAPI_RestartAppIfNecessary starts the 
            // Steam client and also launches this game again if the User owns it. This can act as a rudimentary form of DRM.

            // Once you get a Steam AppID assigned by Valve, you need to replace AppId_t.Invalid with it and
            // remove steam_appid.txt from the game depot. eg: "(AppId_t)480" or "new AppId_t(480)".
            // See the Valve documentation for more information: https://partner.steamgames.com/doc/sdk/api#initialization_and_shutdown
            if (SteamAPI.RestartAppIfNecessary((AppId_t)s_appID))
            {
                // If this returns true then the game was opened through Steam and its steam_appid.txt shenanigans will not matter.
                Application.Quit();
                return;
            }
        }
        catch (DllNotFoundException e) // We catch this exception here, as it will be the first occurence of it.
        {
            Debug.LogError("[Steamworks.NET] Could not load [lib]steam_api.dll/so/dylib. It's likely not in the correct location. Refer to the README for more details.\n" + e, this);
            Application.Quit();
            return;
        }

        // Initializes the Steamworks API.
        // If this returns false then this indicates one of the following conditions:
        // [*] The Steam client isn't running. A running Steam client is required to provide implementations of the various Steamworks interfaces.
        // [*] The Steam client couldn't determine the App ID of game. If you're running your application from the executable or debugger directly then you must have a [code-inline]steam_appid.txt[/code-inline] in your game directory next to the executable, with your app ID in it and nothing else.
        // Steam_RestartAppIfNecessary starts the Steam client and also launches your game again if the user is running it from a different directory.
        // [*] Your application is not running under the same OS user context as the Steam client, such as a different user or administration acess level.
        // [*] Ensure that you own a license for the App ID on the currently active Steam account. Your game must show up in your Steam library.
        // [*] Your App ID is not completely set up, i.e. in Release State: Unavailable, or it's missing default packages.
        // Valve's documentation for this is located here:
        // https://partner.steamgames.com/doc/sdk/api#initialization_and_shutdown
        m_bInitialized = SteamAPI.Init();
        if (!m_bInitialized)
        {
            Debug.LogError("[Steamworks.NET] SteamAPI_Init() failed. Refer to Valve's documentation or the comment above this line for more information.", this);
            Application.Quit();

            return;
        }

        m_kbCallback = Callback<GamepadTextInputDismissed_t>.Create(OnKeyboardDismissed);
        m_userStatsReceivedCallback = Callback<UserStatsReceived_t>.Create(OnUserStatsReceived);
        m_userStatsStoredCallback = Callback<UserStatsStored_t>.Create(OnUserStatsStored);
        m_userAchievementStoredCallback = Callback<UserAchievementStored_t>.Create(OnUserAchievementStored);

        Debug.Log("IsSteamInBigPictureMode() : " + SteamUtils.IsSteamInBigPictureMode());

        // Refresh save path with username
        s_userID = SteamUser.GetSteamID().ToString();
        SetSaveDirForUser(s_userID);
        Debug.LogFormat("Save path for user {0}: {1}", s_userID, SaveLoadSystem.s_saveDir);

        // Get all user stats
        if (!SteamUserStats.RequestCurrentStats())
        {
            Debug.LogError("[Steamworks.NET] SteamUserStats.RequestCurrentStats() failed.Refer to Valve's documentation or the comment above this line for more information.", this);
        }

        s_EverInitialized = true;
    }
    private void Start()
    {
        if (m_bInitialized && !LocalizationManager.HasLanguageSaved)
        {
            SetLanguage(Steamworks.SteamApps.GetCurrentGameLanguage());
        }
    }

    // This should only ever get called on first load and after an Assembly reload, You should never Disable the Steamworks Manager yourself.
    private void OnEnable()
    {
        if (s_instance == null)
        {
            s_instance = this;
        }

        if (!m_bInitialized)
        {
            return;
        }

        if (m_SteamAPIWarningMessageHook == null)
        {
            // Set up our callback to recieve warning messages from Steam.
            // You must launch with "-debug_steamapi" in the launch args to recieve warnings.
            m_SteamAPIWarningMessageHook = new SteamAPIWarningMessageHook_t(SteamAPIDebugTextHook);
            SteamClient.SetWarningMessageHook(m_SteamAPIWarningMessageHook);
        }
    }

    // OnApplicationQuit gets called too early to shutdown the SteamAPI.
    // Because the SteamManager should be persistent and never disabled or destroyed we can shutdown the SteamAPI here.
    // Thus it is not recommended to perform any Steamworks work in other OnDestroy functions as the order of execution can not be garenteed upon Shutdown. Prefer OnDisable().
    private void OnDestroy()
    {
        if (s_instance != this)
        {
            return;
        }

        s_instance = null;

        if (!m_bInitialized)
        {
            return;
        }

        SteamAPI.Shutdown();
    }

    private void Update()
    {
        if (!m_bInitialized)
        {
            return;
        }

        if (s_statsDirty == true)
        {
            s_statsDirty = false; 
            SteamUserStats.StoreStats();
        }

        // Run Steam client callbacks
        SteamAPI.RunCallbacks();
    }

    public void SetLanguage(string language)
    {
        string locLanguage = "English (United Kingdom)";
        if (language == "english")
        {
            locLanguage = "English (United Kingdom)";
        }
        else if (language == "french")
        {
            locLanguage = "French";
        }
        else if (language == "russian")
        {
            locLanguage = "Russian";
        }
        else if (language == "german")
        {
            locLanguage = "German";
        }
        else if (language == "portuguese" || language == "brazilian")
        {
            locLanguage = "Portuguese";
        }
        else if (language == "japanese")
        {
            locLanguage = "Japanese";
        }
        else if (language == "schinese")
        {
            locLanguage = "Chinese (Simplified)";
        }
        else if (language == "spanish" || language == "latam")
        {
            locLanguage = "Spanish";
        }
        else if (language == "koreana")
        {
            locLanguage = "Korean";
        }

        if(LocalizationManager.HasLanguage(locLanguage))
        {
            LocalizationManager.CurrentLanguage = locLanguage;
        }
        else
        {
            Debug.LogError("No valid language selected");
        }
    }

    private void DeleteSteamAppID()
    {
        if (File.Exists("steam_appid.txt"))
        {
            // this will hide the appId file from casual users
            // you can remove this if statement once you've determined your game is efficiently using Steam's multi depot packages
            try
            {
                File.Delete("steam_appid.txt");
            }
            catch (Exception e)
            {
                Debug.Log(e.Message);
            }
            
            if (File.Exists("steam_appid.txt"))
            {
                Debug.LogError("Cannot delete steam_appid.txt. Quitting...");
                Application.Quit();
            }
        }
    }

    public static bool IsDLCInstalled(uint id)
    {
        if(!s_instance)
        {
            return true;
        }
        else
        {
            return SteamApps.BIsDlcInstalled((AppId_t)id);
        }
    }

    public void HideSteamKeyboard()
    {
        m_steamKeyboardFocus = null;
    }

    public bool ShowSteamKeyboard(InputField input)
    {
        Debug.Log("ShowSteamKeyboard");
        if (SteamUtils.ShowGamepadTextInput(EGamepadTextInputMode.k_EGamepadTextInputModeNormal, EGamepadTextInputLineMode.k_EGamepadTextInputLineModeSingleLine, string.Empty, (uint)(input.characterLimit != 0 ? input.characterLimit : 256), input.text))
        {
            Debug.Log("ShowSteamKeyboard true");
            m_steamKeyboardFocus = input;
            return true;
        }
        else
        {
            Debug.Log("ShowSteamKeyboard false");
            return false;
        }
    }

    private void OnKeyboardDismissed(GamepadTextInputDismissed_t ev)
    {
        Debug.Log("OnKeyboardDismissed: " + ev.m_bSubmitted);
        if (ev.m_bSubmitted)
        {
            string text;
            if (SteamUtils.GetEnteredGamepadTextInput(out text, SteamUtils.GetEnteredGamepadTextLength()))
            {
                m_steamKeyboardFocus.text = text;
                m_steamKeyboardFocus.DeactivateInputField();
            }
            else
            {
                Event sendEvent = new Event { keyCode = KeyCode.Escape };
                m_steamKeyboardFocus.ProcessEvent(sendEvent);
                m_steamKeyboardFocus.DeactivateInputField();
            }

            m_steamKeyboardFocus = null;
        }
    }

    private void OnUserStatsReceived(UserStatsReceived_t ev)
    {
        if (ev.m_nGameID != SteamUtils.GetAppID().m_AppId)
        {
            return;
        }

        if (ev.m_eResult != EResult.k_EResultOK)
        {
            Debug.LogErrorFormat("OnUserStatsReceived failed: {0}", ev.m_eResult);
            return;
        }

        s_userStatsReceived = true;       
    }

    private void OnUserStatsStored(UserStatsStored_t ev)
    {
        if (ev.m_nGameID != SteamUtils.GetAppID().m_AppId)
        {
            return;
        }

        if (ev.m_eResult != EResult.k_EResultOK)
        {
            Debug.LogErrorFormat("OnUserStatsStored failed: {0}", ev.m_eResult);
            return;
        }
    }

    private void OnUserAchievementStored(UserAchievementStored_t ev)
    { 
        if (ev.m_nGameID != SteamUtils.GetAppID().m_AppId)
        {
            return;
        }
    }

    private void SetSaveDirForUser(string user)
    {
        if (!Directory.Exists(SaveLoadSystem.s_saveDir))
        {
            Directory.CreateDirectory(SaveLoadSystem.s_saveDir);
        }

        string userSavePath = SaveLoadSystem.s_saveDir + "/" + user;
        if (!Directory.Exists(userSavePath))
        {
            Directory.CreateDirectory(userSavePath);

            foreach (string saveFile in Directory.GetFiles(SaveLoadSystem.s_saveDir))
            {
                string fileName = Path.GetFileName(saveFile);
                try
                {
                    File.Copy(SaveLoadSystem.s_saveDir + "/" + fileName, userSavePath + "/" + fileName);
                    File.Delete(SaveLoadSystem.s_saveDir + "/" + fileName);
                }
                catch
                {
                    Debug.Log("Failed to transfer save " + fileName);
                }
            }
        }

        SaveLoadSystem.s_saveDir = userSavePath;
    }

    public static void ShowUpdates()
    {
        SteamFriends.ActivateGameOverlayToWebPage("https://store.steampowered.com/news/?appids=" + s_appID);
    }

    static public bool GotUserStats()
    {
        return s_userStatsReceived;
    }

    static public bool SetStat(string stat, int value)
    {
        if (!s_userStatsReceived)
        {
            return false;
        }

        s_statsDirty = true;
        return SteamUserStats.SetStat(stat, value);
    }

    static public bool GetAchievement(string id)
    {
        bool achieved;
        if (s_userStatsReceived && SteamUserStats.GetAchievement(id, out achieved))
        {
            return achieved;
        }

        return false;
    }

    static public bool SetAchievement(string id)
    {
        if (!s_userStatsReceived)
        {
            return false;
        }

        s_statsDirty = true;
        return SteamUserStats.SetAchievement(id);
    }

    static public int GetStat(string stat)
    {
        int v;
        if (s_userStatsReceived && SteamUserStats.GetStat(stat, out v))
        {
            return v;
        }

        return -1;
    }

    static public void ResetAllAchievements()
    {
        if (!s_userStatsReceived)
        {
            return;
        }

        s_statsDirty = true;
        SteamUserStats.ResetAllStats(true);
    }
#endif
}
