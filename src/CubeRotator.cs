/*
 * Spins this object's transform around its local forward axis by speed degrees per second each
 * frame, until togglePauseRotation pauses it.
 */
using UnityEngine;

public class CubeRotator : MonoBehaviour
{
    Transform cube;

    public float speed = 15;

    private bool shouldRotate = true;

    void Start()
    {
        cube = GetComponent<Transform>();
    }

    public void togglePauseRotation()
    {
        Debug.Log("toggle pause");
        shouldRotate = !shouldRotate;
    }

    void Update()
    {
        if (shouldRotate)
        {
            cube.Rotate(Vector3.forward, Time.deltaTime * speed);
        }
    }
}
