/*
 * Checks the menu in scene 0: arrow movement over three entries, where Return leads, the curtain
 * that covers a scene load, and how the camera's depth mode is set in every scene. The entries sit
 * at y 1, 0 and -1: free flight, which loads scene 1; lanes, which loads scene 2; and quit.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    public MenuTests() : base(0)
    {
    }

    [Fact]
    public void UpAndDownWrapOverTheEntriesWithTheArrowLeftOfTheChosenOne()
    {
        Assert.Equal("(-2, 1)", Position("Arrow"));
        Press(KeyCode.UpArrow);
        // Up from the top entry wraps to the bottom one, and Down from the bottom wraps back to
        // the top.
        Assert.Equal("(-2, -1)", Position("Arrow"));
        Press(KeyCode.DownArrow);
        Assert.Equal("(-2, 1)", Position("Arrow"));
        Press(KeyCode.DownArrow);
        Assert.Equal("(-2, 0)", Position("Arrow"));
    }

    [Fact]
    public void FreeFlightPlaysTheIntroThenOneCurtainCarriesTheLoadOfSceneOne()
    {
        var curtain = Find("Curtain").GetComponent<Image>();
        Press(KeyCode.Return);
        Assert.True(Find("Smoke").activeSelf && Find("Bat").activeSelf && Find("Castle fire").activeSelf);
        Assert.False(Find("Vampire").activeSelf);
        Press(KeyCode.DownArrow);
        // Once the intro starts, the arrow ignores input.
        Assert.Equal("(-2, 1)", Position("Arrow"));

        Keys(170);
        Assert.Equal(0, curtain.color.a);
        Keys(30);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        // By frame 200 scene 1 is loaded while the curtain is still mostly opaque.
        Assert.InRange(curtain.color.a, 0.5f, 1);
        Keys(30);
        Assert.Equal(0, curtain.color.a);
        Assert.Contains("CurtainDone", output.ToString());
        // The curtain object survives the load, and no second Curtain exists.
        Assert.Same(curtain.gameObject, Engine.objects.Single(o => o.name == "Curtain"));
    }

    [Fact]
    public void LanesLoadsSceneTwo()
    {
        Press(KeyCode.DownArrow);
        Press(KeyCode.Return);
        Keys(230);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.Contains("CurtainDone", output.ToString());
    }

    [Fact]
    public void QuitEndsTheGame()
    {
        Press(KeyCode.UpArrow);
        // Keys returns false once the game has quit.
        Assert.False(Keys(1, KeyCode.Return));
        Assert.Contains("Quit", output.ToString());
    }

    [Fact]
    public void CameraWithoutDepthModeGetsDepthAndAnotherModeStays()
    {
        foreach (int scene in new[] { 0, 1, 2 })
        {
            Engine.Boot(scene);
            Keys(1);
            Assert.Equal(DepthTextureMode.Depth, Find("Main Camera").GetComponent<Camera>().depthTextureMode);
        }
        Engine.Boot(0);
        // Setting a mode before the next frame shows that only a camera without a depth mode is
        // changed.
        Find("Main Camera").GetComponent<Camera>().depthTextureMode = DepthTextureMode.DepthNormals;
        Keys(1);
        Assert.Equal(DepthTextureMode.DepthNormals, Find("Main Camera").GetComponent<Camera>().depthTextureMode);
    }
}
