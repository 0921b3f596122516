/*
 * Moves a CharacterController from the Horizontal and Vertical axes, relative to the object's
 * facing, at speed units per second. Input and jump are read only while grounded, so the airborne
 * velocity carries over. PointerDown and PointerUp set the jump flag from a UI button.
 */
using UnityEngine;

public class FlyScript : MonoBehaviour {
    public bool jump;
	public float speed = 6.0f;
	public float jumpSpeed = 8.0f;
	public float gravity = 20.0f;

	private Vector3 moveDirection = Vector3.zero;

	void Update() {
		CharacterController controller = GetComponent<CharacterController>();
		if (controller.isGrounded) {
			// We are grounded, so recalculate
			// move direction directly from axes
			moveDirection = new Vector3(Input.GetAxis("Horizontal"), 0.0f, Input.GetAxis("Vertical"));
			moveDirection = transform.TransformDirection(moveDirection);
			moveDirection *= speed;
            if (jump)
            {
                moveDirection.y += jumpSpeed;
                print("Y Value" + moveDirection.y);
            }
          
	    }
			// Apply gravity
		
	    // Move the controller
        moveDirection.y -= gravity * Time.deltaTime;
        controller.Move(moveDirection * Time.deltaTime);
	}


    public void PointerDown()
    {
        jump = true;
    }

    public void PointerUp()
    {
        jump = false;
    }


}
