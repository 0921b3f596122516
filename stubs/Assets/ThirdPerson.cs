// Stand-in for the third-person character kit (ThirdPersonCharacter, ThirdPersonUserControl):
// the user control reads the movement axes into h and v each frame; animation is not rebuilt.
using UnityEngine;

public class ThirdPersonCharacter : MonoBehaviour { }

public class ThirdPersonUserControl : MonoBehaviour
{
    public float h, v;

    void Update()
    {
        h = Input.GetAxis("Horizontal");
        v = Input.GetAxis("Vertical");
    }
}
