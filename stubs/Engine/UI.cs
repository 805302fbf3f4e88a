// Stand-in for the game engine's UI (namespace UnityEngine.UI):
// plain components holding what the screen shows; the example moves the pointer over them and clicks.
// The README names it.
using UnityEngine.Events;

namespace UnityEngine.UI;

public class Text : MonoBehaviour
{
    public string text = "";
    public Color color = new Color(0, 0, 0);
}

public class Image : MonoBehaviour
{
    public Sprite sprite;
    public float fillAmount = 1f;
    public bool preserveAspect;

    public Texture mainTexture => sprite ? sprite.texture : Texture2D.whiteTexture;
}

public class Selectable : MonoBehaviour
{
    protected enum SelectionState
    {
        Normal,
        Highlighted,
        Pressed,
        Selected,
        Disabled
    }

    [SerializeField] private bool m_interactable = true;
    private bool m_pointerInside;
    private bool m_pointerDown;

    public bool interactable
    {
        get => m_interactable;
        set
        {
            m_interactable = value;
            Transition();
        }
    }

    protected virtual void Awake()
    {
    }

    protected virtual void DoStateTransition(SelectionState state, bool instant)
    {
    }

    public void OnPointerEnter() => SetPointer(true, m_pointerDown);
    public void OnPointerExit() => SetPointer(false, m_pointerDown);
    public void OnPointerDown() => SetPointer(m_pointerInside, true);
    public void OnPointerUp() => SetPointer(m_pointerInside, false);

    private void SetPointer(bool inside, bool down)
    {
        m_pointerInside = inside;
        m_pointerDown = down;
        Transition();
    }

    private void Transition()
    {
        if (m_awoken && gameObject.activeInHierarchy)
        {
            DoStateTransition(!m_interactable ? SelectionState.Disabled : m_pointerDown ? SelectionState.Pressed
                : m_pointerInside ? SelectionState.Highlighted : SelectionState.Normal, false);
        }
    }
}

public class Button : Selectable
{
    public UnityEvent onClick = new UnityEvent();

    /// <summary>A click invokes onClick when the button is active and interactable.</summary>
    public void OnPointerClick()
    {
        if (isActiveAndEnabled && interactable)
        {
            onClick.Invoke();
        }
    }
}

public class Toggle : Selectable
{
    public bool isOn;
}

public class Dropdown : Selectable
{
    public int value;
}

public class InputField : Selectable
{
    public string text = "";
    public int characterLimit;
    private string m_textBeforeEdit = "";

    public void DeactivateInputField() => m_textBeforeEdit = text;

    /// <summary>Escape cancels the edit: the text goes back to what it was before.</summary>
    public void ProcessEvent(Event e)
    {
        if (e.keyCode == KeyCode.Escape)
        {
            text = m_textBeforeEdit;
        }
    }
}
