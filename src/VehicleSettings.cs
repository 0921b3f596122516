/*
 * Lets the player choose the vehicle control scheme: ControlSelection plays the click sound, saves
 * tilt or buttons through Constants, and hides its own panel.
 */
using UnityEngine;

public class VehicleSettings : MonoBehaviour {

	private SoundController soundController;
    private VehicleCamera vehicleCamera;
	private void Start () {
		soundController = FindObjectOfType<SoundController>();
        vehicleCamera = FindObjectOfType<VehicleCamera>();
	}


	public void ControlSelection(string val){
		if(soundController != null)
		{
			soundController.ButtonSoundPlay();
		}
		// Any value other than tilt selects buttons.
		if(val == "tilt")
        {
            Constants.SetVehicleControl("tilt");
        }
		else
        {
            Constants.SetVehicleControl("buttons");
        }
        vehicleCamera = FindObjectOfType<VehicleCamera>();
        if (vehicleCamera != null)
        {
          
        }
        this.gameObject.SetActive(false);
	}
}
