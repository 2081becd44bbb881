/*
 * Positions an element once, in Start, against an edge or corner of the screen size read from
 * GUISettings.MyScreen. The position is inset by half the element's own size plus padding. That
 * half-size comes from localScale x and z, or from Size when OnFBX is set. Each anchor calls one
 * or two setters, and each setter overwrites only x or only y of localPosition, so _Center matches
 * no branch and leaves the position unchanged.
 */
using UnityEngine;

public class UI_Element : MonoBehaviour
{
    public _Anchor Anchor;
    
    [SerializeField]
    public _Padding Padding;
    public bool OnFBX;
    public Vector2 Size;
    float TextWidth;
    float TextHeight;
    float ScreenW;
    float ScreenH;
    
    public enum _Anchor
    {
		 _Top,
		 _Top_Right,
		_Right,
		_Bottom_Right,
		_Bottom,
		_Bottom_Left,
		_Left,
		_Top_Left,
		_Center
    }

	[System.Serializable]
    public class _Padding
    {
        public int Top;
        public int Right;
        public int Bottom;
        public int Left;
    }

void SetBottom() 
    {	
		Vector3 SetPosition = transform.localPosition;
		// The bottom edge is at -ScreenH/2. For example, ScreenH 600, TextHeight 20 and
		// Padding.Bottom 10 give y = -300 + 20 + 10 = -270.
		SetPosition.y= (-ScreenH/2) + TextHeight + Padding.Bottom; 
		transform.localPosition = SetPosition;
	}
	
	void SetLeft() 
    {
		Vector3 SetPosition = transform.localPosition;
		SetPosition.x= (-ScreenW/2) + TextWidth + Padding.Left; 
		transform.localPosition = SetPosition;
	}
	
	void SetRight()
    {
		Vector3 SetPosition = transform.localPosition;
		SetPosition.x= (ScreenW/2) - TextWidth - Padding.Right; 
		transform.localPosition = SetPosition;
	}
	
	void SetTop()
    {	 
		Vector3 SetPosition = transform.localPosition;
		SetPosition.y = (ScreenH/2) - TextHeight - Padding.Top; 
		transform.localPosition = SetPosition;
	}

	void Start ()
    {
        tsIpadAdFix();
        if (!OnFBX)
        {
		    // Half-size is the scale times 10, halved; for example, localScale.x 4 gives TextWidth
		    // 20. The z scale stands for the height.
		    TextWidth = transform.localScale.x * 10 / 2;
		    TextHeight = transform.localScale.z * 10 / 2;
        }
        else
        {
            TextWidth = Size.x / 2;
            TextHeight = Size.y / 2;
        }

		ScreenW = GUISettings.MyScreen.x;
        ScreenH = GUISettings.MyScreen.y;
		if (Anchor == _Anchor._Top) 
        {
        SetTop();
        }
		if (Anchor == _Anchor._Top_Right) 
        {
			SetTop();
			SetRight();
        }
		if (Anchor == _Anchor._Right) 
        {
		 SetRight();
        }
		if (Anchor == _Anchor._Bottom_Right) 
        {
			SetBottom();
			SetRight();
        }
		if (Anchor == _Anchor._Bottom) 
        {
			SetBottom();
        }
		if (Anchor == _Anchor._Bottom_Left) 
        {
			SetBottom();
			SetLeft();
        }
		if (Anchor == _Anchor._Left) 
        {
			SetLeft();
        }
		if (Anchor == _Anchor._Top_Left) 
        {
			SetTop();
			SetLeft();
        }
	}

    private void tsIpadAdFix()
    {
    }
}
