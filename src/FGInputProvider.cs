/*
 * Abstract per-finger input source: a maximum finger count, plus the pressed flag and position for
 * each finger index.
 */
using UnityEngine;

public abstract class FGInputProvider : MonoBehaviour
{
    public abstract int MaxSimultaneousFingers
    {
        get;
    }

    public abstract void GetInputState( int fingerIndex, out bool down, out Vector2 position );
}
