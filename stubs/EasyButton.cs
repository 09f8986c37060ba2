// A stand-in for EasyTouch's EasyButton (a touch button plug-in); it is not EasyTouch. The host holds
// and releases a button; while held it raises Down on the first frame, Press every frame, and Up once
// released. A button whose object is inactive raises nothing.
using UnityEngine;

public class EasyButton : MonoBehaviour
{
    public delegate void ButtonHandler(string buttonName);
    public static event ButtonHandler On_ButtonDown, On_ButtonPress, On_ButtonUp;

    public string buttonName;
    public bool held;
    bool down;

    void Update()
    {
        if (held && !down) On_ButtonDown?.Invoke(buttonName);
        if (held) On_ButtonPress?.Invoke(buttonName);
        else if (down) On_ButtonUp?.Invoke(buttonName);
        down = held;
    }
}
