/*
 * Orbits this object around center about axis at rotationSpeed degrees per second. Start places it
 * on the sphere of the given radius, and each Update rotates it and then moves it toward that
 * radius by at most radiusSpeed units per second.
 */
using UnityEngine;

public class CamRotation : MonoBehaviour
{
    public Transform center;
    public Vector3 axis = Vector3.up;
    public Vector3 desiredPosition;
    public float radius = 2.0f;
    public float radiusSpeed = 0.5f;
    public float rotationSpeed = 80.0f;

    // Use this for initialization
    void Start()
    {
        transform.position = (transform.position - center.position).normalized * radius + center.position;
    }

    void Update()
    {
        transform.RotateAround(center.position, axis, rotationSpeed * Time.deltaTime);
        desiredPosition = (transform.position - center.position).normalized * radius + center.position;
        transform.position = Vector3.MoveTowards(transform.position, desiredPosition, Time.deltaTime * radiusSpeed);
    }
}
