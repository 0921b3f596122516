/*
 * Loads Main_Menu on the first SceneChange call and shows a loading text; the flag ignores any
 * later taps.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SplashUI : MonoBehaviour {
	
public Text Loading_txt;
bool isSceneClicked;
	
	// Use this for initialization
	void Start () {
	
isSceneClicked=false;
	
	}
		public void SceneChange()
	{
		if(!isSceneClicked){
		SceneManager.LoadScene("Main_Menu");
		Loading_txt.text="Loading...";
		isSceneClicked=true;
		}

	}
}
