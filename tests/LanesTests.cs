/*
 * Checks the running scene 2 game: lane changes and their glide, the echo meter, world scrolling
 * and spawning, obstacle and bonus hits, death, and the timer. The Play base boots the scene and
 * runs one frame before each test. Each test then drives frames with Keys or Press and reads the
 * results from component fields, transforms and the screen lines. The helpers below look objects
 * up by name on every access, so they always read the current state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Scene 2 from its first frame: lanes at y 2, 1, 0, -1 and -2, the player on lane 2; the first
/// obstacle is spawned at frame 61 at x 6 and cannot reach the player before frame 240.
/// </summary>
public class LanesTests : Play
{
    public LanesTests() : base(2)
    {
    }

    static MovBasic Player => Find("Vampire").GetComponent<MovBasic>();

    static wolrdMov World => Find("World").GetComponent<wolrdMov>();

    /// <summary>
    /// Copies made by Instantiate carry a "(Clone)" suffix, so this keeps the spawned obstacles and
    /// bonuses and leaves the scene's own objects out.
    /// </summary>
    static IEnumerable<GameObject> Spawned => Engine.objects.Where(o => o.name.EndsWith("(Clone)"));

    /// <summary>
    /// Drops a copy of the prefab on the player's position, so the next frame treats it as touching
    /// the player.
    /// </summary>
    static void Meet(GameObject prefab) => UnityEngine.Object.Instantiate(prefab, Find("Vampire").transform.position, default);

    [Fact]
    public void UpAndDownOrWAndSChangeLaneAndThePlayerGlidesThere()
    {
        Keys(1, KeyCode.UpArrow);
        // iterador indexes the lanes at y 2, 1, 0, -1 and -2, so one Up from index 2 gives index
        // 1, which is y 1.
        Assert.Equal(1, Player.iterador);
        Assert.Contains("IsGoingDown=False IsGoingUp=True", Line("Vampire"));
        Keys(10);
        Assert.Equal("(-4, 1)", Position("Vampire"));
        Assert.Contains("IsGoingUp=False", Line("Vampire"));

        Press(KeyCode.S);
        Assert.Contains("IsGoingDown=True IsGoingUp=False", Line("Vampire"));
        // The index moves from 1 to 2 (S), to 3 (Down), to 2 (W) and back to 3 (S), which is lane
        // y -1.
        Press(KeyCode.DownArrow);
        Keys(1, KeyCode.W);
        Keys(1, KeyCode.S);
        Assert.Equal(3, Player.iterador);
        Keys(40);
        Assert.Equal("(-4, -1)", Position("Vampire"));
        Assert.Contains("IsGoingDown=False", Line("Vampire"));
    }

    [Fact]
    public void LaneChangesStopAtTheTopAndBottomLanes()
    {
        for (int i = 0; i < 3; i++)
        {
            Press(KeyCode.UpArrow);
        }
        // From index 2, the third Up stays at 0, and the last of the five Downs stays at 4.
        Assert.Equal(0, Player.iterador);
        for (int i = 0; i < 5; i++)
        {
            Press(KeyCode.DownArrow);
        }
        Assert.Equal(4, Player.iterador);
    }

    [Fact]
    public void SpaceStartsTheEchoWhichDrainsAndRefillsTheImage()
    {
        var fill = Find("Echo").GetComponent<Image>();
        Keys(1, KeyCode.Space);
        // Holds 46 samples, one taken after the Space frame and then one after each of the next 45
        // frames.
        var fills = Enumerable.Range(0, 45).Select(_ => { Keys(1); return fill.fillAmount; }).Prepend(fill.fillAmount).ToList();
        Assert.Equal(0.95f, fills[0], 3);
        int empty = fills.IndexOf(fills.Min());
        Assert.True(fills[empty] < 0.05f);
        // Each step down to the minimum drains exactly 0.05.
        Assert.All(fills.Take(empty).Zip(fills.Skip(1).Take(empty - 1)), f => Assert.Equal(-0.05f, f.Second - f.First, 3));
        Assert.True(fills[^1] > 0.95f);
        Assert.Equal(90, Find("Spotlight").GetComponent<Light>().spotAngle);
    }

    [Fact]
    public void SpaceWhileTheEchoDrainsOrRefillsDoesNothingUntilItIsFull()
    {
        var fill = Find("Echo").GetComponent<Image>();
        Keys(1, KeyCode.Space);
        Keys(5);
        Keys(1, KeyCode.Space);
        // Five frames after 0.95 the fill is 0.70, and the second Space frame still only drains it
        // to 0.65, so the drain does not restart.
        Assert.Equal(0.65f, fill.fillAmount, 3);
        Keys(25);
        float refilling = fill.fillAmount;
        Keys(1, KeyCode.Space);
        // Space during the refill does not interrupt it, and the fill still rises 0.05.
        Assert.Equal(refilling + 0.05f, fill.fillAmount, 3);
        Keys(20);
        Keys(1, KeyCode.Space);
        Assert.Equal(0.95f, fill.fillAmount, 3);
    }

    [Fact]
    public void WorldScrollsAndSpawnsWhatSlidesLeftAndExpires()
    {
        Keys(60);
        // The world moves left by 0.5 per second of Time.time, and the background texture scrolls
        // right by 0.1.
        Assert.Equal(-0.5f * Time.time, Find("World").transform.position.x, 3);
        Assert.Equal(0.1f * Time.time, Find("Background").GetComponent<RawImage>().uvRect.x, 3);
        var obstacle = Assert.Single(Spawned);
        Assert.Equal(6, obstacle.transform.position.x);
        Assert.Equal("obstaculo", obstacle.tag);

        Keys(30);
        // The obstacle has slid 1.5 units in 30 frames, which is 0.05 per frame.
        Assert.Equal(4.5f, obstacle.transform.position.x, 3);
        Keys(155);
        Assert.Contains(Spawned, o => o.tag == "bonus");
        Keys(56);
        // The obstacle is gone by frame 302.
        Assert.DoesNotContain(obstacle, Engine.objects);
    }

    [Fact]
    public void EachObstacleNameSpawnsOnItsOwnLanes()
    {
        var lanes = new Dictionary<string, double[]>
        {
            ["ObstacAbajo1(Clone)"] = new[] { -1.0, -2 },
            ["Ghostbullet(Clone)"] = new[] { 2.0, 1, 0, -1, -2 },
            ["gargolin(Clone)"] = new[] { -2.2 },
            ["gargolinPequeño(Clone)"] = new[] { 1.0, 0 },
        };
        for (int i = 0; i < 80; i++)
        {
            // Calls the spawner directly, relying on 80 draws to produce all four prefab names.
            World.CrearObstaculo();
        }
        Assert.Equal(4, Spawned.Select(o => o.name).Distinct().Count());
        // Rounding to two decimals lets -2.2 match despite float error.
        Assert.All(Spawned, o => Assert.Contains(Math.Round(o.transform.position.y, 2), lanes[o.name]));
    }

    [Fact]
    public void ObstacleTakesTheLastGoodLifeAndShowsTheHitSpriteAndBonusAddsTime()
    {
        Meet(World.obstaculos[0]);
        Keys(1);
        Assert.Equal(2, Player.numVidas);
        // Losing a life turns the rightmost good icon into the lost sprite.
        Assert.Equal("life life lifeLost", string.Join(" ", Player.vidas.Select(v => v.GetComponent<Image>().sprite.name)));
        Assert.True(Player.misVampiros[2].activeSelf);
        Assert.False(Player.misVampiros[0].activeSelf);
        // The hit sprite stays up for 60 frames before the normal one returns.
        Keys(60);
        Assert.True(Player.misVampiros[0].activeSelf);
        Assert.False(Player.misVampiros[2].activeSelf);

        Meet(World.bonus);
        Keys(1);
        // A bonus sets the time limit to 20 seconds past the current Time.time.
        Assert.Equal(20 + Time.time, GameOver.time, 3);
        Assert.Equal(2, Player.numVidas);
    }

    [Fact]
    public void NoLivesLeftShowsTheDeadSpriteSinksThePlayerAndStopsEverything()
    {
        // This reaches frame 60, just before the first spawn, so any clones left afterwards come
        // only from Meet.
        Keys(59);
        foreach (int i in new[] { 0, 1, 2 })
        {
            // Three obstacles in one frame take all three lives at once.
            Meet(World.obstaculos[i]);
        }
        Keys(1);
        Assert.True(GameOver.muerte);
        Assert.True(Player.misVampiros[1].activeSelf);
        Assert.False(Player.misVampiros[2].activeSelf);
        string world = Position("World");
        string timer = Line("Timer");
        Keys(400);
        // The player keeps sinking only until y is about -6.
        Assert.InRange(Find("Vampire").transform.position.y, -6.1f, -6);
        Assert.Equal(world, Position("World"));
        Assert.Equal(timer, Line("Timer"));
        // Even the three obstacles placed by Meet are removed.
        Assert.Empty(Spawned);
    }

    [Fact]
    public void TimerShowsTheWholeSecondsSurvived()
    {
        // This runs 120 frames in all, counting the constructor's frame.
        Keys(119);
        Assert.Contains("Text \"2\"", Line("Timer"));
    }
}
