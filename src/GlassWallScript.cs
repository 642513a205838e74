/*
 * A rotating glass wall that moves along its forward axis at a speed scaled by the player's global
 * speed. When its WallGlassOpening reports the player inside, the glass fades out, awards 200
 * points and removes itself. If the player hits the glass instead, the intact mesh is swapped for
 * the broken pieces and the player is notified.
 */
using UnityEngine;

[System.Serializable]
public class GlassWallScript : MonoBehaviour
{
	public Transform wallGlass;
	public Transform wallGlassBroke;
	
	public WallGlassOpening wallGlassOpening;
	
	public Renderer wallGlassRenderer;
	
	public virtual void Start() 
	{
		// Start zeroes both x and y and keeps z, so each wall is centred on the z axis.
		transform.position = new Vector3(0, transform.position.y, transform.position.z); 
		transform.position = new Vector3(transform.position.x, 0, transform.position.z);
	}
	
	public virtual void Update() 
	{
		transform.Translate(Vector3.forward * Time.deltaTime * (5 * PlayerController.playerGlobalSpeed));
		transform.Rotate(Vector3.forward * Time.deltaTime * 45);
		
		if(transform.position.z < -15)  
			Destroy(gameObject);
		
		if(wallGlassOpening.playerOnOpening)
		{
			float wallAlpha = Mathf.MoveTowards(wallGlassRenderer.material.color.a, 0, Time.deltaTime * 5);
			
			Color newColor      = wallGlassRenderer.material.color;
                                  newColor.a        = wallAlpha;
                                  
                                  wallGlassRenderer.material.color = newColor;
			
			// MoveTowards lands exactly on 0, so this equality holds on the frame the fade
			// finishes, and the points are given then.
			if(wallGlassRenderer.material.color.a == 0)
			{
				GameObject.Find("Player").GetComponent<PlayerController>().GivePoints(200f);
				Destroy(gameObject);
			}
		}
	}
	
	public virtual void OnCollisionEnter(Collision collision) 
	{
		if(collision.transform.tag == "Player")
		{
			DestroyThis();
			collision.transform.GetComponent<PlayerController>().HitWallGlass();
		}
	}
	
	public virtual void DestroyThis() 
	{
		wallGlass.gameObject.SetActive(false);
		
		Renderer[] childRenderers = wallGlassBroke.GetComponentsInChildren<Renderer>();
		
		foreach(Renderer r in childRenderers) 
			r.enabled = true;
	}
}
