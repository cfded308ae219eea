using UnityEngine;

public class Points : MonoBehaviour {

	public int points;
	// Use this for initialization
	void Start () {

		// Keeps the score object alive across Application.LoadLevel.
		DontDestroyOnLoad(gameObject);

	}
	
	// Update is called once per frame
	void Update () {

	}

	public void AddPoints(int NewPoints){
		points += NewPoints;
	}
}
