/*
 * Checks the squishing round of Host.Start("7"). A 4-second hold on Hand is a full sweep worth a
 * quarter of InnerBar. The fourth sweep ends the round: Hand is hidden and disabled, the end
 * buttons are placed, and UnityAd is the only ad requested besides RemoveBanner.
 */
using UnityEngine;
using Xunit;
using static Scene;

public class SquishingTests
{
    [Fact]
    public void FourFullHoldsEndTheRound()
    {
        Host.Start("7");
        for (int hit = 0; hit < 4; hit++) Host.Play("hold", "Hand", "4", "wait", "1");
        Host.Play("wait", "5");

        Assert.True(Shown("MBMix1"));
        Assert.False(Shown("Hand"));
        Assert.False(Part<cs2dButton>("Hand").enabled);
        At(-5, -3, "RestBtn");
        At(-3, -0.6f, "Home");
        At(-2, -0.6f, "Rate");
        At(-4, -0.6f, "Back");
        At(-1, -0.6f, "Forward");
        Assert.Equal(new[] { "UnityAd" }, AdsHandler.Instance.Asked.FindAll(ad => ad != "RemoveBanner"));
    }

    [Fact]
    public void OnlyAFullSweepCountsAHit()
    {
        Host.Start("7");
        // A 1-second hold is no full sweep, so the bar stays empty and the needle is back at 90
        // degrees.
        Host.Play("hold", "Hand", "1", "wait", "2");
        Assert.Equal(0, Fill("InnerBar"));
        Assert.Equal(90, Get("Needle").transform.localEulerAngles.z, 1);

        Host.Play("hold", "Hand", "4", "wait", "1");
        Assert.Equal(0.25f, Fill("InnerBar"), 3);
        Assert.False(Shown("MBMix1"));
    }
}
