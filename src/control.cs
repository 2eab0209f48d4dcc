/*
 * Turns EasyButton on-screen button events into two axis values. Pressing a direction button sets
 * vertical or horizontal to plus or minus one, and releasing it sets that axis back to zero.
 * Releasing next or back loads a scene. Handlers subscribe in OnEnable and unsubscribe in
 * OnDisable and OnDestroy.
 */
using UnityEngine;

public class control : MonoBehaviour {


	private GameManager GameManager;
	
	
	public float vertical;
	public float horizontal;
	
	private void Start() {
		vertical = 0;
		horizontal = 0;
	}
	
	void OnEnable() {
		// Messages events : 
		EasyButton.On_ButtonDown  += On_ButtonDown;
		EasyButton.On_ButtonPress += On_ButtonPress;
		EasyButton.On_ButtonUp    += On_ButtonUp;
	}
	
	void OnDisable() {
		EasyButton.On_ButtonDown  -= On_ButtonDown;
		EasyButton.On_ButtonPress -= On_ButtonPress;
		EasyButton.On_ButtonUp    -= On_ButtonUp;
	}
	
	void OnDestroy() {
		EasyButton.On_ButtonDown  -= On_ButtonDown;
		EasyButton.On_ButtonPress -= On_ButtonPress;
		EasyButton.On_ButtonUp    -= On_ButtonUp;
	}
	
	void On_ButtonDown(string buttonName) {
		
	}
	
	void On_ButtonPress(string buttonName) {
		Debug.Log("ok ");
		// Names must match exactly, and any other name leaves both axes unchanged.
		if(buttonName == "haut")
		{
			vertical = 1f;
		}
		else if(buttonName == "bas")
		{
			vertical = -1f;
		}
		else if(buttonName == "gauche")
		{
			horizontal = -1.0f;
		}
		else if(buttonName == "droite")
		{
			horizontal = 1.0f;
		}
		else if(buttonName == "next")
		{
			
		}
		else if(buttonName == "back")
		{
			
		}
	}
	
	void On_ButtonUp(string buttonName) {
		if(buttonName == "haut")
		{
			// Releasing either vertical button zeroes the axis, even if the opposite button is
			// still held.
			vertical = 0f;
		}
		else if(buttonName == "bas")
		{
			vertical = 0f;
		}
		else if(buttonName == "gauche")
		{
			horizontal = 0.0f;
		}
		else if(buttonName == "droite")
		{
			horizontal = 0.0f;
		}
		else if(buttonName == "next")
		{
			// Scene changes happen on release, not on press.
			Application.LoadLevel("level");
		}
		else if(buttonName == "back")
		{
            Application.LoadLevel("Menu");
		}
		
	}
}
