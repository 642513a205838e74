/*
 * Drives the menus in two passes each frame: Update polls the escape key and clicks on the link
 * textures, and OnGUI draws the immediate-mode buttons. Both passes branch first on
 * gameController.gameNotStarted. Before play they then branch on currentScreen; during play they
 * branch on the player's alive and paused flags. Menu buttons change pages by setting
 * currentScreen and playing the logo and title animations. Game buttons hand off to GameController
 * for start, pause, resume, restart, highscores and saving options. Start runs CheckScreenSize to
 * scale sizes, fonts and insets on screens under 480 pixels tall, and the highscore texts are
 * scaled the first time that page is shown.
 */
using UnityEngine;

//Manages all the main menu gui, including Highscore Board, Pause, Options, Credits etc. + raycast manager for credits buttons and key escape actions. 
[System.Serializable()]
public class MainMenuGUI : MonoBehaviour
{
    //references
    public GameObject highscores;
    public GUIStyle guiButton;
    public GUIStyle creditsButton;
    public GUIStyle guiLabel;
    public GUIStyle guiHighscoreName;
    public GUIStyle optionsToggle;
    public GUIStyle sensivitySlider;
    public GUIStyle sensivityThumb;
    public GUIText titleLabelText;
    public GUIText credits;
    public GUITexture titleLabel;
    public GUITexture logo;
    public GUITexture playLink;
    public GUITexture twLink;
    public GUITexture fbLink;
    public AudioClip buttonSFX;
    public GameController gameController;
    public PlayerController playerController;
    /// <summary>
    /// Active menu page. It is read only while the game has not started, and EscapeToMainMenu
    /// resets it to MAIN_MENU.
    /// </summary>
    public GameScreen currentScreen;
    /// <summary>
    /// Per-axis scale against an 800x480 reference. It stays (1,1) unless CheckScreenSize finds a
    /// screen under 480 pixels tall.
    /// </summary>
    public Vector2 screenSizeMultiplier = new Vector2(1, 1);
    /// <summary>
    /// Base menu button size in pixels. CheckScreenSize multiplies it in place, so running that
    /// method twice would shrink it twice.
    /// </summary>
    public Vector2 buttonDefaultSize = new Vector2(320, 50);


    //bool SFX, checks if we can play sound effects on buttons.
    public bool sfx;
    /// <summary>
    /// Handle to the on-screen keyboard opened from the highscore name field. Once it is set, OnGUI
    /// copies its text into the player name on every pass.
    /// </summary>
    TouchScreenKeyboard keyboard;
    /// <summary>
    /// Gates opening the keyboard from the name field. The Main Menu? button after death clears it,
    /// and nothing in this class sets it back to true.
    /// </summary>
    public bool showKeyboard = true;
    /// <summary>
    /// Makes ResizeHighscoreBoard scale the board's fonts once rather than every frame.
    /// </summary>
    bool highscoresResized;
	
    /// <summary>
    /// sfx is cached here and refreshed afterwards only by the SFX button on the Options page.
    /// </summary>
    public void Start() {
		//adapt GUI to screen size
		CheckScreenSize();
        //handle sound effects
        sfx = GameController.playSFX;
    }

    public void Update() {
        ManageScreens();
    }

