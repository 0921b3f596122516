using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameOverUI : BaseUI
{
    // Use this for initialization
    void Start()
    {
    }

    void FixedUpdate ()
    {
		
	}
}
