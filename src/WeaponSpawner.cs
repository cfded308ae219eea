/*
 * Fires the shell prefab from four spawn points with the arrow keys, and eases its own rotation
 * back to identity so the firing directions stay aligned with the world.
 */
using UnityEngine;

public class WeaponSpawner : MonoBehaviour {

	public float smooth;
	private float Weaponcool;
	public GameObject shell;
	public GameObject forwardspawn;
	public GameObject backspawn;
	public GameObject leftspawn;
	public GameObject rightspawn;
	public float coolamount;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Quaternion target = Quaternion.identity;
		this.transform.rotation = Quaternion.Slerp(transform.rotation,target,Time.deltaTime * smooth);

		Weaponcool -= Time.deltaTime;
		if(Weaponcool < 0){
			Weaponcool = 0;
		}

		// Each held arrow fires while the cooldown is below 0.1, so several can fire in one frame.
		// With a coolamount of 0.04, three fire and push it to 0.12, and the fourth waits.
		if(Input.GetKey(KeyCode.UpArrow) && Weaponcool < 0.1f){
		Instantiate(shell, forwardspawn.transform.position, forwardspawn.transform.rotation);
			Weaponcool += coolamount;
		}
		if(Input.GetKey(KeyCode.LeftArrow) && Weaponcool < 0.1f){
			Instantiate(shell, leftspawn.transform.position, leftspawn.transform.rotation);
			Weaponcool += coolamount;
		}
		if(Input.GetKey(KeyCode.DownArrow) && Weaponcool < 0.1f){
			Instantiate(shell, backspawn.transform.position, backspawn.transform.rotation);
			Weaponcool += coolamount;
		}
		if(Input.GetKey(KeyCode.RightArrow) && Weaponcool < 0.1f){
			Instantiate(shell, rightspawn.transform.position, rightspawn.transform.rotation);
			Weaponcool += coolamount;
		}
	}
}
