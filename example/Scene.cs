// The start's scene: builds in code what the game's Unity scene holds (objects, names, tags and the
// fields the inspector sets), runs the stand-in's frame step at 0.02 s a frame and plays typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Scene
{
    /// <summary>
    /// One command frame lasts 0.02 s, so "wait S" steps round(S / 0.02) frames: "wait 2.5" is 125
    /// frames and "wait 1" is 50.
    /// </summary>
    public const float Frame = 0.02f;
    public const string Usage = "commands: wait S | tap NAME | escape | click fuel|no|yes|studio|background";

    public readonly GoogleAnalyticsV3 analytics;
    public readonly move train;
    public readonly pistalala whistle;
    public readonly button coal;
    public readonly Camera camera;
    public readonly tothefuture future;
    public readonly activatebackground toggle;
    /// <summary>
    /// Entry n - 1 holds the object named "scenery" + n; State reports the 1-based numbers of the
    /// ones still active.
    /// </summary>
    public readonly GameObject[] sceneries = new GameObject[6];
    public readonly GameObject[] backgrounds, pieces;
    public readonly ParticleSystem smoke;
    public readonly Rigidbody2D runnerBody;
    public readonly Text speedText, bubbleText;
    /// <summary>
    /// Maps the argument of "click" to a handler that Run calls directly with no frame stepped, so
    /// the state printed after a click is taken before any script has updated.
    /// </summary>
    readonly Dictionary<string, Action> clicks;

    public Scene()
    {
        // Engine keeps its objects and trigger pairs in static fields, and each new GameObject
        // registers itself there. Resetting first keeps a second Scene, as in the tests, from
        // running the previous one's scripts.
        Engine.Reset();
        analytics = Make("analytics", 0f, 0f).AddComponent<GoogleAnalyticsV3>();

        GameObject trainObject = Make("train", 0f, 0f, null, "Horn");
        // The 3 by 1.5 box centred on the train holds the train's own position, which is where a
        // "tap train" press is made.
        Box(trainObject, 3f, 1.5f);
        trainObject.AddComponent<Animator>();
        train = trainObject.AddComponent<move>();
        // The train carries three AudioSources and Component.audio would return only the first, so
        // each one is kept in its own field.
        train.startStopSoundSource = trainObject.AddComponent<AudioSource>();
        train.driveSoundSource = trainObject.AddComponent<AudioSource>();
        train.hornSoundSource = trainObject.AddComponent<AudioSource>();
        train.startSound = new AudioClip("start", 2f);
        train.stopSound = new AudioClip("stop", 2f);
        train.driveSound = new AudioClip("drive", 4f);
        train.parni_houkacka = new AudioClip("horn", 1.5f);
        train.googleAnalytics = analytics;
        GameObject whistleObject = Make("pistalka", 0f, 1.5f, trainObject.transform, "pistalka");
        Box(whistleObject, 1.5f, 1f);
        whistle = whistleObject.AddComponent<pistalala>();
        whistle.pistalka = whistleObject.AddComponent<AudioSource>();
        whistle.pistala = new AudioClip("whistle", 1f);
        whistle.googleAnalytics = analytics;
        GameObject smokeObject = Make("smoke", -1f, 1f, trainObject.transform);
        smoke = smokeObject.AddComponent<ParticleSystem>();
        // Five particles are made here, the count the smoke test expects after driving.
        smoke.Emit(5);
        smokeObject.AddComponent<SmokeMoving>();

        GameObject coalObject = Make("coal", 0f, 0f);
        coal = coalObject.AddComponent<button>();
        coal.prilozeni_do_kontle = new AudioClip("coal", 1f);
        // coal.audio finds this, the coal object's only AudioSource, which State and the tests
        // read.
        coalObject.AddComponent<AudioSource>().clip = coal.prilozeni_do_kontle;
        coal.closeWindow = Make("quit prompt", 0f, 0f);
        // The quit prompt starts inactive, so GameObject.Find cannot reach it and State shows it
        // hidden until something activates it.
        coal.closeWindow.SetActive(false);
        coal.googleAnalytics = analytics;

        // The camera comes after the train, so it follows the train's position of the same frame.
        GameObject cameraObject = Make("camera", 6f, 0f, null, "MainCamera");
        camera = cameraObject.AddComponent<Camera>();
        CameraFollow follow = cameraObject.AddComponent<CameraFollow>();
        follow.target = trainObject.transform;
        follow.xOffset = 6f;
        // At orthographic size 5 and 1600 by 900 pixels the camera's half width is 5 × 1600 / 900
        // ≈ 8.89. This puts the trigger box on the left screen border, and it moves with the
        // camera.
        GameObject edge = Make("left edge", -8.89f, -3f, cameraObject.transform);
        Box(edge, 0.2f, 2f).isTrigger = true;
        edge.AddComponent<ScrollScript>();
        // Four 1.4-wide pieces at x = -1, 0.4, 1.8 and 3.2 lie edge to edge at y = -3, the height
        // of the edge box, so the edge overlaps them in turn as the camera advances.
        pieces = Enumerable.Range(0, 4).Select(i => Make("piece" + (i + 1), -1f + 1.4f * i, -3f, null, "Scenery")).ToArray();
        Array.ForEach(pieces, piece => Box(piece, 1.4f, 1f));

        for (int n = 1; n <= 6; n++)
        {
            sceneries[n - 1] = Make("scenery" + n, 0f, 0f);
            Make("ground" + n + "-1", 4f, -2f, sceneries[n - 1].transform);
            Make("ground" + n + "-2", 31.3f, -2f, sceneries[n - 1].transform);
        }
        // As a child of the camera at (6, 3), the future control keeps the same place on screen
        // however far the train goes.
        GameObject futureObject = Make("future", 6f, 3f, cameraObject.transform, "future");
        Box(futureObject, 2f, 2f);
        futureObject.AddComponent<Renderer>();
        future = futureObject.AddComponent<tothefuture>();
        future.animator = futureObject.AddComponent<Animator>();
        future.fullcharge = futureObject.AddComponent<AudioSource>();
        future.fullcharge.clip = new AudioClip("fullcharge", 2f);
        future.googleAnalytics = analytics;
        toggle = Make("background toggle", 0f, 0f).AddComponent<activatebackground>();
        // The future control and the background toggle hold the same six objects, so a change made
        // by either is seen by both.
        future.scenery1 = toggle.background001 = sceneries[0];
        future.scenery2 = toggle.background002 = sceneries[1];
        future.scenery3 = toggle.background003 = sceneries[2];
        future.scenery4 = toggle.background004 = sceneries[3];
        future.scenery5 = toggle.background005 = sceneries[4];
        future.scenery6 = toggle.background006 = sceneries[5];

        backgrounds = new[] { Make("background A", 0f, 0f), Make("background B", 30f, 0f) };
        Make("backgrounds", 0f, 0f).AddComponent<ScrollScript2>().backgrounds = backgrounds;
        runnerBody = Make("runner", 0f, -1f).AddComponent<Rigidbody2D>();
        runnerBody.gameObject.AddComponent<runner>();
        speedText = Make("speed", 0f, 0f).AddComponent<Text>();
        speedText.gameObject.AddComponent<showspeed>().highScoreText = speedText;
        train.fuelImage = Make("fuel gauge", 0f, 0f).AddComponent<Image>();
        scriptTexttest preview = Make("bubble", 0f, 0f).AddComponent<scriptTexttest>();
        preview.bubble = preview.gameObject;
        bubbleText = preview.bubbleText = preview.gameObject.AddComponent<Text>();

        clicks = new Dictionary<string, Action>
        {
            { "fuel", coal.PressBla }, { "no", coal.ClosePressedNo }, { "yes", coal.ClosePressedYes },
            { "studio", coal.PressedNorsaVan }, { "background", toggle.background1 },
        };
        // One frame is stepped before returning, so every behaviour has had Start and a first
        // Update before Program prints the bubble text and the first state.
        Engine.Step(Frame);
    }

    /// <summary>
    /// The parent is set before the local position, so (x, y) is relative to the parent, or world
    /// coordinates when there is none.
    /// </summary>
    static GameObject Make(string name, float x, float y, Transform parent = null, string tag = "Untagged")
    {
        GameObject made = new GameObject(name) { tag = tag };
        made.transform.parent = parent;
        made.transform.localPosition = new Vector3(x, y, 0f);
        return made;
    }

    static Collider2D Box(GameObject on, float width, float height)
    {
        Collider2D box = on.AddComponent<Collider2D>();
        box.size = new Vector2(width, height);
        return box;
    }

    /// <summary>Plays one command and prints the state after it, or the usage for anything else.</summary>
    public void Run(string line)
    {
        // The line is split into at most two trimmed parts: "tap quit prompt" gives the verb "tap"
        // and the argument "quit prompt". An empty line gives no words and a null verb, which ends
        // in the usage.
        string[] words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        string verb = words.FirstOrDefault(), argument = words.Skip(1).FirstOrDefault() ?? "";
        // Find sees only objects active in the hierarchy, so a tap on an inactive or unknown name
        // leaves target null and falls through to the usage.
        GameObject target = verb == "tap" ? GameObject.Find(argument) : null;
        // A negative or unparsable time matches none of the later branches either, so it also
        // prints the usage.
        if (verb == "wait" && float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds) && seconds >= 0f)
        {
            // The loop stops early once Application.Quit sets Engine.quit.
            for (int frame = 0; frame < Math.Round(seconds / Frame) && !Engine.quit; frame++)
            {
                Engine.Step(Frame);
            }
        }
        else if (target != null)
        {
            // The press point is the target's screen position, taken from the camera before the
            // frame moves anything.
            Engine.Step(Frame, null, camera.WorldToScreenPoint(target.transform.position));
        }
        else if (verb == "escape" && argument == "")
        {
            // Escape is held for this single frame only, since the next step clears it.
            Engine.Step(Frame, KeyCode.Escape);
        }
        else if (verb == "click" && clicks.ContainsKey(argument))
        {
            clicks[argument]();
        }
        else
        {
            Console.WriteLine(Usage);
            return;
        }
        Console.WriteLine(State());
    }

    public string State()
    {
        // The order here is the order of the clip names in the printed sounds list.
        AudioSource[] sources = { train.startStopSoundSource, train.driveSoundSource, train.hornSoundSource, whistle.pistalka, coal.audio, future.fullcharge };
        return string.Format(CultureInfo.InvariantCulture,
            "speed {0} | fuel {1:0.00} | gauge {2:0.000} | train x {3:0.00} | camera x {4:0.00} | paused {5}, timeScale {6} | prompt {7} | future {8} | sounds [{9}] | scenery {10} | backgrounds x {11} | Scenery x {12} | runner x {13:0.00} | smoke rate {14:0.0}",
            speedText.text, train.Fuel, train.fuelImage.fillAmount, train.transform.position.x, camera.transform.position.x,
            train.IsGamePaused(), Time.timeScale, Shown(coal.closeWindow.activeSelf), Shown(future.rend.enabled),
            string.Join(" ", sources.Where(s => s.isPlaying).Select(s => s.clip.name)),
            string.Join(" ", Enumerable.Range(1, 6).Where(n => sceneries[n - 1].activeSelf)),
            Positions(backgrounds), Positions(pieces), runnerBody.transform.position.x, smoke.emissionRate);
    }

    static string Shown(bool shown) => shown ? "shown" : "hidden";

    /// <summary>
    /// The invariant culture and two decimals make the printed x values read the same in any
    /// locale.
    /// </summary>
    static string Positions(GameObject[] objects) =>
        string.Join(" ", objects.Select(o => o.transform.position.x.ToString("0.00", CultureInfo.InvariantCulture)));
}
