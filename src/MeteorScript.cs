/*
 * An obstacle meteor that moves toward world -z at its own speed plus the player's global speed,
 * and can also weave sideways or spin. Hitting the player reports the first contact point and
 * destroys the meteor with an impact effect. Every removal through DestroyThis decrements the
 * shared ObstacleSpawner count.
 */
using UnityEngine;

[System.Serializable]
public class MeteorScript : MonoBehaviour
{
	public Transform meteorTransform;
	public float meteorSpeed;
	
	public GameObject meteorImpactFX;
	
	public bool isCrazyMeteor;
	public Vector3 crazyMeteorCoords;
	
	public bool isVolcanoMeteor;
	public float volcanoMeteorRotSpeed;
	
	public virtual void Start()
	{
		if(!isVolcanoMeteor)
		{
			float meteorScale = Random.Range(1.5f, 4f);
			// The base scale is a random value from 1.5 to 4, plus difficulty/10, so a difficulty
			// of 10 adds 1.
			meteorScale += GameController.difficulty / 10f;
			
			transform.localScale = Vector3.one * meteorScale;
			
			meteorTransform.eulerAngles = new Vector3(Random.value * 180, Random.value * 180, Random.value * 180);
		}
	}
	
	public virtual void Update() 
	{
		MoveMeteor();
	}
	
	public virtual void MoveMeteor()
	{
		transform.Translate(-Vector3.forward * Time.deltaTime * (meteorSpeed + PlayerController.playerGlobalSpeed), Space.World);
		
		if(isCrazyMeteor)
			transform.Translate(new Vector3(Mathf.PingPong(Time.time * 35, 30) - 15, 0, 0) * Time.deltaTime * 5);
		
		if(isVolcanoMeteor)
			transform.Rotate(Vector3.forward * volcanoMeteorRotSpeed * Time.deltaTime);
		
		if(transform.position.z < -20) 
			DestroyThis(false);
	}
	
	public virtual void OnCollisionEnter(Collision collision) 
	{
		if(collision.transform.tag == "Player") 
		{ 
			collision.transform.gameObject.GetComponent<PlayerController>().MeteorImpact(collision.contacts[0].point);
			DestroyThis(true);
		}
	}
	
	public virtual void DestroyThis(bool withEffect) 
	{ 
		if(withEffect)
			Instantiate(meteorImpactFX, transform.position, Quaternion.identity); 
		
		ObstacleSpawner.globalObstacleCount--;
		Destroy(gameObject); 
	}
}
