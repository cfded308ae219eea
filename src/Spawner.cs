using UnityEngine;

public class Spawner : MonoBehaviour {

	public float cool;
	public GameObject Enemy;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		cool -= Time.deltaTime;
		if (cool < 0){
			Instantiate(Enemy, transform.position, transform.rotation);
			// Adding 30 keeps the overshoot, so spawns stay 30 seconds apart on average.
			cool = cool + 30; 
		}

	}
}
