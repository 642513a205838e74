// Lays out, in code, the scene that the game's scripts expect, wired as the Unity editor would wire
// it. The art is blank placeholders: named materials, clips and textures with no content.
using UnityEngine;

/// <summary>
/// Builds in code every object that the game's scripts look up, under the names and field values
/// they expect. The host assigns Build to Engine.loadLevel, so the same layout comes back after
/// every level load.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Must run after Screen.width and Screen.height hold their final values, since the portal's
    /// texture is sized from them. On a level load the engine empties its object list before
    /// calling this again, so nothing from the old layout is reused.
    /// </summary>
    public static void Build()
    {
        // The starting skybox. The player opens a portal only while GameController.currentLevel is
        // below the length of the skybox array given to the fade below, which is three here.
        RenderSettings.skybox = new Material("Home Galaxy");

        // Kept inactive as a template: the engine sends messages only to behaviours on objects
        // active in the hierarchy, so nothing on it runs until PlayerController instantiates a
        // copy at the origin.
        var portal = Prefab("Galaxy Portal");
        var fade = portal.AddComponent<GalaxyPortalFade>();
        fade.audioSource = Sound(portal, "galaxy portal");
        fade.skyboxes = new[] { new Material("Red Galaxy"), new Material("Blue Galaxy"), new Material("Green Galaxy") };
        // The fade's texture covers the whole screen: on an 800x480 screen its inset is (0, 0,
        // 800, 480).
        portal.AddComponent<GUITexture>().pixelInset = new Rect(0, 0, Screen.width, Screen.height);

        // The HUD, in pixels from the bottom left of an 800x480 screen.
        var hud = new GameObject("HUD").AddComponent<GameHUD>();
        // Starts as seven zeros.
        hud.playerDistanceGuiText = Text("Distance", 32, "0000000");
        hud.scored = Text("Scored", 24, "");
        hud.scoreShell = Texture("Score Shell", 300, 420, 200, 50);
        // The health shell and both halo shells share one 64x64 square at (10, 410), so they
        // overlap exactly.
        hud.playerHealthShell = Texture("Health Shell", 10, 410, 64, 64);
        hud.haloProtectionShellGT = Texture("Halo Shell", 10, 410, 64, 64);
        hud.haloExtraProtectionShellGT = Texture("Extra Halo Shell", 10, 410, 64, 64);
        // Three health textures match the highest playerHealth: it starts at 3, and GetFallingStar
        // clamps it to 3.
        hud.playerHealths = new[] { Texture("Health 1", 10, 410, 64, 64), Texture("Health 2", 10, 410, 64, 64), Texture("Health 3", 10, 410, 64, 64) };
        hud.haloExtraProtectionsGT = new[] { Texture("Extra Halo 1", 80, 450, 24, 24), Texture("Extra Halo 2", 80, 450, 24, 24), Texture("Extra Halo 3", 80, 450, 24, 24) };
        hud.wormholesShell = Texture("Wormholes Shell", 700, 410, 90, 64);
        // Six wormhole textures, one for each step of activeWormholes, which PlayerController
        // clamps to the range 0 to 6.
        hud.wormholes = new GUITexture[6];
        for (int i = 0; i < 6; i++) hud.wormholes[i] = Texture("Wormhole " + (i + 1), 710, 420, 70, 44);

        // The ship has a radius-1 sphere that is not a trigger. Touching a solid meteor sends
        // OnCollisionEnter, and touching any trigger sends OnTriggerEnter, to both sides.
        var playerObject = new GameObject("Player") { tag = "Player" };
        playerObject.AddComponent<SphereCollider>().radius = 1;
        // This one PlayerController is also handed to the game controller and the menu below.
        var player = hud.playerControllerScript = playerObject.AddComponent<PlayerController>();
        player.achievementManager = playerObject.AddComponent<AchievementManagerScript>();
        player.galaxyPortal = portal;
        // Player and HUD share this GUIText, where GivePoints writes the points it adds, such as
        // "+100".
        player.scored = hud.scored;

        // The spawners face the ship, so that a spawned object's own forward runs toward -z.
        var obstacles = player.obstacleSpawner = Spawner<ObstacleSpawner>("Obstacle Spawner");
        // Both spawners start paused. GameController.StartGame unpauses them, and PlayerController
        // pauses them again when it opens a portal.
        obstacles.pauseSpawning = true;
        obstacles.maximumObstaclesAtOnce = 8;
        // One impact effect serves all three meteor kinds.
        var impactFX = Effect("Meteor Impact FX", "meteor impact", false);
        obstacles.obstaclePrefabs = new[] { Meteor("Meteor", impactFX, false, false), Meteor("Crazy Meteor", impactFX, true, false),
            Meteor("Volcano Meteor", impactFX, false, true), Wormhole("Negative Wormhole").gameObject };
        // Four weights in the order of the four prefabs: plain meteor 6, crazy 2, volcano 2,
        // negative wormhole 1.
        obstacles.obstacleChances = new float[] { 6, 2, 2, 1 };

        var powerUps = player.powerUpSpawner = Spawner<PowerUpSpawner>("PowerUp Spawner");
        powerUps.pauseSpawning = true;
        // Both halos receive both effects; isPowerHalo is the only difference between them here.
        var haloFX = Effect("Halo FX", "halo", false);
        var powerHaloFX = Effect("Power Halo FX", "power halo", false);
        powerUps.powerUpPrefabs = new[] { Halo("Halo", false, haloFX, powerHaloFX), Halo("Power Halo", true, haloFX, powerHaloFX), Gem(), Pyramid(), Star(),
            Wormhole("Wormhole").gameObject, Wormhole("5x Wormhole").gameObject, GlassWall() };
        // Eight weights in the order of the eight prefabs above: halo 3, power halo 1, gem 3,
        // pyramid 1, star 1, wormhole 2, 5x wormhole 1, glass wall 1.
        powerUps.powerUpChances = new float[] { 3, 1, 3, 1, 1, 2, 1, 1 };

        var controllerObject = new GameObject("Game Controller");
        var controller = player.gameController = controllerObject.AddComponent<GameController>();
        var menu = controllerObject.AddComponent<MainMenuGUI>();
        // A second AudioSource with no clip, on the controller object itself and apart from the
        // music source on its child.
        controllerObject.AddComponent<AudioSource>();
        menu.buttonSFX = new AudioClip("button");
        // The music sits on a child, so GameController's mute, set from playMusic every Update,
        // touches only that source.
        controller.music = Sound(Child(controllerObject, "Music"), "music");
        controller.playerController = menu.playerController = player;
        controller.obstacleSpawner = obstacles;
        controller.powerUpSpawner = powerUps;
        menu.gameController = controller;
        // Only font sizes are set on the menu's styles.
        menu.guiButton = new GUIStyle { fontSize = 28 };
        menu.creditsButton = new GUIStyle { fontSize = 18 };
        menu.guiLabel = new GUIStyle { fontSize = 28 };
        menu.guiHighscoreName = new GUIStyle { fontSize = 32 };
        menu.optionsToggle = new GUIStyle { fontSize = 20 };
        menu.sensivitySlider = new GUIStyle { fontSize = 20 };
        menu.sensivityThumb = new GUIStyle { fontSize = 20 };
        menu.logo = Texture("Logo", 272, 330, 256, 128);
        // The stub Animation only records this clip as played when Play is called, and the host's
        // show command prints it.
        menu.logo.gameObject.AddComponent<Animation>().clip = "LogoFadeOut";
        menu.titleLabel = Texture("Title Label", 250, 390, 300, 60);
        menu.titleLabel.gameObject.AddComponent<Animation>().clip = "TitleLabel_FadeOut";
        menu.titleLabelText = Text("Title", 32, "");
        menu.credits = Text("Credits", 20, "Game design, code, art and sound: the developers. Thank you for playing!");
        // Starts hidden, and the host's show command lists only enabled texts.
        menu.credits.enabled = false;
        menu.playLink = Texture("Play link", 640, 10, 40, 40);
        menu.twLink = Texture("Twitter link", 690, 10, 40, 40);
        menu.fbLink = Texture("Facebook link", 740, 10, 40, 40);

        // The highscore board, hidden until its screen.
        menu.highscores = new GameObject("Highscores");
        // Inactive, so neither the Highscores behaviour nor the board's two texts, made children
        // below, receive messages or appear in show until something activates it.
        menu.highscores.SetActive(false);
        var highscores = controller.highscores = menu.highscores.AddComponent<Highscores>();
        // Passing the board as parent makes these texts its children, hidden and shown with it.
        highscores.highScoreBoard_names = Text("Highscore Names", 24, "", menu.highscores);
        highscores.highScoreBoard_scores = Text("Highscore Scores", 24, "", menu.highscores);
    }

    /// <summary>
    /// An inactive template object that takes no frame messages while it stays inactive.
    /// </summary>
    static GameObject Prefab(string name)
    {
        var prefab = new GameObject(name);
        prefab.SetActive(false);
        return prefab;
    }

    /// <summary>
    /// Parenting through the transform ties the child's life to the parent: the engine removes a
    /// destroyed object's children with it.
    /// </summary>
    static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    /// <summary>
    /// Places a spawner at z = 60 and turns it 180 degrees about y, so its forward, (0, 0, 1)
    /// before the turn, becomes (0, 0, -1), toward the ship.
    /// </summary>
    static T Spawner<T>(string name) where T : Component
    {
        var spawner = new GameObject(name);
        spawner.transform.position = new Vector3(0, 0, 60);
        spawner.transform.eulerAngles = new Vector3(0, 180, 0);
        return spawner.AddComponent<T>();
    }

    /// <summary>
    /// Adds a source to the owner with a blank clip of the given name.
    /// </summary>
    static AudioSource Sound(GameObject owner, string clip)
    {
        var source = owner.AddComponent<AudioSource>();
        source.clip = new AudioClip(clip);
        return source;
    }

    /// <summary>
    /// Without a parent, the text gets a top-level object of its own.
    /// </summary>
    static GUIText Text(string name, int fontSize, string text, GameObject parent = null)
    {
        var owner = parent == null ? new GameObject(name) : Child(parent, name);
        var guiText = owner.AddComponent<GUIText>();
        guiText.fontSize = fontSize;
        guiText.text = text;
        return guiText;
    }

    /// <summary>
    /// The object stays at the origin, so GetScreenRect returns the inset unchanged. To click it,
    /// the host turns it into a top-down rectangle: the Logo's (272, 330, 256, 128) on a 480-high
    /// screen becomes (272, 22, 256, 128).
    /// </summary>
    static GUITexture Texture(string name, float x, float y, float width, float height)
    {
        var texture = new GameObject(name).AddComponent<GUITexture>();
        texture.pixelInset = new Rect(x, y, width, height);
        return texture;
    }

    /// <summary>
    /// Returns the collider typed as T, so callers can set radius or size in the same statement.
    /// </summary>
    static T Collider<T>(GameObject owner, bool isTrigger) where T : Collider
    {
        var collider = owner.AddComponent<T>();
        collider.isTrigger = isTrigger;
        return collider;
    }

    /// <summary>
    /// Effects are inactive templates holding a particle system and a sound; sfx is the same clip
    /// the source already holds.
    /// </summary>
    static GameObject Effect(string name, string clip, bool isWormhole)
    {
        var effect = Prefab(name);
        var script = effect.AddComponent<FXScript>();
        effect.AddComponent<ParticleSystem>();
        script.audioSource = Sound(effect, clip);
        script.sfx = script.audioSource.clip;
        script.isWormhole = isWormhole;
        return effect;
    }

    /// <summary>
    /// Meteors are solid, not triggers, so overlapping the solid ship sends OnCollisionEnter with a
    /// contact point rather than OnTriggerEnter.
    /// </summary>
    static GameObject Meteor(string name, GameObject impactFX, bool crazy, bool volcano)
    {
        var meteor = Prefab(name);
        meteor.tag = "Obstacle";
        Collider<SphereCollider>(meteor, false);
        var script = meteor.AddComponent<MeteorScript>();
        script.meteorTransform = Child(meteor, "Rock").transform;
        script.meteorTransform.gameObject.AddComponent<Renderer>();
        script.meteorSpeed = 10;
        script.meteorImpactFX = impactFX;
        script.isCrazyMeteor = crazy;
        script.isVolcanoMeteor = volcano;
        script.volcanoMeteorRotSpeed = 90;
        // At scale 3 the default sphere radius of 0.5 becomes 1.5, because the engine scales a
        // sphere by the largest axis of its scale.
        if (volcano) meteor.transform.localScale = Vector3.one * 3;
        return meteor;
    }

    /// <summary>
    /// The three flags come from the name: each of "Wormhole", "Negative Wormhole" and "5x
    /// Wormhole" sets exactly one of them, and any other name sets none.
    /// </summary>
    static WormholeScript Wormhole(string name)
    {
        var wormhole = Prefab(name);
        Collider<SphereCollider>(wormhole, true).radius = 1.5f;
        wormhole.AddComponent<Renderer>().material = new Material(name);
        var script = wormhole.AddComponent<WormholeScript>();
        // Each wormhole gets an effect of its own, named after it, with isWormhole set.
        script.enterWormholeFX = Effect(name + " FX", "wormhole", true);
        script.isCommonWormhole = name == "Wormhole";
        script.isNegativeWormhole = name == "Negative Wormhole";
        script.is5xWormhole = name == "5x Wormhole";
        return script;
    }

    static GameObject Halo(string name, bool isPowerHalo, GameObject haloFX, GameObject powerHaloFX)
    {
        var halo = Prefab(name);
        // Halos are triggers of radius 1.5, so reaching one sends OnTriggerEnter.
        Collider<SphereCollider>(halo, true).radius = 1.5f;
        var script = halo.AddComponent<HaloRing>();
        script.isPowerHalo = isPowerHalo;
        script.getHaloFX = haloFX;
        script.getPowerHaloFX = powerHaloFX;
        script.ringsTransforms = new[] { Child(halo, "Ring 1").transform, Child(halo, "Ring 2").transform };
        script.haloTransform = Child(halo, "Halo").transform;
        script.ringsRotationSpeed = 90;
        return halo;
    }

    static GameObject Gem()
    {
        var gem = Prefab("Space Gem");
        Collider<SphereCollider>(gem, true).radius = 1;
        gem.AddComponent<SpaceGemScript>().getSpaceGemFX = Effect("Space Gem FX", "space gem", false);
        return gem;
    }

    static GameObject Pyramid()
    {
        var pyramid = Prefab("Space Pyramid");
        // The pyramid is solid and, unlike the other pickups, has a Rigidbody. The engine checks
        // its detectCollisions flag before testing the pyramid's colliders.
        Collider<SphereCollider>(pyramid, false).radius = 1;
        pyramid.AddComponent<Rigidbody>();
        pyramid.AddComponent<PyramidScript>().getSpacePyramid_FX = Effect("Space Pyramid FX", "space pyramid", false);
        return pyramid;
    }

    static GameObject Star()
    {
        var star = Prefab("Falling Star");
        // The falling star has the largest trigger of the pickups, radius 2.
        Collider<SphereCollider>(star, true).radius = 2;
        var script = star.AddComponent<FallingStar>();
        script.thisLight = star.AddComponent<Light>();
        script.getFallingStar_FX = Effect("Falling Star FX", "falling star", false);
        return star;
    }

    // The pane's collider is the wall's own; the opening's trigger lies off the axis and in front
    // of the pane, so that a ship flying through the opening is inside it before the pane arrives.
    static GameObject GlassWall()
    {
        var wall = Prefab("Glass Wall");
        // The 16-by-10 pane spans the whole area the ship is clamped to, x from -8 to 8 and y from
        // -5 to 5, so the ship cannot fly around it.
        Collider<BoxCollider>(wall, false).size = new Vector3(16, 10, 0.2f);
        var script = wall.AddComponent<GlassWallScript>();
        var glass = Child(wall, "Wall Glass");
        script.wallGlass = glass.transform;
        script.wallGlassRenderer = glass.AddComponent<Renderer>();
        script.wallGlassRenderer.material = new Material("Glass");
        script.wallGlassBroke = Child(wall, "Wall Glass Broke").transform;
        // The three broken pieces start with their renderers off.
        for (int i = 1; i <= 3; i++) Child(script.wallGlassBroke.gameObject, "Piece " + i).AddComponent<Renderer>().enabled = false;
        var opening = Child(wall, "Opening");
        // Relative to the wall, with the 3-by-3-by-2 box set next, the opening's trigger spans x
        // 3.5 to 6.5, y -1.5 to 1.5 and z 3 to 5.
        opening.transform.localPosition = new Vector3(5, 0, 4);
        Collider<BoxCollider>(opening, true).size = new Vector3(3, 3, 2);
        script.wallGlassOpening = opening.AddComponent<WallGlassOpening>();
        return wall;
    }
}
