/*
 * A wormhole tube that moves along its forward axis at wormholeSpeed times the player's global
 * speed and scrolls its texture. A Player-tagged collider entering it spawns an entry effect and
 * calls the player method for the first type flag that is set.
 */
using UnityEngine;

[System.Serializable]
public class WormholeScript : MonoBehaviour
{
	public float wormholeSpeed = 50;
	
	public GameObject enterWormholeFX;
	
	public bool isCommonWormhole;
	public bool isNegativeWormhole;
	public bool is5xWormhole;
	
	public virtual void Start() 
	{
	}
	
	public virtual void Update() 
	{
		transform.Translate(Vector3.forward * Time.deltaTime * (wormholeSpeed * PlayerController.playerGlobalSpeed));
		
		if(transform.position.z < -10) 
		{
			// Only negative wormholes go through DestroyThis, which also decrements
			// ObstacleSpawner.globalObstacleCount.
			if(isNegativeWormhole)
				DestroyThis();
			else
				Destroy(gameObject);
		}
		
		Vector2 textureOffset = renderer.material.mainTextureOffset;
		// The texture offset advances by 0.25 per second, scrolling a quarter of the texture each
		// second.
		textureOffset.y += 0.25f * Time.deltaTime;
		renderer.material.mainTextureOffset = textureOffset;
	}
	
	public virtual void OnTriggerEnter(Collider col) 
	{
		if(col.transform.tag == "Player") 
		{
			Instantiate(enterWormholeFX, transform.position, Quaternion.identity);
			
			if(isCommonWormhole)
				col.transform.GetComponent<PlayerController>().EnterWormhole();
			else if(isNegativeWormhole)
				col.transform.GetComponent<PlayerController>().EnterNegativeWormhole();
			else if(is5xWormhole)
				col.transform.GetComponent<PlayerController>().Enter5XWormhole();
		}
	}
	
	public virtual void DestroyThis() 
	{ 
		ObstacleSpawner.globalObstacleCount--;
		Destroy(gameObject); 
	}
}
