/*
 * Drives the first scenes with token scripts passed to Host.Play, each verb followed by its
 * arguments, and checks what they leave behind: sounds, scene changes, sprites, positions and
 * values kept on GameManager.Instance. StartMaking opens the making scene with a shape already
 * chosen and plays ToColourPanel, the glue, wash and cream steps that come before the colour
 * panel. The glue-and-wash test replays that script in slices so it can add taps between them.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Scene;

public class FirstScenesTests
{
    /// <summary>
    /// Slices used below: the first 16 tokens end with the wait after the second GlueHand click,
    /// tokens 16 to 25 hold the three HWHand clicks without the last wait, and token 28 onward is
    /// the SHCream hold.
    /// </summary>
    static readonly string[] ToColourPanel =
    {
        "wait", "1.5", "anim", "Glue", "anim", "Glue", "wait", "1.2",
        "click", "GlueHand", "wait", "2.1", "click", "GlueHand", "wait", "2.1",
        "click", "HWHand", "wait", "1.1", "click", "HWHand", "wait", "1.1", "click", "HWHand", "wait", "2",
        "hold", "SHCream", "3.5", "wait", "1",
    };

    /// <summary>
    /// Each tap is a click on MHand1 plus its anim, so Mix(4) followed by one more click makes four
    /// anims and five clicks.
    /// </summary>
    static void Mix(int taps)
    {
        for (int tap = 0; tap < taps; tap++) Host.Play("click", "MHand1", "anim", "MHand1");
    }

    static void StartMaking()
    {
        // Set before the scene starts, as picking a shape in the carousel would leave it.
        GameManager.Instance.ItemShapeSelect = 2;
        Host.Start("2");
        Host.Play(ToColourPanel);
    }

    [Fact]
    public void IntroLeavesForTheCarouselOnPlay()
    {
        Host.Start("0");
        Host.Play("wait", "1");
        Assert.Contains("Bg", AudioSource.played);
        Assert.Equal("SMScene1", SceneManager.GetActiveScene().name);

        Host.Play("click", "Play", "wait", "1.5");
        Assert.Equal("SMScene2", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void PickingAShapeStoresItAndLoadsTheMaking()
    {
        Host.Start("1");
        Host.Play("click", "Shape4", "wait", "1.4");
        Assert.False(Get("Left").activeSelf);
        Assert.Equal(1, Part<UnityEngine.UI.Image>("LoadingCanvas(Clone)").color.a, 2);
        Assert.Contains("ShapeSound4", AudioSource.played);
        Assert.True(Part<ParticleSystem>("Charge_01").isPlaying);

        // The stored shape, the interstitial request and the scene change are checked only after
        // this further 1.6 seconds, three seconds after the click.
        Host.Play("wait", "1.6");
        Assert.Equal(4, GameManager.Instance.ItemShapeSelect);
        Assert.Contains("Interstitial", AdsHandler.Instance.Asked);
        Assert.Equal("SMScene3", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void AMakingRunEndsWithNextLoadingTheSlimeType()
    {
        StartMaking();
        Assert.True(Get("ColorPanel").activeSelf);
        Host.Play("click", "Color3", "wait", "1.2", "click", "ColorDropBtn", "wait", "6");
        Assert.Equal("FinalLayer3", Part<SpriteRenderer>("MBMix2").sprite.name);
        Mix(4);
        Host.Play("click", "MHand1", "wait", "2.5");
        At(2.19f, -2.13f, "NextBtn");
        Assert.Equal(1, Part<SpriteRenderer>("MBMix1").color.a, 3);

        Host.Play("click", "NextBtn", "wait", "2");
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void TheCarouselStaysWithinItsPagesAndTakesOneSlideAtATime()
    {
        Host.Start("1");
        Host.Play("click", "Left", "wait", "1.2");
        At(0, 0, "Container");
        // Two Right clicks with no wait between them move the container only one page, and pages
        // are 15 apart.
        Host.Play("click", "Right", "click", "Right", "wait", "1.2");
        At(-15, 0, "Container");
        // From -15, three more pages would reach -60, so stopping at -45 shows the last page
        // holds.
        for (int page = 0; page < 3; page++) Host.Play("click", "Right", "wait", "1.2");
        At(-45, 0, "Container");
    }

    [Fact]
    public void ALateGlueOrWashTapDoesNothingAndTheNextStepsGoOn()
    {
        GameManager.Instance.ItemShapeSelect = 2;
        Host.Start("2");
        Host.Play(ToColourPanel.Take(16).ToArray());
        // A third GlueHand click after the two that count leaves BGlue at half scale and plays no
        // third Glue sound.
        Host.Play("click", "GlueHand", "wait", "0.5");
        Assert.Equal(0.5f, Get("BGlue").transform.localScale.x, 3);
        Assert.Equal(2, AudioSource.played.Count(s => s == "Glue"));

        Host.Play(ToColourPanel.Skip(16).Take(10).ToArray());
        // This wait and a fourth HWHand click replace the skipped 2-second wait; the extra click
        // leaves the wash scale and the count of three oil sounds unchanged.
        Host.Play("wait", "1.1", "click", "HWHand", "wait", "1");
        Assert.Equal(0.99f, Get("BHWash").transform.localScale.x, 3);
        Assert.Equal(3, AudioSource.played.Count(s => s == "oil"));

        Host.Play(ToColourPanel.Skip(28).ToArray());
        Host.Play("click", "Color3", "wait", "1.2");
        Assert.Equal("ColorBotle3", Part<SpriteRenderer>("BotleColor").sprite.name);
    }

    [Fact]
    public void AColourAboveNineHidesTheLabelAndPoursItsOwnParticles()
    {
        StartMaking();
        Host.Play("click", "Color11", "wait", "1.2");
        Assert.False(Part<SpriteRenderer>("BottleLabel").enabled);
        Assert.Equal("ColorBotle11", Part<SpriteRenderer>("BotleColor").sprite.name);
        Host.Play("click", "ColorDropBtn", "wait", "1");
        Assert.True(Part<ParticleSystem>("ColorDropParticle11").isPlaying);
        Assert.False(Part<ParticleSystem>("ColorDropParticle").isPlaying);
    }

    [Fact]
    public void TheFinalLayerWaitsForEightMixSteps()
    {
        StartMaking();
        Host.Play("click", "Color2", "wait", "1.2", "click", "ColorDropBtn", "wait", "6");
        Mix(3);
        Host.Play("click", "MHand1", "wait", "2.5");
        Assert.Equal("Mix7", Part<SpriteRenderer>("MBMix").sprite.name);
        Assert.Equal(0, Part<SpriteRenderer>("MBMix1").color.a, 3);

        // Mix(3) and a click leave the bowl on Mix7 with the final layer clear. This anim and
        // click bring the totals to four anims and five clicks, as Mix(4) plus a click does in the
        // making-run test, and only then is MBMix1 opaque.
        Host.Play("anim", "MHand1", "click", "MHand1", "wait", "2.5");
        Assert.Equal(1, Part<SpriteRenderer>("MBMix1").color.a, 3);
    }
}
