using UnityEngine;

public class TimeDrop : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider col) {
		// Matches by object name, so the player object must be named exactly "Player".
		if(col.gameObject.name == "Player"){
			col.gameObject.GetComponent<Player>().seconds += 3;
			Destroy(gameObject);
		}
	}


}
