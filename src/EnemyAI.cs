using UnityEngine;

public class EnemyAI : MonoBehaviour {
	public GameObject Target;
	public float speed;
	public float rotationSpeed;
	public float health;
	public GameObject TimeDrop;
	public float Shootcool;
	public GameObject Shot;
	public GameObject PointCounter;
	 
	void Start () {
		Target = GameObject.FindGameObjectWithTag ("Player");
		PointCounter = GameObject.FindGameObjectWithTag ("Points");
	}
	

	void Update () {
		Shootcool -= Time.deltaTime;
		// When the countdown drops below 1 it resets to 15 and fires, so the enemy shoots about
		// every 14 seconds.
		if (Shootcool < 1f) {
			Shootcool = 15;
			Instantiate(Shot,transform.position,transform.rotation);
				}
		// Destroy takes effect at the end of the frame, so the turning and pushing below still run
		// this frame.
		if (health < 1f) {
			Instantiate (TimeDrop, transform.position, transform.rotation);
			PointCounter.SendMessageUpwards ("AddPoints", 5);
			Destroy (gameObject);}
		transform.LookAt (Target.transform);
		// Only yaw is kept, so the enemy turns toward the target but stays upright.
		Vector3 rot = transform.rotation.eulerAngles;
		rot.x = 0;
		rot.z = 0;
		transform.rotation = Quaternion.Euler (rot);
		// Force is added only below speed 5, which caps how fast the push can build.
		if (rigidbody.velocity.magnitude < 5) {
						rigidbody.AddForce (transform.forward * speed);
				}
	}

	public void Damage(float dmg) {
		// Death is checked in the next Update, once health falls below 1.
		health -= dmg;
			}
}
