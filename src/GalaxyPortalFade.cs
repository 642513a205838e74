/*
 * Plays a sound, waits a second, then fades this object's GUI texture from transparent to opaque,
 * swaps the skybox for the current level and advances GameController.currentLevel, fades back out,
 * unpauses the obstacle and power-up spawners, and destroys itself. Start zeroes the alpha first
 * so the fade-in begins invisible.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GalaxyPortalFade : MonoBehaviour {

    public AudioSource audioSource;
    public Material[] skyboxes;

	// Use this for initialization
	public virtual IEnumerator Start () {
		var c = guiTexture.color; c.a = 0;
		guiTexture.color = c;
		yield return StartCoroutine(Fade());
	}

    public virtual IEnumerator Fade() {
        audioSource.Play();
        yield return new WaitForSeconds(1);
        while(guiTexture.color.a < 1) {
            var c = guiTexture.color;
            // A step of deltaTime/2.5 per frame makes each full fade take about 2.5 seconds.
            c.a = Mathf.MoveTowards(guiTexture.color.a,1,Time.deltaTime/2.5f);
            guiTexture.color = c;
            yield return null;
        }
        RenderSettings.skybox = skyboxes[GameController.currentLevel];
        GameController.currentLevel++;
        yield return new WaitForSeconds(0.1f);
        while(guiTexture.color.a > 0) {
            var c = guiTexture.color;
            c.a = Mathf.MoveTowards(guiTexture.color.a,0,Time.deltaTime/2.5f);
            guiTexture.color = c;
            yield return null;
        }
        GameObject.Find("Obstacle Spawner").GetComponent<ObstacleSpawner>().pauseSpawning = false;
        GameObject.Find("PowerUp Spawner").GetComponent<PowerUpSpawner>().pauseSpawning = false;
        yield return null;
        Destroy(gameObject);
    }
}
