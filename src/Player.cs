/*
 * Runs the player's countdown, which is both the clock and the currency: it drops once a second,
 * pays for weapon upgrades while paused, and shrinks when Damage is received. Below one second,
 * the shot prefab's stats go back to the values read in Start and scene 1 loads. U toggles a pause
 * that makes the player and every Enemy-tagged body kinematic.
 */
using UnityEngine;

public class Player : MonoBehaviour {
	public float speed;
	public float seconds;
	public float timer;
	public int ratePrice;
	public int dmgPrice;
	public int speedPrice;
	
	private bool Paused;
	private float baseDamage, baseSpeed;

	public GameObject BasicShot;
	public GameObject WeaponSpawner;

	void Start () {
		baseDamage = BasicShot.GetComponent<Shot>().damageamount;
		baseSpeed = BasicShot.GetComponent<Shot>().speed;
	}
	
	// Update is called once per frame
	void Update () {
		timer += Time.deltaTime;
		// Resetting to 0 instead of subtracting one drops the leftover fraction, so each tick
		// takes slightly over a second.
		if(timer > 1){
			seconds--;
			timer = 0;
		}

		if(seconds < 1){
			// Upgrades change the shared BasicShot prefab, so its stats are restored here or they
			// would carry into the next game.
			BasicShot.GetComponent<Shot>().damageamount = baseDamage;
			BasicShot.GetComponent<Shot>().speed = baseSpeed;
			Application.LoadLevel(1);

		}



		if (Input.GetKeyDown(KeyCode.U)){
			if (Paused == false){
				Paused = true;
			}
			else if (Paused == true){
				Paused = false;
			}
		}

		if(Paused == true){
			gameObject.rigidbody.isKinematic = true;
			foreach(GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy")){
				enemy.rigidbody.isKinematic = true;
			}
		}
		else if (Paused == false){
			gameObject.rigidbody.isKinematic = false;
			foreach(GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy")){
				enemy.rigidbody.isKinematic = false;
			}
		}



		// Key forces are added only while speed stays under 20.
		if(rigidbody.velocity.magnitude < 20){
		if (Input.GetKey(KeyCode.W) ){
			rigidbody.AddTorque(Vector3.right * speed);
			rigidbody.AddForce(Vector3.forward * speed);
		}
		if (Input.GetKey(KeyCode.A) ){
			rigidbody.AddTorque(Vector3.forward * speed);
			rigidbody.AddForce(Vector3.left * speed);
		}
		if (Input.GetKey(KeyCode.S) ){
			rigidbody.AddTorque(Vector3.left * speed);
			rigidbody.AddForce(Vector3.back * speed);
		}
		if (Input.GetKey(KeyCode.D) ){
			rigidbody.AddTorque(Vector3.back * speed);
			rigidbody.AddForce(Vector3.right * speed);
				}
			}
	}

	void OnGUI(){
		GUI.Box(new Rect(Screen.width - 150,10,130,30) , "Time: " + seconds + " sec");

		if(Paused == true){
			if (GUI.Button(new Rect(10,10,(Screen.width/2)-20,30), "Firerate upgrade\t\tCost:"+ ratePrice +" sec")){
				// Each upgrade costs its current price in seconds, then the price rises by one,
				// e.g. 3 s and then 4 s.
				seconds -= ratePrice;
				WeaponSpawner.GetComponent<WeaponSpawner>().coolamount -= 0.02f;
				ratePrice++;
			}
			if (GUI.Button(new Rect(10,50,(Screen.width/2)-20,30), "Damage upgrade\t\tCost:" + dmgPrice + " sec")){
				seconds -= dmgPrice;
				BasicShot.GetComponent<Shot>().damageamount += 0.5f;
				dmgPrice++;
			}
			if (GUI.Button(new Rect(10,90,(Screen.width/2)-20,30), "projectile speed upgrade\t\tCost:"+ speedPrice +" sec")){
				seconds -= speedPrice;
				BasicShot.GetComponent<Shot>().speed += 0.5f;
				speedPrice++;
			}

		}
	}

	public void Damage(float dmg){
		seconds -= dmg;
	}
}
