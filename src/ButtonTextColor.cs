/*
 * A UI button that also recolours its child Text whenever its selection state changes, going back
 * to the Text's Awake-time colour in the normal state.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonTextColor : Button
{
    public Color m_textDisabledColor;
    public Color m_textHighlightedColor;
    public Color m_textPressedColor;

    Color m_textNormalColor;
    Text m_text;

    protected override void Awake()
    {
        base.Awake();
        m_text = GetComponentInChildren<Text>();
        // Captured only once, so a colour set on the Text later is replaced on the next Normal
        // transition.
        m_textNormalColor = m_text.color;
    }

    protected override void DoStateTransition(SelectionState state, bool instant)
    {
        base.DoStateTransition(state, instant);

        // Any state not listed leaves the text colour as it was.
        switch (state)
        {
            case SelectionState.Disabled:
                m_text.color = m_textDisabledColor;
                break;
            case SelectionState.Highlighted:
                m_text.color = m_textHighlightedColor;
                break;
            case SelectionState.Normal:
                m_text.color = m_textNormalColor;
                break;
            case SelectionState.Pressed:
                m_text.color = m_textPressedColor;
                break;
        }
    }
}
