/*
 * Moves a projectile forward each frame and destroys it when its lifetime ends or when a raycast
 * within half a unit hits something.
 */
using UnityEngine;

public class Shot : MonoBehaviour {
	
	public float speed;
	public float selfdest;
	public float damageamount;
	RaycastHit myhit = new RaycastHit();
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		selfdest -= Time.deltaTime;
		transform.position += transform.forward* Time.deltaTime * speed;
		if(selfdest < 0){
			Destroy(gameObject);
			return;
		}

		if(Physics.Raycast(transform.position,transform.TransformDirection(Vector3.forward),out myhit,0.5f)){
			myhit.transform.SendMessageUpwards("Damage", damageamount);
			// A negative lifetime destroys the shot on the next frame.
			selfdest = -1;
		}
	}
}
