/*
 * A spinning pyramid pickup that drifts toward world -z. When the object named Player collides
 * with it, it notifies the player, spawns an effect and shrinks away before destroying itself.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PyramidScript : MonoBehaviour
{
	public GameObject getSpacePyramid_FX;
	
	public virtual void Start() {}
	
	public virtual void Update() 
	{
		transform.Translate(-Vector3.forward * PlayerController.playerGlobalSpeed * Time.deltaTime * 2, Space.World);
		transform.Rotate(Vector3.one * 45 * Time.deltaTime);
	}
	
	public virtual void OnCollisionEnter(Collision collision) 
	{
		if(collision.transform.name == "Player")
		{
			StartCoroutine(GetThis());
			collision.transform.GetComponent<PlayerController>().GetSpacePyramid();
		}
	}
	
	public virtual IEnumerator GetThis() 
	{
		// Keeps further collisions from reaching the handler while the pyramid shrinks.
		rigidbody.detectCollisions = false;
		
		Instantiate(getSpacePyramid_FX, transform.position, transform.rotation);
		
		yield return StartCoroutine(Shrink());
		
		Destroy(gameObject);
	}
	
	public virtual IEnumerator Shrink() 
	{		
		while(true) 
		{
			transform.localScale = Vector3.Slerp(transform.localScale, Vector3.zero, 8.5f * Time.deltaTime);
			
			// Slerp toward zero only approaches it, so the scale snaps to zero below 0.05 and the
			// loop can end.
			if(transform.localScale.z < 0.05f) 
				transform.localScale = Vector3.zero;
			
			yield return null;
			
			if(transform.localScale.z <= 0) break;
		}
		
		yield return null;
	}
}