    /// <summary>
    /// Handles input outside the immediate-mode GUI. Escape always goes back one level: a sub-page
    /// returns to the main menu, playing pauses, paused resumes, and dead returns to the main menu.
    /// </summary>
    public void ManageScreens() {
        //main menu stuff
        if(gameController.gameNotStarted) {
            //main menu means main menu
            if(currentScreen == GameScreen.MAIN_MENU) {
                if (playLink.enabled) {
                    // GetMouseButtonDown is true only on the frame of the press, so holding the
                    // button opens the link once.
                    if (playLink.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0)) {
                        Application.OpenURL("https://play.google.com/store/apps/details?id=com.TelleVan.Astronaut&feature=more_from_developer");
                    }
                }
                if (twLink.enabled) {
                    if (twLink.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0)) {
                        Application.OpenURL("http://www.twitter.com/tellevan");
                    }
                }
                if (fbLink.enabled) {
                    if (fbLink.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0)) {
                        Application.OpenURL("http://www.facebook.com/tellevan");
                    }
                }
            }
            //highscore and options rollouts
            if(currentScreen == GameScreen.HIGHSCORES) {
                // The board is activated every frame on this page and deactivated on every other
                // page, so its visibility follows currentScreen alone.
                highscores.SetActive(true);
                // Runs after SetActive(true), because the resize looks up child texts and needs
                // the board active.
                ResizeHighscoreBoard();
                if(Input.GetKeyDown("escape")) {
                    if (sfx) GetComponent<AudioSource>().PlayOneShot(buttonSFX);
                    EscapeToMainMenu();
                }
            } else {
                highscores.SetActive(false);
            }
            if(currentScreen == GameScreen.OPTIONS) {
                if(Input.GetKeyDown("escape")) {
                    if (sfx) GetComponent<AudioSource>().PlayOneShot(buttonSFX);
                    EscapeToMainMenu();
                }
            }
            if(currentScreen == GameScreen.CREDITS) {
                // Like the highscore board, the credits text follows currentScreen every frame.
                credits.enabled = true;
                if(Input.GetKeyDown("escape")) {
                    if (sfx) GetComponent<AudioSource>().PlayOneShot(buttonSFX);
                    EscapeToMainMenu();
                }
            } else {
                credits.enabled = false;
            }
            //game is running
        } else {
            // Disabling the link textures during play hides them until something enables them
            // again.
            playLink.enabled = false;
            twLink.enabled = false;
            fbLink.enabled = false;
            //if you're playing
            if(playerController.isAlive) {
                //and paused
                if(gameController.gameIsPaused) {
                    //back to the game
                    if(Input.GetKeyDown("escape")) {
                        if (sfx) GetComponent<AudioSource>().PlayOneShot(buttonSFX);
                        gameController.ResumeGame();
                    }
                } else {
                    //pausing
                    if(Input.GetKeyDown("escape")) {
                        if (sfx) GetComponent<AudioSource>().PlayOneShot(buttonSFX);
                        gameController.PauseGame();
                    }
                }
                //Escaping after death
            } else {
                if(Input.GetKeyDown("escape")) {
                    if (sfx) GetComponent<AudioSource>().PlayOneShot(buttonSFX);
                    gameController.BackToMainMenu();
                }
            }
        }
    }
	
	//handle next and back to main menu button
	public void OnGUI () {
		//main menu
        if(gameController.gameNotStarted) {
            //main menu stuff
            if(currentScreen == GameScreen.MAIN_MENU) {
                // Main-menu buttons are centred and stacked at 25%, 35%, 45% and 55% of screen
                // height. On 800x480 with the default 320x50 size, the first button sits at x=240,
                // y=120.
                if(GUI.Button(new Rect((Screen.width/2)-buttonDefaultSize.x/2,Screen.height*0.25f,buttonDefaultSize.x,buttonDefaultSize.y),"Start game",guiButton)) {
                    // Plays the logo's default clip when leaving the main menu. EscapeToMainMenu
                    // later plays LogoFadeIn by name.
                    logo.animation.Play();
					if (sfx) GetComponent<AudioSource>().PlayOneShot(buttonSFX);
                    gameController.StartGame();
                }
                if(GUI.Button(new Rect((Screen.width/2)-buttonDefaultSize.x/2,Screen.height*0.35f,buttonDefaultSize.x,buttonDefaultSize.y),"Highscores",guiButton)) {
                    logo.animation.Play();
                    // Sets and fades in the page title before switching pages. On return,
                    // HideScreenLabel plays the label's default clip.
                    ShowScreenLabel("Highscores");
					if (sfx) GetComponent<AudioSource>().PlayOneShot(buttonSFX);
                    currentScreen = GameScreen.HIGHSCORES;
                }
                if(GUI.Button(new Rect((Screen.width/2)-buttonDefaultSize.x/2,Screen.height*0.45f,buttonDefaultSize.x,buttonDefaultSize.y),"Options",guiButton)) {
                    logo.animation.Play();
                    ShowScreenLabel("Options");
					if (sfx) GetComponent<AudioSource>().PlayOneShot(buttonSFX);
                    currentScreen = GameScreen.OPTIONS;
                }
                if(GUI.Button(new Rect((Screen.width/2)-buttonDefaultSize.x/2,Screen.height*0.55f,buttonDefaultSize.x,buttonDefaultSize.y),"Exit",guiButton)) {
					if (sfx) GetComponent<AudioSource>().PlayOneShot(buttonSFX);
                    Application.Quit();
                }
                // The credits button uses a fixed 200x30 size rather than buttonDefaultSize, and
                // it sits near the bottom-left corner.
                if(GUI.Button(new Rect(Screen.width/30,Screen.height - Screen.height/20,200,30),"Credits",creditsButton)) {
                    logo.animation.Play();
                    ShowScreenLabel("Credits");
					if (sfx) GetComponent<AudioSource>().PlayOneShot(buttonSFX);
                    currentScreen = GameScreen.CREDITS;
                }
            }
            if(currentScreen == GameScreen.HIGHSCORES) {
                // On 800x480 at scale (1,1) this button is 400x50 at x=200, y=412. Screen.height/7
                // is integer division: 480/7=68, and 480-68=412.
                if(GUI.Button(new Rect(Screen.width/2 - 200*screenSizeMultiplier.x,Screen.height - Screen.height/7,400*screenSizeMultiplier.x,50*screenSizeMultiplier.y),"Back To Main Menu",guiButton)) {
					if (sfx) GetComponent<AudioSource>().PlayOneShot(buttonSFX);
                    EscapeToMainMenu();
                }
            }
            
            //options stuff
            if(currentScreen == GameScreen.OPTIONS) {
                //toggles
                GUI.Toggle(new Rect(Screen.width/2 + 115*screenSizeMultiplier.x,Screen.height/2 * 0.58f , 50 * screenSizeMultiplier.x, 50 * screenSizeMultiplier.y), GameController.playMusic, "", optionsToggle);
                // The toggles only display the static flags and their return values are dropped.
                // The flags change only through the MUSIC and SFX buttons drawn over them.
                // Screen.height/2 divides as integers first, so on a 480-pixel screen the row y is
                // 240*0.88=211.2.
                GUI.Toggle(new Rect(Screen.width/2 + 115*screenSizeMultiplier.x,Screen.height/2 * 0.88f , 50 * screenSizeMultiplier.x, 50 * screenSizeMultiplier.y), GameController.playSFX, "", optionsToggle);
                //buttons to change state
                if(GUI.Button(new Rect((Screen.width/2)-160*screenSizeMultiplier.x,Screen.height/2*0.58f,buttonDefaultSize.x,buttonDefaultSize.y),"MUSIC",guiButton)) {
					if (sfx) GetComponent<AudioSource>().PlayOneShot(buttonSFX);
                    // playMusic is static on GameController, so the new value is seen at once by
                    // anything that reads it.
                    GameController.playMusic = !GameController.playMusic;
                }
                if(GUI.Button(new Rect((Screen.width/2)-160*screenSizeMultiplier.x,Screen.height/2*0.88f,buttonDefaultSize.x,buttonDefaultSize.y),"SFX",guiButton)) {
					if (sfx) GetComponent<AudioSource>().PlayOneShot(buttonSFX);
                    GameController.playSFX = !GameController.playSFX;
                    // Refreshes the cached sfx so the next click follows the new setting. The
                    // sound for this press was already decided by the old value.
                    sfx = GameController.playSFX;
                }
                //sensivity
                GUI.Box(new Rect(Screen.width/2 - 200*screenSizeMultiplier.x,Screen.height/2*1.2f,400*screenSizeMultiplier.x,50*screenSizeMultiplier.y),"",guiButton);
                GUI.Label(new Rect(Screen.width/2 - 200*screenSizeMultiplier.x,Screen.height/2*1.2f,400*screenSizeMultiplier.x,50*screenSizeMultiplier.y),"Sensivity",guiLabel);
                // The slider clamps the value to the range 2 to 10 and writes straight into the
                // static GameController.sensivity on every pass.
                GameController.sensivity = GUI.HorizontalSlider(new Rect(Screen.width/2 + 10*screenSizeMultiplier.x,Screen.height/2*1.25f,180*screenSizeMultiplier.x,40*screenSizeMultiplier.y),GameController.sensivity,2,10,sensivitySlider,sensivityThumb);
                //save stuff
                if(GUI.Button(new Rect(Screen.width/2 - 200*screenSizeMultiplier.x,Screen.height/2*1.5f,400*screenSizeMultiplier.x,buttonDefaultSize.y),"Back To Main Menu",guiButton)) {
					if (sfx) GetComponent<AudioSource>().PlayOneShot(buttonSFX);
                    EscapeToMainMenu();
					// Only this button calls SaveData; leaving Options with escape in
					// ManageScreens changes the page without it.
					gameController.SaveData("Options");
                }
            }
            
            //credits stuff
            if(currentScreen == GameScreen.CREDITS) {
                if(GUI.Button(new Rect(Screen.width/2 - 200*screenSizeMultiplier.x,Screen.height - Screen.height/7,400*screenSizeMultiplier.x,50*screenSizeMultiplier.y),"Back To Main Menu",guiButton)) {
					if (sfx) GetComponent<AudioSource>().PlayOneShot(buttonSFX);
                    EscapeToMainMenu();
                }
            }
            //game has already started
        } else {
            // During play nothing is drawn unless the game is paused. The two paused buttons are
            // fixed 320x50, unscaled, and sit 50 pixels apart around the screen centre.
            if(playerController.isAlive) {
                //and it's been paused
                if(gameController.gameIsPaused) {
                    if(GUI.Button(new Rect(Screen.width/2 - 160, Screen.height/2 - 25, 320, 50),"Resume Game",guiButton)) {
                        //back to the game
						if (sfx) GetComponent<AudioSource>().PlayOneShot(buttonSFX);
                        gameController.ResumeGame();
                    }
                    if(GUI.Button(new Rect(Screen.width/2 - 160, Screen.height/2 + 25, 320, 50),"Main Menu?",guiButton)) {
                        //back to the main menu
                        gameController.BackToMainMenu();
						if (sfx) GetComponent<AudioSource>().PlayOneShot(buttonSFX);
                    }
                }
            } else {
                //player has died :(
                if(gameController.gotHighscore) {
                    // The label shares the field's y and starts 10 pixels inside the field's left
                    // edge.
                    GUI.Label(new Rect(Screen.width/2 - 150, Screen.height/2 - 75,150,50),"NAME:",guiLabel);
                    // The field is fed the upper-cased name on each pass and limited to 3
                    // characters, and typed text comes back through this assignment.
                    gameController.playerName = GUI.TextField(new Rect(Screen.width/2 - 160, Screen.height/2 - 75,320,50),gameController.playerName.ToUpper(),3,guiHighscoreName);
                    // An invisible button drawn over the name field; a tap opens the on-screen keyboard.
                    if(GUI.Button(new Rect(Screen.width/2 - 160, Screen.height/2 - 75,320,50),"",GUIStyle.none)) {
                        // This invisible button is drawn after the TextField over the same
                        // rectangle, so it also receives the tap and opens the keyboard.
                        if(showKeyboard) OpenKeyboard();
                    }
                    // Once a keyboard exists, its text overwrites the name on each pass, after the
                    // TextField edit above.
                    if(keyboard != null) gameController.playerName = keyboard.text;
                }
                if(GUI.Button(new Rect(Screen.width/2 - 160, Screen.height/2 - 25, 320, 50),"Restart?",guiButton)) {
                    // A pending highscore is added before restarting, using whatever playerName
                    // holds at that moment.
                    if(gameController.gotHighscore) gameController.AddHighscore();
					if (sfx) GetComponent<AudioSource>().PlayOneShot(buttonSFX);
                    gameController.RestartGame();
                }
                if(GUI.Button(new Rect(Screen.width/2 - 160, Screen.height/2 + 25, 320, 50),"Main Menu?",guiButton)) {
                    // Stops later taps on the name field from opening the keyboard.
                    showKeyboard = false;
                    if(gameController.gotHighscore) gameController.AddHighscore();
					if (sfx) GetComponent<AudioSource>().PlayOneShot(buttonSFX);
                    gameController.BackToMainMenu();
                }
            }
        }
	}
    public void OpenKeyboard() {
        // Opens the platform keyboard with the current name as its text. The handle is kept so
        // OnGUI can read it back.
        keyboard = TouchScreenKeyboard.Open(gameController.playerName,TouchScreenKeyboardType.NamePhonePad);
    }
    
    //menu actions
    public void EscapeToMainMenu() {
        // Hides the title and fades the logo back in, then switches the page; OnGUI draws the main
        // menu from its next pass.
        HideScreenLabel();
        logo.animation.Play("LogoFadeIn");
        //controllo schermata
        currentScreen = GameScreen.MAIN_MENU;
    }
    
    //calls the animations for the title (opacity 0 pre-animation)
    public void ShowScreenLabel(string tLabel) {
        // The text is set before the fade starts, because the label stays invisible until its clip
        // runs.
        titleLabelText.text = tLabel;
        titleLabel.animation.Play("TitleLabel_FadeIn");
    }
    
    public void HideScreenLabel() {
        titleLabel.animation.Play();
    }
	
	public void CheckScreenSize () {
		// Only screens under 480 pixels tall are scaled. For example, 400x240 gives a multiplier
		// of (0.5,0.5) and a 160x25 button.
		if(Screen.height < 480) {
			screenSizeMultiplier = new Vector2 (Screen.width/800f, Screen.height/480f);
			buttonDefaultSize = new Vector2(buttonDefaultSize.x * screenSizeMultiplier.x, buttonDefaultSize.y * screenSizeMultiplier.y);
			//handle GUIStyles fonts
			guiButton.fontSize = (int)(guiButton.fontSize * screenSizeMultiplier.y);
			creditsButton.fontSize = (int)(creditsButton.fontSize * screenSizeMultiplier.y);
			guiLabel.fontSize = (int)(guiLabel.fontSize * screenSizeMultiplier.y);
			guiHighscoreName.fontSize = (int)(guiHighscoreName.fontSize * screenSizeMultiplier.y);
			optionsToggle.fontSize = (int)(optionsToggle.fontSize * screenSizeMultiplier.y);
			sensivitySlider.fontSize = (int)(sensivitySlider.fontSize * screenSizeMultiplier.y);
			sensivityThumb.fontSize = (int)(sensivityThumb.fontSize * screenSizeMultiplier.y);
			//handle GUITextures pixelinsets
			logo.pixelInset = MultiplyRectByVec2(logo.pixelInset,screenSizeMultiplier);
			titleLabel.pixelInset = MultiplyRectByVec2(titleLabel.pixelInset, screenSizeMultiplier);
			playLink.pixelInset = MultiplyRectByVec2(playLink.pixelInset, screenSizeMultiplier);
			twLink.pixelInset = MultiplyRectByVec2(twLink.pixelInset, screenSizeMultiplier);
			fbLink.pixelInset = MultiplyRectByVec2(fbLink.pixelInset, screenSizeMultiplier);
			//handle GUITexts sizes and offsets
			titleLabelText.fontSize = (int)(titleLabelText.fontSize * screenSizeMultiplier.y);
			titleLabelText.pixelOffset = MultiplyVec2ByVec2(titleLabelText.pixelOffset, screenSizeMultiplier);
		}
	}
	
	//handle highscore gui texts resize
	public void ResizeHighscoreBoard () {
		// Uses the multiplier set in Start. GetComponentsInChildren finds only active texts, which
		// is why ManageScreens activates the board first.
		if(Screen.height < 480 && !highscoresResized) {
			GUIText[] texts = highscores.GetComponentsInChildren<GUIText>();
			for(var i = 0; i < texts.Length; i++) {
				texts[i].fontSize = (int)(texts[i].fontSize * screenSizeMultiplier.y);
			}
			highscoresResized = true;
		}
	}
	
	/// <summary>
	/// Scales position and size per axis. For example, (10,20,100,40) scaled by (0.5,0.5) becomes
	/// (5,10,50,20).
	/// </summary>
	public Rect MultiplyRectByVec2 (Rect _rect, Vector2 multiplier) {
		return new Rect {
			x = _rect.x*multiplier.x,
			y = _rect.y*multiplier.y,
			width = _rect.width*multiplier.x, 
			height = _rect.height*multiplier.y
		};
	}
	
	/// <summary>
	/// Scales the x and y components independently; here it is used for the title text's pixel
	/// offset.
	/// </summary>
	public Vector2 MultiplyVec2ByVec2 (Vector2 _vec2, Vector2 multiplier) {
		return new Vector2 {
			x = _vec2.x*multiplier.x,
			y = _vec2.y*multiplier.y
		};
	}
}
