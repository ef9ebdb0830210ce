/*
 * Keeps the camera at the fixed offset from the target captured in Start, and reapplies that
 * offset every frame without smoothing.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public Transform target;
    public float FollowSpeed = 2f;
    private Vector3 offset;

    void Start()
    {
        offset = transform.position - target.position;
    }

    // Update is called once per frame


    void Update()
    {
        transform.position = target.position + offset;
    }
}
