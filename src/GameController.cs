using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's controller, made by the boot scene: the game mode, the camera in use, the tutorial
/// prompt and the state machine, whose current state it ticks each frame.
/// </summary>
public class GameController : MonoBehaviour
{
    private static GameController s_instance;

    public GameMode m_gameMode;
    public Text m_tutorialPrompt;
    public string m_waitingTutorial;

    private Camera m_camera;
    private State m_state;

    public static GameController Get()
    {
        return s_instance;
    }

    public static bool IsEsportsDLC()
    {
        return Get().m_gameMode == GameMode.DLC_ESPORTS;
    }

    private void Awake()
    {
        s_instance = this;
        DontDestroyOnLoad(gameObject);
    }

    private void Update()
    {
        m_state?.Tick();
    }

    public void SetState(State state)
    {
        m_state?.OnStateExit();
        m_state = state;
        if (state != null)
        {
            state.ctrl = this;
            state.OnStateEnter();
        }
    }

    public void SetCamera(Camera camera)
    {
        m_camera = camera;
    }

    /// <summary>
    /// Shows the tutorial prompt that waits to be shown, if any, once.
    /// </summary>
    public void ShowWaitingTutorial()
    {
        if (m_waitingTutorial != null)
        {
            m_tutorialPrompt.text = m_waitingTutorial;
            m_waitingTutorial = null;
        }
    }
}
