/*
 * A collectible star that flickers its light and drifts with the world. On trigger contact it
 * gives itself to the object named Player, or destroys an Obstacle-tagged meteor without an impact
 * effect.
 */
using UnityEngine;

[System.Serializable]
public class FallingStar : MonoBehaviour
{
	public Light thisLight;
	public GameObject getFallingStar_FX;
	
	public virtual void Update() 
	{
		// PingPong makes range cycle between 0 and 10 and intensity between 0 and 8, both changing
		// at 50 units per second.
		thisLight.range     = Mathf.PingPong(50 * Time.time, 10);
		thisLight.intensity = Mathf.PingPong(50 * Time.time, 8);
		
		// The world-space drift of 3 per second toward -z is combined with 5 per second along the
		// star's own forward axis.
		transform.Translate(-Vector3.forward * Time.deltaTime * 3,    Space.World);
		transform.Translate(Vector3.forward * Time.deltaTime * 5 , Space.Self);
		
		if(transform.position.z < -20) 
			Destroy(gameObject);
	}
	
	public virtual void OnTriggerEnter(Collider col) 
	{
		if(col.transform.name == "Player") 
			GetThis(col.gameObject);
		else if(col.transform.tag == "Obstacle") 
			col.GetComponent<MeteorScript>().DestroyThis(false);
	}
	
	public virtual void GetThis(GameObject gObj) 
	{
		Instantiate(getFallingStar_FX, transform.position, Random.rotation);
		gObj.GetComponent<PlayerController>().GetFallingStar();
		Destroy(gameObject);
	}
}
