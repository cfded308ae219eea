using UnityEngine;

public class Points : MonoBehaviour {

	public int points;
	// Use this for initialization
	void Start () {

		// Keeps the score object alive across Application.LoadLevel; a reloaded level's copy gives way to it.
		if(GameObject.FindGameObjectsWithTag("Points").Length > 1){
			Destroy(gameObject);
			return;
		}
		DontDestroyOnLoad(gameObject);

	}
	
	// Update is called once per frame
	void Update () {

	}

	public void AddPoints(int NewPoints){
		points += NewPoints;
	}
}
