/*
 * Covers the type choice, the poking round, the glow button, the pressing round and the
 * end-of-round buttons. Each test starts its scene through Host.Start and acts on it with
 * Host.Play scripts. ToPoking and StartPressing set ItemColorSelect to 5 first, which is why the
 * sprite names checked below end in 5. Poking fills InnerBar by one twentieth per poke, and the
 * tap after the bar is full bursts the slime. Pressing moves MBMix1 through its stage sprites with
 * each full hold.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.ImageEffects;
using Xunit;
using static Scene;

public class SelectionPokingPressingTests
{
    static void ToPoking()
    {
        GameManager.Instance.ItemColorSelect = 5;
        Host.Start("4");
        Host.Play("click", "Bowl", "wait", "3.5");
    }

    static void StartPressing()
    {
        GameManager.Instance.ItemColorSelect = 5;
        Host.Start("8");
        Host.Play("wait", "1.5");
    }

    static void Poke(int times)
    {
        // Taps land on the slime at (0, 0.6), 0.2 seconds apart. The closing half second passes
        // before a test checks anything.
        for (int poke = 0; poke < times; poke++) Host.Play("tap", "0", "0.6", "wait", "0.2");
        Host.Play("wait", "0.5");
    }

    [Fact]
    public void ATypeLeadsToItsScene()
    {
        Host.Start("3");
        Host.Play("click", "Item4", "wait", "2");
        Assert.False(Get("Item1").activeSelf);
        At(0, 0, "Item4");
        Assert.Equal(2, Get("Item4").transform.localScale.x, 3);
        At(-2, -2, "NextBtn");

        Host.Play("click", "NextBtn");
        Assert.Equal(7, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void EscapeLeavesTheTypeChoiceForHome()
    {
        Host.Start("3");
        Host.Play("key", "Escape");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void TheRewardedVideoUnlocksOnlyWhenWatched()
    {
        Host.Start("3");
        // Without AdsHandler.Instance.VideoWatched, this click must leave SlimeStage2 locked.
        Host.Play("click", "Item2", "click", "VideoBtn");
        Assert.Equal(0, PlayerPrefs.GetInt("SlimeStage2"));

        AdsHandler.Instance.VideoWatched = true;
        Host.Play("click", "VideoBtn");
        Assert.Equal(1, PlayerPrefs.GetInt("SlimeStage2"));
    }

    [Fact]
    public void TwentyPokesFillTheBarAndTheNextBurstsTheSlime()
    {
        ToPoking();
        Assert.True(Get("Bar").activeSelf);
        Assert.False(Get("MBMix2").activeSelf);
        // Twenty pokes at 0.05 each fill InnerBar to 1, and each one leaves one child under
        // JelClickSet.
        Poke(20);
        Assert.Equal(1, Fill("InnerBar"), 3);
        Assert.Equal(20, Get("JelClickSet").transform.childCount);
        Assert.Equal("ColorSpriteClick5", Part<SpriteRenderer>(Get("JelClickSet").transform.GetChild(0).name).sprite.name);

        // The tap after a full bar, here at (0, -0.8), bursts the slime: the twenty poke marks go,
        // five pieces appear under JelSet, the bar hides and RestBtn moves into place.
        Host.Play("tap", "0", "-0.8", "wait", "2");
        Assert.Equal(0, Get("JelClickSet").transform.childCount);
        Assert.Equal(5, Get("JelSet").transform.childCount);
        Assert.False(Get("Bar").activeSelf);
        At(-5.5f, -3, "RestBtn");
        Assert.Contains("SlimeBreak", AudioSource.played);
    }

    [Fact]
    public void AClickOnNoColliderCountsNothing()
    {
        ToPoking();
        // (5, 3) is off the slime, so the tap counts nothing.
        Host.Play("tap", "5", "3", "wait", "1");
        Assert.Equal(0, Fill("InnerBar"));
        Assert.Equal(0, Get("JelClickSet").transform.childCount);
    }

    [Fact]
    public void RestStartsANewRoundOfPokes()
    {
        ToPoking();
        Poke(20);
        Host.Play("tap", "0", "0.6", "wait", "1", "click", "RestBtn", "wait", "1");
        Assert.Equal(0, Get("JelSet").transform.childCount);
        Assert.Equal(1, Get("MBMix3").transform.localScale.x, 3);

        // One poke after Rest gives 0.05, so the count restarted from zero instead of carrying on
        // past twenty.
        Poke(1);
        Assert.Equal(0.05f, Fill("InnerBar"), 3);
        Assert.Equal(1, Get("JelClickSet").transform.childCount);
    }

    [Fact]
    public void GlowTurnsBloomOnForFourSecondsWhileItPulses()
    {
        Host.Start("4");
        Host.Play("wait", "0.2", "click", "GlowBtn", "wait", "0.2");
        var bloom = Part<Bloom>("Main Camera");
        Assert.True(bloom.enabled);
        Assert.Equal(0.4f, Part<SpriteRenderer>("BgT").color.r, 3);
        // low starts at 1 and high at 0 so the first sampled threshold replaces both. Over 180
        // frames the threshold must swing between about 0.39 and 0.71.
        float low = 1, high = 0;
        for (int frame = 0; frame < 180; frame++)
        {
            Engine.Frame();
            low = System.Math.Min(low, bloom.bloomThreshold);
            high = System.Math.Max(high, bloom.bloomThreshold);
        }
        Assert.InRange(low, 0.37f, 0.41f);
        Assert.InRange(high, 0.69f, 0.73f);

        // After one more second the bloom is off and BgT is back to full red.
        Host.Play("wait", "1");
        Assert.False(bloom.enabled);
        Assert.Equal(1, Part<SpriteRenderer>("BgT").color.r);
    }

    [Fact]
    public void TwoFullPressesEndThePressingRoundAndResetReplays()
    {
        StartPressing();
        // A 3.5-second hold on Hand is a full press and moves MBMix1 from Frist5 to Second5.
        Host.Play("hold", "Hand", "3.5", "wait", "1");
        Assert.Equal("Second5", Part<SpriteRenderer>("MBMix1").sprite.name);

        // The second full press ends the round: Third5 is shown, MBMix2 is hidden, Hand drops to y
        // -7, Home comes into place and an ad is requested.
        Host.Play("hold", "Hand", "3.5", "wait", "5");
        Assert.Equal("Third5", Part<SpriteRenderer>("MBMix1").sprite.name);
        Assert.False(Shown("MBMix2"));
        At(0, -7, "Hand");
        At(-3, -0.6f, "Home");
        Assert.Contains("UnityAd", AdsHandler.Instance.Asked);

        // Rest must bring back the first stage and MBMix2 so that the next full press again
        // reaches Second5.
        Host.Play("click", "RestBtn", "wait", "1.5");
        Assert.Equal("Frist5", Part<SpriteRenderer>("MBMix1").sprite.name);
        Assert.True(Shown("MBMix2"));
        Host.Play("hold", "Hand", "3.5", "wait", "1");
        Assert.Equal("Second5", Part<SpriteRenderer>("MBMix1").sprite.name);
    }

    [Fact]
    public void AShortPressAddsNoStage()
    {
        StartPressing();
        // A 2-second hold is too short: no stage is added and the needle is back at 90 degrees.
        Host.Play("hold", "Hand", "2", "wait", "2");
        Assert.Equal("Frist5", Part<SpriteRenderer>("MBMix1").sprite.name);
        Assert.Equal(90, Get("Needle").transform.localEulerAngles.z, 1);
    }

    [Fact]
    public void EndButtonsGoHomeRateBackAndNext()
    {
        // Each pair is a round's scene and the scene that Forward leads to. The last round has
        // none, so its Forward check is skipped.
        var next = new[] { ("4", "SMScene6Jeggling"), ("7", "SMScene9pressing"), ("8", "SMScene10Stratch"), ("9", "SMScene11stick"), ("10", null) };
        foreach (var (round, following) in next)
        {
            // Every button leaves the scene, so the round is started afresh before each check.
            // Rate must record a URL built from Application.identifier, Back must lead to
            // SlimeSelection and Home must lead to build index 0.
            Host.Start(round);
            Host.Play("wait", "0.1", "click", "Rate");
            Assert.Equal("https://play.google.com/store/apps/details?id=" + Application.identifier, Application.openedURL);
            Host.Play("click", "Back");
            Assert.Equal("SlimeSelection", SceneManager.GetActiveScene().name);
            Host.Start(round);
            Host.Play("wait", "0.1", "click", "Home");
            Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
            if (following == null) continue;
            Host.Start(round);
            Host.Play("wait", "0.1", "click", "Forward");
            Assert.Equal(following, SceneManager.GetActiveScene().name);
        }
    }
}
