/*
 * A spinning gem that moves toward world -z at 50 plus the player's global speed and is destroyed
 * past z -10. When a Player-tagged collider touches it, it spawns its effect, notifies the player
 * and disappears.
 */
using UnityEngine;

[System.Serializable]
public class SpaceGemScript : MonoBehaviour
{
	public GameObject getSpaceGemFX;
	
	public virtual void Start() 
	{
	}
	
	public virtual void Update() 
	{
		transform.Rotate(new Vector3(45, 45, 45) * Time.deltaTime);
		transform.Translate(-Vector3.forward * (50 + PlayerController.playerGlobalSpeed) * Time.deltaTime, Space.World);
		
		if(transform.position.z < -10) 
			Destroy(gameObject);
	}
	
	public virtual void OnTriggerEnter(Collider col) 
	{
		if(col.transform.tag == "Player") 
		{
			Instantiate(getSpaceGemFX, transform.position, Quaternion.identity);
			col.transform.GetComponent<PlayerController>().GetSpaceGem();
			Destroy(gameObject);
		}
	}
}
