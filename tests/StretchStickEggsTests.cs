/*
 * Checks the stretching, sticky and egg scenes, plus CustomEvent and the intro's Play button. In
 * stretching, a pull counts when an armed hand is dragged out to its end; each pull fills InnerBar
 * by a quarter, and the fourth breaks the slime. In the sticky scene, each tap on either half adds
 * one thirtieth, and taps on a half that is still busy are ignored. Eggs crack when dropped over
 * the bowl and go back otherwise. Jump drives the pointer straight through Input and Engine.Frame,
 * so a move has no points between its ends.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Scene;

public class StretchStickEggsTests
{
    static void ToStretching()
    {
        GameManager.Instance.ItemColorSelect = 5;
        // GameManager.Instance keeps its values from test to test, so the pull count is cleared
        // before the scene starts.
        GameManager.Instance.countMaxPower = 0;
        Host.Start("9");
        Host.Play("wait", "0.2");
    }

    /// <summary>Presses on the hand and puts the pointer at x in one move, without passing between.</summary>
    static void Jump(string hand, float x)
    {
        // The press on the hand, the move to (x, -1) and the release each take their own frame, so
        // the needle reading depends only on where the pointer ends.
        Input.mousePosition = Camera.main.WorldToScreenPoint(Get(hand).transform.position);
        Input.SetMouseButton(true);
        Engine.Frame();
        Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(x, -1));
        Engine.Frame();
        Input.SetMouseButton(false);
        Engine.Frame();
        Host.Play("wait", "1.1");
    }

    /// <summary>
    /// DeltaAngle from 0 maps the stored angle into -180 to 180, so 270 reads as -90.
    /// </summary>
    static float Needle() => Mathf.DeltaAngle(0, Get("Needle").transform.localEulerAngles.z);

    /// <summary>
    /// Host.Play takes its numbers as text, so the invariant culture keeps -1.2 written with a
    /// point whatever the machine's culture.
    /// </summary>
    static void Tap(float x, float wait) => Host.Play("tap", x.ToString(System.Globalization.CultureInfo.InvariantCulture), "0", "wait", wait.ToString(System.Globalization.CultureInfo.InvariantCulture));

    [Fact]
    public void FourFullPullsOfEitherHandBreakTheSlimeAndResetReplays()
    {
        ToStretching();
        // One full pull of Hand1 fills a quarter of the bar and leaves Hand2 at 6.05, the mirror
        // of -6.05.
        Host.Play("drag", "Hand1", "-6.05", "-1", "wait", "0.6");
        Assert.Equal(0.25f, Fill("InnerBar"), 3);
        Assert.Equal(-1.11f, Get("LayerForStretch").transform.localScale.x, 2);
        At(6.05f, -1, "Hand2");

        // Hand2 is dragged in to 3 and back out to 6.85, and this pull also counts, making half a
        // bar.
        Host.Play("drag", "Hand2", "3", "-1", "drag", "Hand2", "6.85", "-1", "wait", "0.6");
        Assert.Equal(0.5f, Fill("InnerBar"), 3);
        Assert.Equal("Stretch5", Part<SpriteRenderer>("MBMix1").sprite.name);

        // Two more pulls of Hand1, each from -2 out to -6.05, make four and break the slime.
        for (int pull = 0; pull < 2; pull++) Host.Play("drag", "Hand1", "-2", "-1", "drag", "Hand1", "-6.05", "-1");
        Host.Play("wait", "5");
        Assert.Equal("Break5", Part<SpriteRenderer>("MBMix1").sprite.name);
        Assert.True(Shown("Splash2"));
        Assert.True(Get("Splash2").transform.position.y < -6);
        Assert.False(Part<DragBounds1>("Hand1").enabled || Part<DragBounds2>("Hand2").enabled);
        Assert.False(Part<BoxCollider>("Hand1").enabled || Part<BoxCollider>("Hand2").enabled);
        At(-2.15f, -1, "Hand1");
        At(2.15f, -1, "Hand2");
        At(-5, -3, "RestBtn");
        At(-1, -0.6f, "Forward");
        Assert.Contains("UnityAd", AdsHandler.Instance.Asked);

        // Rest clears countMaxPower, the bar and the sprite, and a single pull then counts a
        // quarter again.
        Host.Play("click", "RestBtn", "wait", "1");
        Assert.Equal(0, GameManager.Instance.countMaxPower);
        Assert.Equal(0, Fill("InnerBar"));
        Assert.Equal("Base5", Part<SpriteRenderer>("MBMix1").sprite.name);
        Host.Play("drag", "Hand1", "-6.05", "-1", "wait", "0.6");
        Assert.Equal(0.25f, Fill("InnerBar"), 3);
    }

    [Fact]
    public void TheNeedleFollowsTheBandsAndOnlyAnArmedPullCounts()
    {
        ToStretching();
        // Both -3.6 and -2.6 read 35 degrees. Jumping from there straight to -6.05 swings the
        // needle to -90 without counting, because the pull was not armed.
        Jump("Hand1", -3.6f);
        Assert.Equal(35, Needle(), 1);
        Jump("Hand1", -2.6f);
        Assert.Equal(35, Needle(), 1);
        Jump("Hand1", -6.05f);
        Assert.Equal(-90, Needle(), 1);
        Assert.Equal(0, GameManager.Instance.countMaxPower);

        // At -4.4 the needle reads -15 and the pull is armed, so the next jump to -6.05 counts.
        // Going further to -6.2 right after does not count again.
        Jump("Hand1", -4.4f);
        Assert.Equal(-15, Needle(), 1);
        Jump("Hand1", -6.05f);
        Assert.Equal(1, GameManager.Instance.countMaxPower);
        Jump("Hand1", -6.2f);
        Assert.Equal(1, GameManager.Instance.countMaxPower);
    }

    [Fact]
    public void ThirtyStickyPullsEndTheRoundAndResetReplays()
    {
        GameManager.Instance.ItemColorSelect = 5;
        Host.Start("10");
        Host.Play("wait", "0.2");
        // Fifteen rounds of a left and a right tap, 1.3 seconds apart, make 30 counts of one
        // thirtieth, a full bar.
        for (int pull = 0; pull < 15; pull++)
        {
            Tap(-1.2f, 1.3f);
            Tap(1.2f, 1.3f);
        }
        Assert.Equal(1, Fill("InnerBar"), 3);
        Assert.Equal("MultiFinger5", Part<SpriteRenderer>(Get("ClickSet").transform.GetChild(0).name).sprite.name);

        // The tap after a full bar ends the round and clears ClickSet; a tap after that adds
        // nothing.
        Tap(-1.2f, 4.5f);
        Assert.Equal(0, Get("ClickSet").transform.childCount);
        At(-5, -3, "RestBtn");
        At(-2, -0.6f, "Home");
        Assert.Contains("UnityAd", AdsHandler.Instance.Asked);
        Tap(1.2f, 0.6f);
        Assert.Equal(0, Get("ClickSet").transform.childCount);

        // After Rest, one tap counts 1/30 again.
        Host.Play("click", "RestBtn", "wait", "0.2");
        Tap(1.2f, 0.6f);
        Assert.Equal(1 / 30f, Fill("InnerBar"), 3);
    }

    [Fact]
    public void ABusyHalfIgnoresTaps()
    {
        Host.Start("10");
        Host.Play("wait", "0.2");
        // The second left tap, 0.3 seconds after the first, finds the left half busy and is
        // ignored, while the right tap counts: two counts and two sticky sounds.
        Tap(-1.2f, 0.3f);
        Tap(-1.2f, 0.3f);
        Tap(1.2f, 0.6f);
        Assert.Equal(2 / 30f, Fill("InnerBar"), 3);
        Assert.Equal(2, AudioSource.played.FindAll(s => s == "sticky").Count);

        // After two seconds the left half accepts a tap again, making three thirtieths.
        Host.Play("wait", "2");
        Tap(-1.2f, 0.6f);
        Assert.Equal(3 / 30f, Fill("InnerBar"), 3);

        Host.Play("key", "Escape");
        Assert.Equal("SlimeSelection", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void AnEggDroppedInTheBowlCracksAndCallsOn()
    {
        Host.Start("Eggs");
        // Dropping Egg1 at (0, -1) over the bowl cracks it and shows EggLayer. 2.5 seconds later
        // the egg is hidden and parked at (50, 50), the bowl mix is full size and Egg2 has come in
        // to (-5, 2).
        Host.Play("wait", "2", "drag", "Egg1", "0", "-1", "wait", "1.3");
        Assert.Equal("EggBreak", Part<SpriteRenderer>("Egg1").sprite.name);
        Assert.True(Get("EggLayer").activeSelf);
        Host.Play("wait", "2.5");
        Assert.False(Shown("Egg1"));
        Assert.False(Get("EggLayer").activeSelf);
        Assert.Equal(1, Get("BowlMix").transform.localScale.x, 3);
        At(50, 50, "Egg1");
        At(-5, 2, "Egg2");
        Assert.Contains("EggCrack", AudioSource.played);

        // Dropping Egg2 as well brings the spoon to (3, -1).
        Host.Play("drag", "Egg2", "0", "-1", "wait", "3.5");
        At(3, -1, "Spoon");
    }

    [Fact]
    public void AnEggDroppedOutsideGoesBack()
    {
        Host.Start("Eggs");
        // Dropped at (5, 3), the egg returns to (-5, 2) uncracked and Egg2 stays waiting at (-12,
        // 2).
        Host.Play("wait", "2", "drag", "Egg1", "5", "3", "wait", "1");
        At(-5, 2, "Egg1");
        Assert.Equal("Egg1", Part<SpriteRenderer>("Egg1").sprite.name);
        At(-12, 2, "Egg2");
    }

    [Fact]
    public void CompleteCheckActsOnce()
    {
        Host.Start("Eggs");
        Host.Play("wait", "2", "drag", "Egg1", "0", "-1", "wait", "4");
        // Egg2 is moved by hand and CompleteCheck is called a second time. Egg2 staying at (7, 7)
        // shows the second call moved nothing.
        Get("Egg2").transform.position = new Vector3(7, 7);
        Part<DragForEggs>("Egg1").CompleteCheck();
        Host.Play("wait", "2.5");
        At(7, 7, "Egg2");
    }

    [Fact]
    public void CustomEventRunsItsListenersAndItsHooksLog()
    {
        var customEvent = new CustomEvent();
        int calls = 0;
        customEvent.AddListener(() => calls++);
        var log = new StringWriter();
        var console = Console.Out;
        // The hooks write to the console, so their output is captured here and the previous writer
        // is restored in finally even if a hook throws.
        Console.SetOut(log);
        try
        {
            customEvent.OnMouseDown();
            customEvent.OnMouseUp();
            customEvent.OnCompleteActivity();
        }
        finally { Console.SetOut(console); }
        Assert.Equal(0, calls);
        // The hooks only log and run no listener; only Invoke does. The last line ends with a
        // newline, which leaves an empty string after splitting.
        Assert.Equal(new[] { "Mouse Down", "Mouse Up", "Complete", "" }, log.ToString().Split(Environment.NewLine));
        customEvent.Invoke();
        Assert.Equal(1, calls);
    }

    [Fact]
    public void ThePlayButtonRocksAndItsHintFadesUpAndDown()
    {
        Host.Start("0");
        float lowAngle = 0, highAngle = 0, lowAlpha = 1, highAlpha = 0, alpha = 1;
        int turns = 0, direction = 0;
        // Over 300 frames the angle goes through DeltaAngle, so a negative tilt reads as about -20
        // rather than 340.
        for (int frame = 0; frame < 300; frame++)
        {
            Engine.Frame();
            float angle = Mathf.DeltaAngle(0, Get("Play").transform.localEulerAngles.z);
            lowAngle = Math.Min(lowAngle, angle);
            highAngle = Math.Max(highAngle, angle);
            float next = Part<SpriteRenderer>("PlayHint").color.a;
            // Rounding the alpha change to four places keeps float noise from giving a direction.
            // A turn is counted when a nonzero direction differs from the last nonzero one, so
            // down, then up, then down counts two.
            int now = Math.Sign(Math.Round(next - alpha, 4));
            if (now != 0 && direction != 0 && now != direction) turns++;
            if (now != 0) direction = now;
            alpha = next;
            lowAlpha = Math.Min(lowAlpha, alpha);
            highAlpha = Math.Max(highAlpha, alpha);
        }
        Assert.InRange(lowAngle, -20.5f, -19);
        Assert.InRange(highAngle, 19, 20.5f);
        Assert.InRange(lowAlpha, 0.29f, 0.32f);
        Assert.InRange(highAlpha, 0.98f, 1);
        Assert.True(turns >= 2);
    }
}
