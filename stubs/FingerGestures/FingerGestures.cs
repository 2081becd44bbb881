// Stand-in for the FingerGestures plug-in: the gesture classes the scripts read, a mouse input
// provider, and recognizers that poll the provider each frame, find Selection with Physics.Raycast
// from their camera and send their message with the gesture to their target objects.
using System.Collections.Generic;
using UnityEngine;

public enum ContinuousGesturePhase { None, Started, Updated, Ended }

public class Finger
{
    public int Index;
}

public class TapGesture
{
    public GameObject Selection;
    public Vector2 Position;
}

public class DragGesture
{
    public GameObject Selection;
    public ContinuousGesturePhase Phase;
    public Vector2 Position;
    public Vector2 DeltaMove;
    public List<Finger> Fingers = new List<Finger>();
}

public class FingerDownEvent
{
    public GameObject Selection;
    public Finger Finger;
    public Vector2 Position;
}

public class FingerUpEvent
{
    public GameObject Selection;
    public Finger Finger;
    public Vector2 Position;
}

/// <summary>Finger 0 is the left mouse button at the mouse position.</summary>
public class MouseInputProvider : FGInputProvider
{
    /// <summary>
    /// This stub tracks only one finger, the left mouse button, while the plug-in's mouse provider
    /// also maps other mouse buttons to further fingers.
    /// </summary>
    public override int MaxSimultaneousFingers { get { return 1; } }

    public override void GetInputState(int fingerIndex, out bool down, out Vector2 position)
    {
        down = fingerIndex == 0 && Input.GetMouseButton(0);
        position = Input.mousePosition;
    }
}

/// <summary>Polls the input provider on its object each frame and turns press, move and release into gestures.</summary>
public abstract class GestureRecognizer : MonoBehaviour
{
    public string Message;
    public Camera RaycastCamera;
    public GameObject[] Targets;
    /// <summary>Pixels a finger may move and still tap; past it, it drags.</summary>
    public float MoveTolerance = 5;

    bool[] down = new bool[0];
    Vector2[] start = new Vector2[0], last = new Vector2[0];
    bool[] moved = new bool[0];

    protected GameObject Pick(Vector2 position)
    {
        Camera cam = RaycastCamera != null ? RaycastCamera : Camera.main;
        RaycastHit hit;
        if (cam != null && Physics.Raycast(cam.ScreenPointToRay(position), out hit, float.MaxValue)) return hit.transform.gameObject;
        return null;
    }

    protected void Send(object gesture)
    {
        if (Targets == null || Targets.Length == 0) gameObject.SendMessage(Message, gesture, SendMessageOptions.DontRequireReceiver);
        else foreach (GameObject t in Targets) if (t != null) t.SendMessage(Message, gesture, SendMessageOptions.DontRequireReceiver);
    }

    protected virtual void Pressed(Finger f, Vector2 position) { }
    protected virtual void Moved(Finger f, Vector2 start, Vector2 position, Vector2 delta, bool first) { }
    protected virtual void Released(Finger f, Vector2 start, Vector2 position, bool moved) { }

    void Update()
    {
        FGInputProvider provider = GetComponent<FGInputProvider>();
        if (provider == null) return;
        int n = provider.MaxSimultaneousFingers;
        if (down.Length != n) { down = new bool[n]; moved = new bool[n]; start = new Vector2[n]; last = new Vector2[n]; }
        for (int i = 0; i < n; i++)
        {
            bool isDown;
            Vector2 pos;
            provider.GetInputState(i, out isDown, out pos);
            Finger f = new Finger { Index = i };
            if (isDown && !down[i])
            {
                start[i] = last[i] = pos;
                moved[i] = false;
                Pressed(f, pos);
            }
            else if (isDown && (pos - last[i]).magnitude > 0 && (moved[i] || (pos - start[i]).magnitude > MoveTolerance))
            {
                bool first = !moved[i];
                moved[i] = true;
                Moved(f, start[i], pos, pos - last[i], first);
                last[i] = pos;
            }
            else if (!isDown && down[i]) Released(f, start[i], last[i], moved[i]);
            down[i] = isDown;
        }
    }
}

public class TapRecognizer : GestureRecognizer
{
    public TapRecognizer() { Message = "OnTap"; }
    protected override void Released(Finger f, Vector2 start, Vector2 position, bool moved)
    {
        if (!moved) Send(new TapGesture { Position = position, Selection = Pick(position) });
    }
}

public class DragRecognizer : GestureRecognizer
{
    GameObject selection;
    public DragRecognizer() { Message = "OnDrag"; }
    DragGesture Gesture(Finger f, ContinuousGesturePhase phase, Vector2 position, Vector2 delta)
    {
        DragGesture g = new DragGesture { Selection = selection, Phase = phase, Position = position, DeltaMove = delta };
        g.Fingers.Add(f);
        return g;
    }
    protected override void Moved(Finger f, Vector2 start, Vector2 position, Vector2 delta, bool first)
    {
        if (first) selection = Pick(start);
        Send(Gesture(f, first ? ContinuousGesturePhase.Started : ContinuousGesturePhase.Updated, position, delta));
    }
    protected override void Released(Finger f, Vector2 start, Vector2 position, bool moved)
    {
        if (moved) Send(Gesture(f, ContinuousGesturePhase.Ended, position, new Vector2(0, 0)));
    }
}

public class FingerDownDetector : GestureRecognizer
{
    public FingerDownDetector() { Message = "OnFingerDown"; }
    protected override void Pressed(Finger f, Vector2 position) { Send(new FingerDownEvent { Finger = f, Position = position, Selection = Pick(position) }); }
}

public class FingerUpDetector : GestureRecognizer
{
    public FingerUpDetector() { Message = "OnFingerUp"; }
    protected override void Released(Finger f, Vector2 start, Vector2 position, bool moved) { Send(new FingerUpEvent { Finger = f, Position = position, Selection = Pick(position) }); }
}
