// The host's part: the game's three scenes, built in code where Unity would load its scene files.
// The art is blank placeholders, a Sprite with a name.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>The scenes in build order: 0 menu, 1 free flight, 2 lanes.</summary>
    public static void Register() => Engine.Register(Menu, FreeFlight, Lanes);

    /// <summary>
    /// Creates an object, which the GameObject constructor adds to the scene list, and sets its
    /// parent before its position, so x and y are world coordinates: a child made at (-4, 0) under
    /// a player at (-4, 0) sits at local (0, 0) and moves with it.
    /// </summary>
    static GameObject Make(string name, float x = 0, float y = 0, GameObject parent = null)
    {
        var made = new GameObject(name);
        made.transform.parent = parent?.transform;
        made.transform.position = new Vector3(x, y, 0);
        return made;
    }

    /// <summary>
    /// The sprite carries only a name, and that name is what SpriteRenderer and Image print in the
    /// screen text.
    /// </summary>
    static Sprite Art(string name) => new Sprite { name = name };

    /// <summary>
    /// An object at (x, y) with a SpriteRenderer whose sprite is named after the object.
    /// </summary>
    static SpriteRenderer Shown(string name, float x, float y, GameObject parent = null)
    {
        var shown = Make(name, x, y, parent).AddComponent<SpriteRenderer>();
        shown.sprite = Art(name);
        return shown;
    }

    /// <summary>What every scene has: the camera and the curtain.</summary>
    static void Common()
    {
        // Every scene builder calls this first, so each load gets its own camera, canvas and
        // curtain.
        var camera = Make("Main Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<EnableCameraDepthInForward>();
        // Make("Canvas") is evaluated first, so the curtain is created as a child of a fresh
        // canvas at the origin.
        var curtain = Make("Curtain", 0, 0, Make("Canvas"));
        curtain.AddComponent<Image>();
        curtain.AddComponent<CurtainControll>().curtainSpeed = 0.05f;
    }

    /// <summary>
    /// Both play scenes use it; the free-flight tests expect the idle angle to swing between
    /// minStandBy and maxStandBy (25 to 35) and an echo to widen it up to maxAngle, 90, while
    /// intensity drops near minIntensity.
    /// </summary>
    static void Spotlight()
    {
        var spot = Make("Spotlight");
        var light = spot.AddComponent<Light>();
        light.spotAngle = 30;
        light.intensity = 2;
        var control = spot.AddComponent<LightControll>();
        control.minAngle = 30;
        control.maxAngle = 90;
        control.angleSpeed = 120;
        control.minIntensity = 0.2f;
        control.fadeSpeed = 4;
        control.minStandBy = 25;
        control.maxStandBy = 35;
        control.standBySpeed = 10;
    }

    static void Menu()
    {
        Common();
        var menu = Make("Menu").AddComponent<MenuControll>();
        // The items sit one unit apart at y 1, 0 and -1, and the arrow starts level with the first
        // item, two units to its left.
        menu.menus = new[] { Shown("Free flight", 0, 1), Shown("Lanes", 0, 0), Shown("Quit", 0, -1) };
        menu.selectionArrow = Shown("Arrow", -2, 1);
        menu.arrowOffset = 2;
        menu.vampire = Shown("Vampire", 4, 0).gameObject;
        menu.smoke = Shown("Smoke", 4, -1).gameObject;
        menu.bat = Shown("Bat", 4, 2).gameObject;
        menu.castleFire = Shown("Castle fire", -4, 2).gameObject;
    }

    static void FreeFlight()
    {
        Common();
        Spotlight();

        var player = Make("Vampire", -4, 0);
        var control = player.AddComponent<FreeCharacterControll>();
        // One AudioSource per clip, added in this order; the clip names are what PlayOneShot
        // prints, as "Sound: echo" and so on.
        foreach (var sound in new[] { "echo", "hit", "death" })
        {
            player.AddComponent<AudioSource>().clip = new AudioClip { name = sound };
        }
        // It is not a trigger and has the default radius 0.5. Meeting an obstacle, also not a
        // trigger, sends OnCollisionEnter2D, while meeting a heal, which is a trigger, sends
        // OnTriggerEnter2D to both sides.
        player.AddComponent<CircleCollider2D>();
        control.vampiroAnim = player.AddComponent<Animator>();
        // The three sprites are children at the player's own spot, so they follow it and only
        // their activeSelf decides which one shows.
        control.flyingSprite = Shown("Flying", -4, 0, player).gameObject;
        control.onHitSprite = Shown("Hit", -4, 0, player).gameObject;
        control.onDeathSprite = Shown("Dead", -4, 0, player).gameObject;
        control.movementSpeed = 0.1f;
        control.deathFallSpeed = 0.05f;
        control.hitTime = 0.3f;
        control.stasisTime = 0.5f;
        control.timeBetweenStasis = 0.1f;
        control.gameOverTime = 1;
        control.rechargeEcoSpeed = 0.01f;

        var hud = Make("HUD").AddComponent<InterfazeControll>();
        hud.goodHealth = Art("goodHealth");
        hud.badHealth = Art("badHealth");
        // Three icons at x -7, -6 and -5 along y 4.
        hud.staminaImages = Enumerable.Range(0, 3).Select(i => Make("Stamina" + i, -7 + i, 4).AddComponent<Image>()).ToArray();
        hud.ecoBar = Make("EchoBar", 0, 4).AddComponent<RectTransform>();

        // Heal, obstacle, obstacle met while blinking, heal, then three obstacles a second apart.
        var level = Make("Level");
        // The level moves 2 units a second, which is 1/30 of a unit per 1/60 s frame. Two 0.5
        // circles touch when their centres are less than 1 apart, so the heal at -1, 3 units from
        // the player at -4, is met after a little over 2 units, about frame 61.
        level.AddComponent<LevelControll>().worldSpeed = 2;
        foreach (var x in new[] { 0, 0.5f, 3, 5, 7 })
        {
            Shown("Obstacle", x, 0, level).gameObject.AddComponent<CircleCollider2D>();
        }
        foreach (var x in new[] { -1f, 2 })
        {
            Shown("Heal", x, 0, level).gameObject.AddComponent<CircleCollider2D>().isTrigger = true;
        }

        var over = Make("GameOver");
        control.gameOverScreen = over.AddComponent<CanvasGroup>();
        var screen = over.AddComponent<GameOverScreen>();
        screen.fadeSpeed = 0.05f;
        // The arrow starts between the two choices; the tests find it at x -0.2 and 1.8, which is
        // each choice's x plus positionOffset 0.8.
        screen.selectionPositions = new[] { Shown("Retry", -1, -1, over).transform, Shown("Menu", 1, -1, over).transform };
        screen.selectArrow = Shown("Arrow", 0, -1, over).transform;
        screen.positionOffset = 0.8f;
        screen.eyeGlow = Make("EyeGlow", 0, 1, over).AddComponent<Image>();
        screen.eyeGlow.sprite = Art("eyeGlow");
        screen.glowSpeed = 0.05f;
    }

    static void Lanes()
    {
        Common();
        Spotlight();

        // Five lane markers at x -4 and y 2 down to -2; index 2 is y 0, where the player starts.
        var lanes = Enumerable.Range(0, 5).Select(i => Make("Lane" + i, -4, 2 - i)).ToArray();

        var player = Make("Vampire", -4, 0);
        var mov = player.AddComponent<MovBasic>();
        mov.posiciones = lanes;
        mov.veloc = 6;
        mov.miAnimator = player.AddComponent<Animator>();
        mov.imagenEco = Make("Echo", -6, 4).AddComponent<Image>();
        mov.vidas = Enumerable.Range(0, 3).Select(i => Make("Life" + i, 4 + i, 4)).ToArray();
        foreach (var life in mov.vidas)
        {
            life.AddComponent<Image>().sprite = Art("life");
            life.AddComponent<RestarVidas>();
        }
        mov.vidaPerdida = Art("lifeLost");
        mov.misVampiros = new[] { "Normal", "Dead", "Hit" }.Select(n => Shown(n, -4, 0, player).gameObject).ToArray();
        // Dead and Hit are switched off before the first frame, so only Normal shows at the start.
        mov.misVampiros[1].SetActive(false);
        mov.misVampiros[2].SetActive(false);
        mov.ecoVelBajada = 0.05f;
        mov.ecoVelSubida = 0.05f;
        mov.normalizPlayerTime = 1;
        player.AddComponent<CircleCollider2D>().radius = 0.4f;

        var world = Make("World").AddComponent<wolrdMov>();
        world.posiciones = lanes;
        // Each prefab is built in the scene and then removed from it by Engine.Asset, so it
        // neither updates nor collides until it is copied.
        world.obstaculos = new[] { "ObstacAbajo1", "Ghostbullet", "gargolin", "gargolinPequeño" }.Select(n => Prefab(n, "obstaculo")).ToArray();
        world.bonus = Prefab("Bonus", "bonus");
        world.posicionador = Make("Spawner", 6, 0);
        world.fondo = Make("Background").AddComponent<RawImage>();
        world.velocObstac = 1.5f;
        world.velocFondo = 0.1f;
        world.velocBonus = 4;
        world.veloc = 0.5f;

        var timer = Make("Timer", 0, 4);
        timer.AddComponent<Timer>().timeText = timer.AddComponent<Text>();
    }

    /// <summary>An obstacle or bonus kept out of the scene, for the world to copy.</summary>
    static GameObject Prefab(string name, string tag)
    {
        // Shown adds the object to Engine.objects, and Engine.Asset takes it out again before it
        // returns. The tag and the mover's settings travel with every copy, since Instantiate
        // copies the tag and clones each component.
        var prefab = Shown(name, 0, 0).gameObject;
        prefab.tag = tag;
        var mover = prefab.AddComponent<MoverObstaculo>();
        mover.tiempoVida = 4;
        mover.velocMov = 3;
        prefab.AddComponent<CircleCollider2D>().isTrigger = true;
        return Engine.Asset(prefab);
    }
}
