/*
 * On-screen button that follows one touch at a time: the first touch to press it is captured until
 * that touch releases. The sprite is tinted on press and release. The single reused ButtonPress
 * event is raised only when the state actually changes. Disabling resets colour, state and touch
 * without raising an event.
 */
using UnityEngine;

public class MobileButton : MonoBehaviour {
    [SerializeField]
    private ButtonType button;

    public Color IdleColor;
    public Color PressColor;

    UISprite sprite;
    ButtonPress eventArgs;

    int touchId = -1;

    void Start()
    {
        sprite = GetComponent<UISprite>();
        eventArgs = new ButtonPress(false, button);       
    }

    protected virtual void OnPress(bool state)
    {
        if (touchId == -1 && state == true) touchId = UICamera.currentTouchID;
        if (UICamera.currentTouchID == touchId)
        {
            sprite.color = state ? PressColor : IdleColor;
            if (eventArgs.State != state)
            {
                eventArgs.State = state;
                Events.instance.Raise(eventArgs);                
            }
            if (state == false) touchId = -1;
        }
	}
    void OnDisable()
    {
        sprite.color = IdleColor;
        eventArgs.State = false;
        touchId = -1;
    }
}

/// <summary>
/// Payload of the button event; State is true while the button is held.
/// </summary>
public class ButtonPress : GameEvent {
    public bool State;
    public ButtonType Button;

    public ButtonPress(bool state, ButtonType button)
    {
        State = state;
        Button = button;
    }
}
