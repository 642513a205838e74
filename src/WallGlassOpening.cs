/*
 * A trigger that sets playerOnOpening once a Player-tagged collider enters it; GlassWallScript
 * reads this flag to fade its wall.
 */
using UnityEngine;

[System.Serializable]
public class WallGlassOpening : MonoBehaviour
{
	public bool playerOnOpening;
	
	public virtual void Start(){}
	public virtual void Update(){}
	
	public virtual void OnTriggerEnter(Collider col)
	{
		if(col.tag == "Player")
			playerOnOpening = true;
	}
}
