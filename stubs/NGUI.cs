// Stand-in for NGUI (global namespace, as NGUI's own): the widgets, tweens and button that the panels use.
using UnityEngine;

public class UITexture : Component
{
    private Texture texture;
    public int width, height;

    public Texture mainTexture
    {
        get { return texture; }
        set
        {
            if (texture != value)
            {
                Debug.Log(gameObject.path + " texture: " + (value == null ? "none" : value.name));
            }
            texture = value;
        }
    }

    public void MakePixelPerfect()
    {
        if (texture != null)
        {
            width = texture.width;
            height = texture.height;
        }
    }
}

public class UILabel : Component
{
    private string labelText;

    public string text
    {
        get { return labelText; }
        set
        {
            Debug.Log(gameObject.path + " text: " + value);
            labelText = value;
        }
    }
}

public class UIButton : Component
{
    private bool buttonEnabled = true;

    public bool isEnabled
    {
        get { return buttonEnabled; }
        set
        {
            Debug.Log(gameObject.path + (value ? " enabled" : " disabled"));
            buttonEnabled = value;
        }
    }
}

public class UITweener : Component
{
    /// <summary>
    /// PlayForward and PlayReverse only log, and ResetToBeginning does nothing; NGUI's tweeners
    /// animate their value over time.
    /// </summary>
    public void PlayForward()
    {
        Debug.Log(gameObject.path + ": " + GetType().Name + " forward");
    }

    public void PlayReverse()
    {
        Debug.Log(gameObject.path + ": " + GetType().Name + " reverse");
    }

    public void ResetToBeginning()
    {
    }
}

public class TweenAlpha : UITweener
{
}

public class TweenScale : UITweener
{
}

public class UICenterOnChild : Behaviour
{
}
