/*
 * Spins the object about its Y axis: dragging a touch turns it opposite the finger's horizontal
 * motion, otherwise it turns slowly on its own, e.g. speed 2 at 50 fps gives -2 * 0.1 * 0.02 =
 * -0.004 degrees a frame.
 */
using UnityEngine;

public class CharacterRotation : MonoBehaviour {
    public Transform target;
    public float speed = 2f;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved)
        {
            Vector2 touchPosDelta = Input.GetTouch(0).deltaPosition;
            transform.Rotate(new Vector3(0, -1 * touchPosDelta.x * speed * 0.8f *  Time.deltaTime, 0));
        }
        else
        {
            transform.Rotate(new Vector3(0, -1 * speed * 0.1f * Time.deltaTime, 0));
        }
    }
}
