// Stand-in for the Unity engine for this project: UnityEngine.UI. Nothing is drawn; the start presses buttons and
// types into fields by calling these members.
using UnityEngine.Events;

namespace UnityEngine.UI;

public class Selectable : MonoBehaviour
{
    [SerializeField]
    private bool m_Interactable = true;

    public bool interactable { get => m_Interactable; set => m_Interactable = value; }
}

public class Button : Selectable
{
    public class ButtonClickedEvent : UnityEvent
    {
    }

    [SerializeField]
    private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

    public ButtonClickedEvent onClick => m_OnClick;
}

public class InputField : Selectable
{
    public class SubmitEvent : UnityEvent<string>
    {
    }

    [SerializeField]
    private string m_Text = "";
    [SerializeField]
    private SubmitEvent m_OnEndEdit = new SubmitEvent();

    public string text { get => m_Text; set => m_Text = value ?? ""; }
    public SubmitEvent onEndEdit => m_OnEndEdit;
}

public class Text : MonoBehaviour
{
    [SerializeField]
    private string m_Text = "";

    public string text { get => m_Text; set => m_Text = value ?? ""; }
}

public class Image : MonoBehaviour
{
    [SerializeField]
    private Sprite m_Sprite;

    public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
}
