// Stand-in for the NGUI plug-in: labels, sprites, buttons and the button message.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = string.Empty;
}

public class UISprite : MonoBehaviour
{
    public string spriteName = string.Empty;
}

/// <summary>A button; disabling it turns its NGUI behaviour off.</summary>
public class UIButton : MonoBehaviour { }

/// <summary>On click sends functionName to target (or its own object) with its own GameObject.</summary>
public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;

    void OnClick()
    {
        GameObject receiver = target != null ? target : gameObject;
        receiver.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}
