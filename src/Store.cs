/*
 * Store popup that slides in by restarting its TweenPosition on Start, and closes through its back
 * buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Store : MonoBehaviour {

	public TweenPosition tweenPos;
	public Text[] listItem;
	// Use this for initialization
	void Start () {
		tweenPos.enabled = true;
		tweenPos.ResetToBeginning();
		tweenPos.PlayForward();

	}
	
	// Update is called once per frame
	void Update () {
		
	}
	/// <summary>
	/// On the main menu the instance is destroyed, while in other scenes it is only deactivated so
	/// it can be shown again.
	/// </summary>
	public void BackBtnClicked()
	{
		if(SceneManager.GetActiveScene().name== "Main_Menu")
		{
			Destroy(gameObject);
		}
		else
		{
		    gameObject.SetActive(false);
			
		}
	}
	public void Back_BtnClicked()
	{
		gameObject.SetActive(false);
	}

	public void CurrencyPack(string val)
	{
	}
}
