using UnityEngine;
[System.Serializable]
public class FXScript : MonoBehaviour
{
	public AudioSource audioSource;
	public AudioClip sfx;
	public bool isPowerUp;
	public bool isWormhole;
	public virtual void Start() //start function
	{
		if(GameController.playSFX) audioSource.PlayOneShot(sfx); //if sounds are enabled play the sound effect
	}
	public virtual void LateUpdate() //late update function, run after all updates have taken place
	{
		// LateUpdate runs after the player has moved this frame, so the wormhole stays on the ship
		// without lagging a frame.
		if(isWormhole) transform.position = GameObject.Find("Player").transform.position; //if this is a wormhole, keep the position updated to the player
		// Runs every frame; once no particles remain alive the whole object is destroyed, so the
		// effect cleans itself up without outside calls.
		if(!particleSystem.IsAlive()) Destroy(gameObject); //if the particle system has died, destroy the object
	}
}
