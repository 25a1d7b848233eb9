/*
 * Builds each scene's objects after it loads: Host.Build looks up the scene name in Builders and
 * runs the matching method. The helpers name each object after the resource its sprite is loaded
 * from, so one name both finds the sprite in Resources and lets Host's actions find the object.
 * Each builder makes its scene script with Script<T> and fills the script's arrays from numbered
 * resources. It then points buttons at that script's object, so a press sends the named message to
 * it. EndButtons and Images hold the parts that several scenes share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// The unwritten scenes, built as their scripts expect them: the objects they look up and move, the
/// placeholder sprites and clips the inspector would hold, the buttons with their messages and the
/// animation events. Objects that only need to exist are made blank by the engine on first look-up.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Keys must match the scene names in Host's build list. SMScene6Jeggling and SMScene7 have no
    /// builder, so Host.Build only reports them.
    /// </summary>
    public static readonly Dictionary<string, Action> Builders = new Dictionary<string, Action>
    {
        ["SMScene1"] = Intro,
        ["SMScene2"] = ShapeCarousel,
        ["SMScene3"] = Making,
        ["SlimeSelection"] = SlimeType,
        ["SMScene5Poking"] = Poking,
        ["SMScene8Squishing"] = Squishing,
        ["SMScene9pressing"] = Pressing,
        ["SMScene10Stratch"] = Stretching,
        ["SMScene11stick"] = Sticking,
        ["Eggs"] = Eggs,
    };

    /// <summary>
    /// This is the number of slime colours, so each per-colour sprite set has twelve entries, for
    /// example Base1 to Base12.
    /// </summary>
    const int Colours = 12;

    static GameObject Make(string name, float x, float y, Transform parent = null)
    {
        var g = new GameObject(name);
        // Passing false keeps the given values as local ones. A null parent leaves the object at
        // the root, where its local position is also its world position.
        g.transform.SetParent(parent, false);
        g.transform.localPosition = new Vector3(x, y);
        return g;
    }

    static GameObject Shape(string name, float x, float y, Transform parent = null)
    {
        var g = Make(name, x, y, parent);
        // The sprite is loaded under the object's own name, so "Bowl" shows the Bowl sprite.
        g.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(name);
        return g;
    }

    static GameObject Hidden(string name, float x, float y, Transform parent = null)
    {
        var g = Shape(name, x, y, parent);
        // Only the renderer is turned off. The object stays active, so Host's actions can still
        // find it, and Host.Frame lists it as hidden.
        g.GetComponent<SpriteRenderer>().enabled = false;
        return g;
    }

    /// <summary>
    /// The button sends its messages to the receiver's GameObject. A value of 0 leaves SendValue
    /// off, so value buttons here count from 1: shapes 1 to 4, colours 1 to 12, types 1 to 7. With
    /// up left null, a release sends nothing, because cs2dButton skips empty method names.
    /// </summary>
    static GameObject Button(string name, float x, float y, MonoBehaviour receiver, string down, string up = null, int value = 0, Transform parent = null)
    {
        var g = Shape(name, x, y, parent);
        var button = g.AddComponent<cs2dButton>();
        button.Receiver = receiver.gameObject;
        button.MethodName = down;
        button.MethodNameUp = up;
        button.SendValue = value != 0;
        button.Value = value;
        return g;
    }

    static GameObject Collider(string name, float x, float y, float width, float height)
    {
        var g = Make(name, x, y);
        // This is a bare box with no sprite, one unit deep, used as a touch area.
        g.AddComponent<BoxCollider>().size = new Vector3(width, height, 1);
        return g;
    }

    static Image Bar(string name, float x, float y, Transform parent = null)
    {
        var image = Make(name, x, y, parent).AddComponent<Image>();
        // Bars start empty, so any fill comes from the scene script.
        image.fillAmount = 0;
        return image;
    }

    /// <summary>
    /// The object is named after the type, so SMScene1 lives on an object called "SMScene1".
    /// </summary>
    static T Script<T>() where T : MonoBehaviour => new GameObject(typeof(T).Name).AddComponent<T>();

    /// <summary>
    /// Numbering starts at 1: Sprites("Hand", 3) loads Hand1, Hand2 and Hand3, in that order.
    /// </summary>
    static Sprite[] Sprites(string prefix, int count) => Enumerable.Range(1, count).Select(i => Resources.Load<Sprite>(prefix + i)).ToArray();

    static AudioClip[] Clips(string prefix, int count) => Enumerable.Range(1, count).Select(i => Resources.Load<AudioClip>(prefix + i)).ToArray();

    static AudioSource Sound(string name)
    {
        var source = new GameObject(name).AddComponent<AudioSource>();
        source.clip = Resources.Load<AudioClip>(name);
        return source;
    }

    /// <summary>A prefab outside the scene whose sprite starts clear.</summary>
    static GameObject Prefab(string name)
    {
        var prefab = Resources.Load<GameObject>(name);
        // This changes the loaded asset itself rather than a copy in the scene. The asset must
        // carry a SpriteRenderer for the colour to be set.
        prefab.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        return prefab;
    }

    /// <summary>The round's end buttons, waiting below the view.</summary>
    static void EndButtons(MonoBehaviour receiver, string reset, bool forward = true)
    {
        // The reset message differs by scene: "Rest" in Poking and "ResetItems" elsewhere. Home,
        // Rate and Back each send their own name.
        Button("RestBtn", 0, -13, receiver, reset);
        Button("Home", -3, -13, receiver, "Home");
        Button("Rate", -2, -13, receiver, "Rate");
        Button("Back", -4, -13, receiver, "Back");
        // Forward sends NextActivity. Sticking passes false here, so its end row has no Forward
        // button.
        if (forward) Button("Forward", -1, -13, receiver, "NextActivity");
    }

    static ImageCollection Images()
    {
        // Stretching and Sticking call this before creating their own scene script. Each of the
        // four arrays holds one sprite per colour.
        var images = Script<ImageCollection>();
        images.BaseImage = Sprites("Base", Colours);
        images.BreakImage = Sprites("Break", Colours);
        images.StretchImage = Sprites("Stretch", Colours);
        images.SplashImage = Sprites("Splash", Colours);
        return images;
    }

    static void Intro()
    {
        var script = Script<SMScene1>();
        // Hands and Handsf each hold three frames, matching the single Hand and HandF objects
        // placed below.
        script.Hands = Sprites("Hand", 3);
        script.Handsf = Sprites("HandF", 3);
        script.clickIns = Prefab("PokeMark");
        Sound("SlimeMaker");
        Shape("Hand", 0, -1.5f);
        Shape("HandF", 0, -1.5f);
        Shape("MBMix3", 0, -1);
        // MBMix4 starts hidden and at 0.4 scale.
        Hidden("MBMix4", 0, -1).transform.localScale = new Vector3(0.4f, 0.4f, 1);
        Shape("MBMix1", 0, 1).transform.localScale = new Vector3(1.5f, 1.2f, 1);
        Shape("Hand1", -2.35f, 1.35f);
        Shape("Hand2", 2.37f, 0.78f);
        Shape("Stick1", -2, 1);
        Shape("Stick2", 2, 1);
        Make("ClickSet", 0, 0);
        Shape("HandPress", 2, 2);
        // The Play button sends LoadNextScene to SMScene1.
        var play = Button("Play", 0, -3.5f, script, "LoadNextScene");
        play.AddComponent<ButtonRotation>();
        // As a child of Play, the hint moves and turns with the button. min and max are 0.3 and 1.
        var hint = Shape("PlayHint", 0, -0.6f, play.transform).AddComponent<AlphaUpDown>();
        hint.min = 0.3f;
        hint.max = 1;
    }

    static void ShapeCarousel()
    {
        var script = Script<SMScene2>();
        script.selectionSound = Clips("ShapeSound", 4);
        Button("Left", -7, 0, script, "LeftClick");
        Button("Right", 7, 0, script, "RightClick");
        var container = Make("Container", 0, 0).transform;
        // The four shapes sit 15 units apart in Container, at x 0, 15, 30 and 45. Each one sends
        // Selection with its number from 1 to 4.
        for (int shape = 1; shape <= 4; shape++) Button("Shape" + shape, 15 * (shape - 1), 0, script, "Selection", value: shape, parent: container);
        Make("Charge_01", 0, 0).AddComponent<ParticleSystem>();
        Sound("Sfx");
    }

    static void Making()
    {
        var script = Script<SMScene3>();
        var glue = Shape("Glue", 12, 1.5f);
        // When told its animation is complete, the glue object sends CallGlue to the scene script.
        var glueEvent = glue.AddComponent<AnimationComplete>();
        glueEvent.Receiver = script.gameObject;
        glueEvent.MethodName = "CallGlue";
        var glueHand = Button("GlueHand", -12, 2.5f, script, "GlueHandClick");
        // The glue hand starts at (-12, 2.5). On DOPlay it moves to (1, 2.5).
        glueHand.AddComponent<DOTweenAnimation>().endValue = new Vector3(1, 2.5f);
        var washHand = Button("HWHand", 12, 1.5f, script, "HandWashClick");
        washHand.AddComponent<Animator>();
        // The cream button sends HandShaveClick on press and HandShakeup on release.
        var cream = Button("SHCream", 12, 1.5f, script, "HandShaveClick", "HandShakeup");
        var props = new[] { glue, washHand, cream };
        // All four ShapesItem entries share one props array, so each step of the sequence uses the
        // same glue, wash hand and cream.
        script.MyItemsSequance = Enumerable.Range(0, 4).Select(_ => new SMScene3.ShapesItem { Items = props }).ToArray();
        Shape("Bowl", 0, -1);
        // The three bowl layers start at scale zero.
        foreach (var layer in new[] { "BGlue", "BHWash", "BSHCream" }) Shape(layer, 0, -1).transform.localScale = Vector3.zero;
        foreach (var particles in new[] { "GlueParticle", "HWPart", "ShCreamParticle", "ColorDropParticle" }) Make(particles, 0, 0).AddComponent<ParticleSystem>();
        // This adds ColorDropParticle10 to ColorDropParticle12, alongside the plain
        // ColorDropParticle made above.
        for (int colour = 10; colour <= Colours; colour++) Make("ColorDropParticle" + colour, 0, 0).AddComponent<ParticleSystem>();
        script.shavingCreamImage = Sprites("SHCream", 2);

        script.ColorPanel = Make("ColorPanel", 0, 0);
        for (int colour = 1; colour <= Colours; colour++)
            Button("Color" + colour, -5 + (colour - 1) % 6 * 2, 3 - (colour - 1) / 6 * 1.5f, script, "colorBottleSelection", value: colour, parent: script.ColorPanel.transform);
        Button("ColorDropBtn", 5, -3, script, "ColorDrop", parent: script.ColorPanel.transform);
        // The panel is turned off only after its buttons exist. Until the script activates it,
        // Host's actions cannot find any colour button.
        script.ColorPanel.SetActive(false);
        script.ColorBotle = Sprites("ColorBotle", Colours);
        script.ColorSplash = Sprites("ColorSplash", Colours);
        script.SemiFinalLayer = Sprites("SemiFinalLayer", Colours);
        script.FinalLayer = Sprites("FinalLayer", Colours);
        // These are nine colours from (1/9, 8/9, 0.5) to (1, 0, 0.5): red rises as green falls.
        script.ColorGradient = Enumerable.Range(1, 9).Select(i => new Color(i / 9f, 1 - i / 9f, 0.5f)).ToArray();
        // BottleLabel is a child of BotleColor, so both start off to the right at x 12.
        Shape("BottleLabel", 0, 0.5f, Shape("BotleColor", 12, 0).transform);
        Shape("BSplash", 0, -1).transform.localScale = Vector3.zero;
        Shape("MBMix1", 0, -1).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        Shape("MBMix2", 0, -1);
        Make("MBMix11", 0, -1).AddComponent<SpriteMask>();
        var mix = Shape("MBMix", 0, -1);
        mix.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        mix.transform.localScale = Vector3.zero;

        script.Mixanim = Sprites("Mix", 9);
        // The mixing hand is a child of HAND, which waits at y -12. Pressing the hand sends
        // HandHit.
        var mixHand = Button("MHand1", 0, 0, script, "HandHit", parent: Make("HAND", 0, -12).transform);
        mixHand.AddComponent<Animator>();
        // The Mix clip raises ChangeImage and then HandsOff.
        foreach (var method in new[] { "ChangeImage", "HandsOff" })
        {
            // There is one AnimationComplete per method, and they are added in the clip's order.
            var mixEvent = mixHand.AddComponent<AnimationComplete>();
            mixEvent.Receiver = script.gameObject;
            mixEvent.MethodName = method;
        }
        Button("NextBtn", 12.19f, -2.13f, script, "NextScene");
    }

    static void SlimeType()
    {
        var script = Script<SMScene4>();
        // Seven type buttons run from x -6 to 6 in steps of 2. Each sends GameTypeSelection with
        // its number.
        script.Items = Enumerable.Range(1, 7).Select(type => Button("Item" + type, -6 + 2 * (type - 1), 1, script, "GameTypeSelection", value: type)).ToArray();
        script.selectionSound = Clips("TypeSound", 7);
        // The five ad icons run from x -4 to 4.
        script.AdsIcon = Enumerable.Range(1, 5).Select(i => Shape("AdsIcon" + i, -4 + 2 * (i - 1), 2)).ToArray();
        // NextBtn waits below the view at y -12.
        Button("NextBtn", -2, -12, script, "NextClick");
        Button("VideoBtn", 6, -3, script, "ShowResult");
        Sound("Sfx");
        Make("StarParticle", 0, 0).AddComponent<ParticleSystem>();
        Make("HeartBlastParticle", 0, 0).AddComponent<ParticleSystem>();
    }

    static void Poking()
    {
        // This finds the Main Camera that Host.Build made before calling this builder. Bloom is
        // added but starts off.
        var camera = UnityEngine.Object.FindObjectOfType<Camera>().gameObject;
        camera.AddComponent<Bloom>().enabled = false;
        camera.AddComponent<ValueLoops>();
        var script = Script<SMScene5Poking>();
        script.BowlColorLayer = Sprites("BowlColorLayer", Colours);
        script.ColorSpriteClick = Sprites("ColorSpriteClick", Colours);
        script.FrontColorSpriteClick = Sprites("FrontColorSpriteClick", Colours);
        script.SlimeBigLayer = Sprites("SlimeBigLayer", Colours);
        script.SlimeBreak = Sprites("SlimeBreak", Colours);
        script.clickIns = Prefab("PokeMark");
        // Unlike clickIns, this prefab is loaded as it is, with its colour untouched.
        script.ins = Resources.Load<GameObject>("SlimePiece");
        script.Bar = Make("Bar", 0, 4);
        // InnerBar is a child of Bar, at local (0, 0), so it sits at (0, 4).
        Bar("InnerBar", 0, 0, script.Bar.transform);
        Shape("BgT", 0, 3);
        Shape("BgB", 0, -3);
        Make("Center", 0, 0);
        var slime = Shape("MBMix3", 0, 0);
        slime.transform.localScale = Vector3.zero;
        // The slime in the bowl starts at scale zero, and its jelly effect starts off.
        slime.AddComponent<_2dxFX_Jelly>().enabled = false;
        // MBMix2 is a child of the Bowl button at local (0, 0.3), so it sits at world (-4, -1.7)
        // and moves with the bowl.
        Shape("MBMix2", 0, 0.3f, Button("Bowl", -4, -2, script, "BowlClick").transform);
        Shape("HandHint", -3, -3);
        Make("JelClickSet", 0, 0);
        Make("JelSet", 0, 0);
        Shape("HandPress", 2, 2);
        Sound("SlimeMixing");
        Sound("SlimePunch");
        // The slime's back (Box1 to Box3) and front (Box4).
        Collider("Box1", -1.5f, 0.3f, 1, 1);
        Collider("Box2", 0, 0.6f, 1, 1);
        Collider("Box3", 1.2f, 0.1f, 1, 1);
        // Box4 is a wide, flat strip, 3 by 0.6, under the three square back boxes.
        Collider("Box4", 0, -0.8f, 3, 0.6f);
        EndButtons(script, "Rest");
        Button("GlowBtn", 1.75f, 1.5f, script, "GlowBtn");
    }

    static void Squishing()
    {
        var script = Script<SMScene8Squishing>();
        script.Hands = Sprites("Hands", 3);
        script.Handsf = Sprites("Handsf", 3);
        script.FirstShape = Sprites("FirstShape", 1);
        script.SecondShape = Sprites("SecondShape", 1);
        script.SecondSubShape = Sprites("SecondSubShape", 1);
        // The press sends HandClick and the release sends HandclickUp, so "hold Hand 2" keeps the
        // hand down for two seconds between them.
        Button("Hand", 1, 2, script, "HandClick", "HandclickUp");
        Shape("HandF", 1, 2);
        Shape("MBMix3", -1.13f, 0.39f);
        Hidden("MBMix4", -1.13f, 0.39f);
        Hidden("MBMix1", -1.13f, 0.39f);
        // The needle is turned 90 degrees about z.
        Make("Needle", 3, -2).transform.localRotation = Quaternion.Euler(0, 0, 90);
        Bar("InnerBar", 0, 4);
        EndButtons(script, "ResetItems");
    }

    static void Pressing()
    {
        var script = Script<SMScene9Pressing>();
        script.Frist = Sprites("Frist", Colours);
        script.Second = Sprites("Second", Colours);
        script.Third = Sprites("Third", Colours);
        // The hand starts low at y -7. Its press sends Pressing and its release sends PressingUp.
        var hand = Button("Hand", 0, -7, script, "Pressing", "PressingUp");
        // The collider is widened to 4 by 2, so it covers both child hands at x -1.5 and 1.5.
        hand.GetComponent<BoxCollider>().size = new Vector3(4, 2, 1);
        Shape("Hand1", -1.5f, 0, hand.transform);
        Shape("Hand2", 1.5f, 0, hand.transform);
        Shape("MBMix1", 0, -5);
        Shape("MBMix2", 0, 0);
        Make("Needle", 3, -2).transform.localRotation = Quaternion.Euler(0, 0, 90);
        EndButtons(script, "ResetItems");
    }

    static void Stretching()
    {
        Images();
        var script = Script<SMScene10Stretch>();
        GameObject p1 = Make("p1", -2, -1), p2 = Make("p2", 2, -1);
        var layer = Shape("LayerForStretch", 0, -1);
        var left = Shape("Hand1", -2.15f, -1).AddComponent<DragBounds1>();
        left.BoundonY = true;
        // The bound's y of -1 matches the height both hands start at.
        left.BoundOn = new Vector3(0, -1);
        left.p1 = p1;
        left.p2 = p2;
        left.LayerForStretch = layer;
        var right = Shape("Hand2", 2.15f, -1).AddComponent<DragBounds2>();
        right.BoundonY = true;
        right.BoundOn = new Vector3(0, -1);
        // The right hand gets p1 and p2 swapped, so on each hand p1 is the point on its own side:
        // (-2, -1) for the left and (2, -1) for the right.
        right.p1 = p2;
        right.p2 = p1;
        right.LayerForStretch = layer;
        Make("Needle", 3, -3).transform.localRotation = Quaternion.Euler(0, 0, 90);
        Bar("InnerBar", 0, 4);
        // Two bar images are made here, InnerBar and BarImage, both empty at (0, 4).
        Bar("BarImage", 0, 4);
        Shape("MBMix1", 0, 0);
        var splash = Make("MBMix5", 0, 0).transform;
        // Splash1 to Splash3 sit under MBMix5 at x -1, 0 and 1, at height 1. They are hidden, and
        // they only start to fall once Drop is called on their FallingScreen.
        for (int i = 0; i < 3; i++) Hidden("Splash" + (i + 1), i - 1, 1, splash).AddComponent<FallingScreen>();
        EndButtons(script, "ResetItems");
    }

    static void Sticking()
    {
        Images();
        var script = Script<SMScene11Sticking>();
        script.clickIns = Prefab("FingerMark");
        script.SingleFinger = Sprites("SingleFinger", Colours);
        script.MultiFinger = Sprites("MultiFinger", Colours);
        // The two halves of the slime.
        Collider("Box1", -1.2f, 0, 2, 2);
        Collider("Box2", 1.2f, 0, 2, 2);
        Make("ClickSet", 0, 0);
        Shape("Hand1", -2.15f, -1);
        Shape("Hand2", 2.15f, -1);
        Shape("MBMix1", 0, 0).transform.localScale = new Vector3(1.5f, 1.2f, 1);
        // The slime's jelly effect starts off.
        Shape("MBMix3", 0, 0).AddComponent<_2dxFX_Jelly>().enabled = false;
        Sound("sticky");
        Bar("InnerBar", 0, 4);
        EndButtons(script, "ResetItems", forward: false);
    }

    /// <summary>The scenes that use DragForEggs are not in this code: two eggs over a bowl.</summary>
    static void Eggs()
    {
        Shape("Bowl", 0, -1.5f);
        var inBowl = Shape("BowlMix", 0, -1.5f);
        // The mix in the bowl starts at scale zero.
        inBowl.transform.localScale = Vector3.zero;
        var crack = Shape("EggLayer", 0, 0);
        // The crack layer starts inactive, so Host's actions cannot find it until an egg turns it
        // on.
        crack.SetActive(false);
        var spoon = Shape("Spoon", 12, 0);
        // The spoon waits at x 12 and moves to (3, -1) when DOPlay reaches it.
        spoon.AddComponent<DOTweenAnimation>().endValue = new Vector3(3, -1);
        // The second egg is made first so the first egg can point to it. Its MethodCall sends
        // DOPlay to the spoon.
        var second = Egg("Egg2", inBowl, crack);
        second.call = DragForEggs.ObjectCall.MethodCall;
        second.reciverObject = spoon;
        second.MethodName = "DOPlay";
        var first = Egg("Egg1", inBowl, crack);
        first.isIAmFirst = true;
        first.call = DragForEggs.ObjectCall.ItemCall;
        // The first egg hands on to the second egg, which is placed at itemPos (-5, 2).
        first.nextItem = second.gameObject;
        first.itemPos = new Vector2(-5, 2);
    }

    static DragForEggs Egg(string name, GameObject inBowl, GameObject crack)
    {
        // Both eggs start off to the left at (-12, 2) and share one bowl mix and one crack layer.
        var egg = Shape(name, -12, 2).AddComponent<DragForEggs>();
        // The drop area spans x -2 to 2 and y -2.5 to 1, around the bowl.
        egg.XArea = new Vector2(-2, 2);
        egg.YArea = new Vector2(-2.5f, 1);
        egg.ItemPositionInArea = new Vector3(0, 0.5f);
        egg.ItemOldPosToGoBack = new Vector3(-5, 2);
        egg.EggBreak = Resources.Load<Sprite>("EggBreak");
        egg.EggLayerScale = crack;
        egg.materialInBowl = inBowl;
        egg.isPlayMusicAndParticles = true;
        egg.eggCrackSound = Resources.Load<AudioClip>("EggCrack");
        return egg;
    }
}
