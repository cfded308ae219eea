/*
 * Shows the end screen with the score kept by the object tagged Points; Restart zeroes that score
 * and reloads scene 0, and Exit quits.
 */
using UnityEngine;

public class Fail : MonoBehaviour {

	public GameObject PointController;

	// Use this for initialization
	void Start () {

		PointController = GameObject.FindGameObjectWithTag("Points");

	}
	
	// Update is called once per frame
	void Update () {

	
	}

	void OnGUI(){
		GUI.Box(new Rect((Screen.width/2)-100, 100,200,40), "You ran out of time! \n your score was:" + PointController.GetComponent<Points>().points);
		if(GUI.Button(new Rect((Screen.width/2)-100, 170,200,40), "Restart?")){
			// The score object survives scene loads, so the old score would carry into the new
			// game without this reset.
			PointController.GetComponent<Points>().points = 0;
			Application.LoadLevel(0);
		}
		if(GUI.Button(new Rect((Screen.width/2)-100, 220,200,40), "Exit")){
			Application.Quit();
		}
	}
}
