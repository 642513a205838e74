/*
 * A halo pickup that moves along its forward axis at ten times the player's global speed and spins
 * its rings. On contact with a Player-tagged collider it spawns a normal or power effect, calls
 * the matching PlayerController method and destroys itself.
 */
using UnityEngine;

[System.Serializable]
public class HaloRing : MonoBehaviour
{
	public GameObject getHaloFX;
	public GameObject getPowerHaloFX;
	
	public bool isPowerHalo;
	
	public Transform[] ringsTransforms;
	public Transform   haloTransform;
	
	public float ringsRotationSpeed;
	
	public virtual void Update() 
	{
		transform.Translate(Vector3.forward * PlayerController.playerGlobalSpeed * 10 * Time.deltaTime);
		
		if(transform.position.z < -10) 
			DestroyThis();
		
		if(ringsTransforms != null)
		{
			// Indexes the first two rings directly, and the second spins at twice the speed of the
			// first.
			ringsTransforms[0].Rotate(Vector3.one * Time.deltaTime *(ringsRotationSpeed));
			ringsTransforms[1].Rotate(Vector3.one * Time.deltaTime *(ringsRotationSpeed * 2));
		}
	}
	
	public virtual void OnTriggerEnter(Collider col) 
	{
		if(col.transform.tag == "Player") 
		{
			if(!isPowerHalo)
			{
				Instantiate(getHaloFX, transform.position, Quaternion.identity);
				col.transform.GetComponent<PlayerController>().GetHalo();
			}
			else
			{
				Instantiate(getPowerHaloFX, transform.position, Quaternion.identity);
				col.transform.GetComponent<PlayerController>().GetPowerHalo();
			}
			
			DestroyThis();
		}
	}
	
    public virtual void DestroyThis() 
    {
	    Destroy(gameObject); 
    }
}
