/*
 * Mirrors the player controller's health, halo protection, wormhole count and distance onto HUD
 * elements. Update copies the values each frame and refreshes the distance text only every
 * scoreUpdateDelay seconds. The three GUI methods then switch icons so that at most one icon per
 * row is enabled. On screens shorter than 480 pixels, Start scales fonts and icon rectangles once
 * against an 800x480 layout.
 */
using UnityEngine;

[System.Serializable]
public class GameHUD : MonoBehaviour {
    public PlayerController playerControllerScript;
    public GUIText playerDistanceGuiText;
    public GUITexture playerHealthShell;
    public GUITexture[] playerHealths;
    public GUITexture[] wormholes;
    public GUITexture haloProtectionShellGT;
    public GUITexture haloExtraProtectionShellGT;
    public GUITexture[] haloExtraProtectionsGT;
    public GUITexture scoreShell;
    public GUITexture wormholesShell;
    public GUIText scored;
    public float playerCurrentDistance;
    public int playerHealth;
    public bool haloProtection;
    public int haloExtraProtection;
    public int activeWormholes;
    public float scoreUpdateDelay;
    private float delay;
    public Vector2 screenSizeMultiplier;

    public GameHUD() {
		scoreUpdateDelay = 0.5f;
    }

	// Use this for initialization
	public virtual void Start () {
		delay = scoreUpdateDelay;
        ResizeHUD();
	}

	// Update is called once per frame
	public virtual void Update () {
        haloProtection = playerControllerScript.haloProtection;
        haloExtraProtection = playerControllerScript.haloExtraProtection;
        playerHealth = playerControllerScript.playerHealth;
        playerCurrentDistance = playerControllerScript.playerCurrentDistance;
        activeWormholes = playerControllerScript.activeWormholes;
		// With the default 0.5, the digits change twice a second while the icons update every
		// frame.
		if (delay<=0)
		{
			// Rounds up and pads to seven digits, for example 123.2 becomes "0000124".
			playerDistanceGuiText.text = Mathf.Ceil(playerCurrentDistance).ToString("0000000");
			delay = scoreUpdateDelay;
		}
		else
		{
			delay -= Time.deltaTime;
		}
        
        PlayerHealthGUI();
        ActiveWormholesGUI();
        HaloProtectionGUI();
	}

    public virtual void  PlayerHealthGUI () {
        for(int i = 0; i < 3; i++)    {
            // Only the icon at index playerHealth-1 is shown, so health 2 enables
            // playerHealths[1]; health 0 or above 3 shows none.
            if(playerHealth-1==i)
                playerHealths[i].enabled = true;
            else
                playerHealths[i].enabled = false;
        }
        // The bare health shell hides whenever either kind of halo protection is active.
        playerHealthShell.enabled = !(haloProtection || haloExtraProtection != 0);
    }

    public virtual void  ActiveWormholesGUI () {
        for(int i = 0; i < 5; i++)    {
            if(activeWormholes-1==i)
                wormholes[i].enabled = true;
            else
                wormholes[i].enabled = false;
        }
        // Counts 1 to 5 map to indices 0 to 4; a count of 6 enables only the sixth icon, so the
        // array needs at least six entries.
        if(activeWormholes==6)
            wormholes[5].enabled = true;
        else
            wormholes[5].enabled = false;
    }

    public virtual void  HaloProtectionGUI () {
        // The plain halo shell and the extra shell are mutually exclusive, chosen by whether any
        // extra protection remains.
        haloProtectionShellGT.enabled = haloProtection && haloExtraProtection==0;
        haloExtraProtectionShellGT.enabled = haloProtection && haloExtraProtection>0;
        for(int i = 0; i < 3; i++)    {
            // Extra protection levels 1 to 3 each light a single icon at index level-1.
            if(haloExtraProtection-1==i)
                haloExtraProtectionsGT[i].enabled = true;
            else
                haloExtraProtectionsGT[i].enabled = false;
        }
    }

    public virtual void  ResizeHUD () {
        // Fonts scale by the height ratio and insets by the width ratio; on 400x240 both are 0.5,
        // so a 20-point font becomes 10. The values are overwritten in place.
        if(Screen.height < 480) {
            screenSizeMultiplier = new Vector2(Screen.width/800f,Screen.height/480f);
            playerDistanceGuiText.fontSize = (int)(playerDistanceGuiText.fontSize * screenSizeMultiplier.y);
            scored.fontSize = (int)(scored.fontSize * screenSizeMultiplier.y);
            playerHealthShell.pixelInset = MultiplyRectByFloat(playerHealthShell.pixelInset,screenSizeMultiplier.x);
            haloProtectionShellGT.pixelInset = MultiplyRectByFloat(haloProtectionShellGT.pixelInset,screenSizeMultiplier.x);
            haloExtraProtectionShellGT.pixelInset = MultiplyRectByFloat(haloExtraProtectionShellGT.pixelInset,screenSizeMultiplier.x);
            for (var i = 0; i < haloExtraProtectionsGT.Length; i++) {
                haloExtraProtectionsGT[i].pixelInset = MultiplyRectByFloat(haloExtraProtectionsGT[i].pixelInset,screenSizeMultiplier.x);
            }
            for (var i = 0; i < playerHealths.Length; i++) {
                playerHealths[i].pixelInset = MultiplyRectByFloat(playerHealths[i].pixelInset,screenSizeMultiplier.x);
            }
            for (var i = 0; i < wormholes.Length; i++) {
                wormholes[i].pixelInset = MultiplyRectByFloat(wormholes[i].pixelInset,screenSizeMultiplier.x);
            }
            scoreShell.pixelInset = MultiplyRectByFloat(scoreShell.pixelInset,screenSizeMultiplier.x);
            wormholesShell.pixelInset = MultiplyRectByFloat(wormholesShell.pixelInset,screenSizeMultiplier.x);
        }
    }

    /// <summary>
    /// Scales position and size alike, so an inset at (10,20) sized 64x32 becomes (5,10) sized
    /// 32x16 at 0.5.
    /// </summary>
    public virtual Rect MultiplyRectByFloat (Rect _rect, float multiplier) {
        var resultRect = new Rect();
        resultRect.x = _rect.x*multiplier;
        resultRect.y = _rect.y*multiplier;
        resultRect.width = _rect.width*multiplier;
        resultRect.height = _rect.height*multiplier;
        return resultRect;
    }
}
