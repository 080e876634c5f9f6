/*
 * Drives scene 1 frame by frame through the Play base and checks the free-flight player, its HUD,
 * the spotlight, the level's pickups and obstacles and the game-over screen against the values set
 * in Scenes.FreeFlight. Each test starts from the constructor's scene and counts frames of 1/60 s.
 * It reads state back through the scripts' static instances, the objects' activeSelf flags,
 * component fields, the screen lines and the console lines the stubs write. Many expected numbers
 * are those settings multiplied by frame counts, so changing a value in Scenes.cs moves these
 * assertions.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Scene 1 from its first frame. The level brings, at 2 units a second, a heal at frame 61, an
/// obstacle at 91, another at 98 (met while blinking), a heal at 151 and obstacles at 181, 241 and
/// 301, the last one fatal.
/// </summary>
public class FreeFlightTests : Play
{
    public FreeFlightTests() : base(1)
    {
    }

    static FreeCharacterControll Player => FreeCharacterControll.instance;

    static string Icons => string.Join(" ", InterfazeControll.instance.staminaImages.Select(i => i.sprite.name));

    static bool Shown(string name) => Find(name).activeSelf;

    [Fact]
    public void ArrowKeysMoveByMovementSpeedAndSetTheFlagsWhileHeld()
    {
        // Movement is 0.1 a frame, not scaled by time. Ten frames up and right take the player
        // from (-4, 0) to (-3, 1), and five frames down and left then take it to (-3.5, 0.5).
        Keys(10, KeyCode.UpArrow, KeyCode.RightArrow);
        Assert.Equal("(-3, 1)", Position("Vampire"));
        Assert.Contains("IsGoingUp=True", Line("Vampire"));
        Keys(1);
        Assert.Contains("IsGoingUp=False", Line("Vampire"));
        Keys(5, KeyCode.DownArrow, KeyCode.LeftArrow);
        Assert.Equal("(-3.5, 0.5)", Position("Vampire"));
        Assert.Contains("IsGoingDown=True", Line("Vampire"));
        Keys(1);
        Assert.Contains("IsGoingDown=False", Line("Vampire"));
    }

    [Fact]
    public void SpaceOnAFullBarFiresTheEchoAndEmptiesTheBarWhichRefills()
    {
        // The bar runs from -400 when empty to -138 when full, 262 across.
        Assert.Contains("anchored (-138, 0)", Line("EchoBar"));
        Keys(1, KeyCode.Space);
        Assert.Equal(1, Count("Sound: echo"));
        Assert.Contains("anchored (-400, 0)", Line("EchoBar"));
        // Refill is 0.01 a frame: 50 frames give half the bar, -400 + 131 = -269, and 100 frames
        // give the full bar.
        Keys(50);
        Assert.Contains("anchored (-269, 0)", Line("EchoBar"));
        Keys(50);
        Assert.Contains("anchored (-138, 0)", Line("EchoBar"));
    }

    [Fact]
    public void SpaceOnABarNotYetFullDoesNothing()
    {
        Keys(1, KeyCode.Space);
        Keys(10);
        Keys(1, KeyCode.Space);
        Assert.Equal(1, Count("Sound: echo"));
        // 0.11 is eleven frames of refill at 0.01 each, short of the full bar.
        Assert.Equal(0.11f, InterfazeControll.instance.barScrollRange, 3);
    }

    [Fact]
    public void SpotlightSwingsWhileIdleAndAnEchoWidensFadesAndRegrowsIt()
    {
        var light = Find("Spotlight").GetComponent<Light>();
        var idle = Enumerable.Range(0, 150).Select(_ => { Keys(1); return light.spotAngle; }).ToList();
        Assert.Equal(25, idle.Min());
        Assert.Equal(35, idle.Max());

        Keys(1, KeyCode.Space);
        var echo = Enumerable.Range(0, 100).Select(_ => { Keys(1); return (light.spotAngle, light.intensity); }).ToList();
        Assert.Equal(90, echo.Max(e => e.spotAngle));
        Assert.InRange(echo.Min(e => e.intensity), 0.2f, 0.3f);
        // The light must return to intensity 2 at angle 0 on some frame before it regrows to angle
        // 30.
        int restored = echo.IndexOf((0f, 2f));
        int grown = echo.IndexOf((30f, 2f));
        Assert.InRange(restored, 1, grown - 1);
        Assert.True(echo[^1].spotAngle < 30);
    }

    [Fact]
    public void ObstacleTakesStaminaShowsTheHitSpriteThenBlinksWithNoHitMeanwhile()
    {
        // By frame 90 the first obstacle has cost one stamina, shown by the last icon turning bad.
        Keys(90);
        Assert.Equal(2, Player.stamina);
        Assert.Equal("goodHealth goodHealth badHealth", Icons);
        Assert.Equal(1, Count("Sound: hit"));
        Assert.True(Shown("Hit"));
        Assert.False(Shown("Flying"));

        // hitTime 0.3 s is 18 frames, so after 20 more frames the hit sprite is gone; the Flying
        // sprite then blinks off for between 10 and 20 of the next 30 frames.
        Keys(20);
        Assert.False(Shown("Hit"));
        int hidden = Enumerable.Range(0, 30).Count(_ => { Keys(1); return !Shown("Flying"); });
        Assert.InRange(hidden, 10, 20);
        // The second obstacle is met during the blinking and takes no stamina and plays no second
        // hit sound.
        Keys(8);
        Assert.True(Shown("Flying"));
        Assert.Equal(2, Player.stamina);
        Assert.Equal(1, Count("Sound: hit"));
    }

    [Fact]
    public void PickupIsRemovedAndHealsOneStamina()
    {
        Keys(149);
        Assert.Equal(2, Player.stamina);
        Assert.Single(Engine.objects, o => o.name == "Heal");
        Keys(1);
        Assert.Equal(3, Player.stamina);
        Assert.Equal("goodHealth goodHealth goodHealth", Icons);
        Keys(1);
        Assert.DoesNotContain(Engine.objects, o => o.name == "Heal");
    }

    [Fact]
    public void HealAtFullStaminaStaysAtThree()
    {
        // The first heal, met at full stamina, leaves it at 3 yet is still removed, so only the
        // later heal remains.
        Keys(62);
        Assert.Equal(3, Player.stamina);
        Assert.Single(Engine.objects, o => o.name == "Heal");
    }

    [Fact]
    public void LastStaminaShowsDeathFallsThenOpensGameOverAndStopsTheLevel()
    {
        Keys(300);
        Assert.Equal(0, Player.stamina);
        Assert.Equal("badHealth badHealth badHealth", Icons);
        Assert.True(Shown("Dead"));
        Assert.False(Shown("Flying"));
        Assert.False(Find("Vampire").GetComponent<CircleCollider2D>().enabled);
        Assert.Equal(1, Count("Sound: death"));
        Assert.True(LevelControll.instance.gameOver);
        Assert.False(Shown("GameOver"));

        // deathFallSpeed 0.05 a frame over 60 frames drops the player 3 units to y -3, and
        // gameOverTime 1 s passes in those frames, so the screen shows while still fading in.
        Keys(61);
        Assert.Equal(-3f, Find("Vampire").transform.position.y, 1);
        Assert.True(Shown("GameOver"));
        Assert.InRange(Find("GameOver").GetComponent<CanvasGroup>().alpha, 0.01f, 0.9f);
        string level = Position("Level");
        // At fadeSpeed 0.05 a frame the group reaches alpha 1 within 20 more frames, and the level
        // stays where it was.
        Keys(30);
        Assert.Equal(level, Position("Level"));
        Assert.Equal(1, Find("GameOver").GetComponent<CanvasGroup>().alpha);
    }

    [Fact]
    public void GameOverArrowWrapsAndMenuTakesTheCurtainToSceneZero()
    {
        Keys(390);
        // The arrow's x is the chosen entry's x plus 0.8: Retry at -1 gives -0.2, and Menu at 1
        // gives 1.8. With two entries, Right from Menu wraps back to Retry.
        Assert.Equal("(-0.2, -1)", Position("Arrow"));
        Press(KeyCode.RightArrow);
        Assert.Equal("(1.8, -1)", Position("Arrow"));
        Press(KeyCode.RightArrow);
        Assert.Equal("(-0.2, -1)", Position("Arrow"));
        Press(KeyCode.LeftArrow);
        Assert.Equal("(1.8, -1)", Position("Arrow"));
        Press(KeyCode.Return);
        Keys(25);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void RetryLightsTheEyesOnceWaitsThenReloadsSceneOneAfreshUnderTheCurtain()
    {
        Keys(390);
        Press(KeyCode.Return);
        Press(KeyCode.Return);
        var glow = Find("EyeGlow").GetComponent<Image>();
        var curtain = Find("Curtain").GetComponent<Image>();
        Keys(20);
        // glowSpeed 0.05 a frame brings the glow to full alpha in 20 frames.
        Assert.Equal(1, glow.color.a);
        Keys(110);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        // The build index was already 1 before the retry, so only the new EyeGlow object, seen
        // after 23 more frames, shows that the scene reloaded.
        Assert.Same(glow, Find("EyeGlow").GetComponent<Image>());
        Keys(23);
        Assert.NotSame(glow, Find("EyeGlow").GetComponent<Image>());
        Assert.Equal(1, curtain.color.a);
        Assert.Equal(1, Count("fade done"));
        Keys(17);
        Assert.Equal(3, Player.stamina);
        Assert.Equal("goodHealth goodHealth goodHealth", Icons);
        Assert.Equal("(-4, 0)", Position("Vampire"));
    }
}
