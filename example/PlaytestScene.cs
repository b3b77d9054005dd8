// The "Playtest" scene, built in code in place of the engine's scene file: the objects, names and
// tags that the scripts look up, their public fields, and what each menu button runs.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the Playtest scene on every load: from Host's constructor and again whenever the scene is
/// loaded anew. It first empties the three lists that Host reads. It then makes the ship with its
/// Player and texts, the Sun, one orbiting body with a child zone for each row of planets, an icon
/// for each body and then the ship's, the camera, and the four menu buttons. Engine.Load calls
/// Awake only after this builder returns, so every object already exists when the first script
/// runs.
/// </summary>
public static class PlaytestScene
{
    // Camera distances and icon steps: every distance is scaleDistance times a power of zoomIncrement.
    private const int scaleDistance = 5;
    private const int zoomIncrement = 2;

    /// <summary>
    /// One row for each orbiting body, copied field by field onto its BodyOrbit below; only
    /// Saturn's orbit is elliptical, with eccentricity 0.5.
    /// </summary>
    private static readonly (string name, float semiMajorAxis, float rotationSpeed, float bodyScale, bool ellipticalOrbit, float eccentricity)[] planets =
    {
        ("Mercury", 30, 6, 1, false, 0),
        ("Venus", 55, 4, 1.8f, false, 0),
        ("Earth", 85, 3, 2, false, 0),
        ("Mars", 115, 2.4f, 2, false, 0),
        ("Jupiter", 170, 1.2f, 4, false, 0),
        ("Saturn", 240, 1.4f, 3.5f, true, 0.5f),
        ("Uranus", 300, 0.5f, 2.6f, false, 0),
        ("Neptune", 360, 0.4f, 2.5f, false, 0),
    };

    /// <summary>
    /// Filled as NewText, NewIcon and NewButton make objects, and read by Host.Screen and the
    /// tests.
    /// </summary>
    public static readonly List<Text> texts = new List<Text>();
    public static readonly List<IconInfo> icons = new List<IconInfo>();
    public static readonly Dictionary<string, (GameObject button, Action onClick)> buttons = new Dictionary<string, (GameObject, Action)>();

    public static void Build()
    {
        // Emptied first because Engine.Load clears the engine's objects but not these lists, and a
        // reload such as Retry runs Build again.
        texts.Clear();
        icons.Clear();
        buttons.Clear();

        GameObject ship = new GameObject("Ship") { tag = "Player" };
        ship.transform.position = new Vector3(15, -6, 0);
        // Rotating by -90 turns the ship's up from (0, 1) to (1, 0), so W thrusts along +x from
        // (15, -6).
        ship.transform.Rotate(0, 0, -90);
        ship.AddComponent<Rigidbody2D>();
        ship.AddComponent<CircleCollider2D>();
        Player player = ship.AddComponent<Player>();
        player.movementspeed = 5000;
        player.rotationspeed = 90;
        player.mercText = NewText("MercuryText");
        player.venusText = NewText("VenusText");
        player.earthText = NewText("EarthText");
        player.marsText = NewText("MarsText");
        player.jupiterText = NewText("JupiterText");
        player.saturnText = NewText("SaturnText");
        player.uranusText = NewText("UranusText");
        player.neptuneText = NewText("NeptuneText");
        player.victorytext = NewText("VictoryText");
        player.timeMultitxt = NewText("TimeMultitxt");

        // The Sun has no BodyOrbit and stays at the origin; its collider's world radius is 0.5 ×
        // 10 = 5.
        GameObject sun = new GameObject("Sun") { tag = "SystemBody" };
        sun.transform.localScale = new Vector3(10, 10, 1);
        sun.AddComponent<CircleCollider2D>();

        var bodies = new List<GameObject>();
        foreach (var planet in planets)
        {
            GameObject body = new GameObject(planet.name) { tag = "SystemBody" };
            body.AddComponent<CircleCollider2D>();
            BodyOrbit orbit = body.AddComponent<BodyOrbit>();
            orbit.semiMajorAxis = planet.semiMajorAxis;
            orbit.rotationSpeed = planet.rotationSpeed;
            orbit.bodyScale = planet.bodyScale;
            orbit.ellipticalOrbit = planet.ellipticalOrbit;
            orbit.eccentricity = planet.eccentricity;
            // A child, so its position follows the body's as it orbits; it carries its own
            // collider and QuestCollision.
            GameObject zone = new GameObject(planet.name + "Collision");
            zone.transform.parent = body.transform;
            zone.AddComponent<CircleCollider2D>();
            zone.AddComponent<QuestCollision>();
            bodies.Add(body);
        }

        // The ship's icon is made last: IconControl leaves the last icon to ShipControl.
        foreach (GameObject body in bodies) NewIcon(body);
        NewIcon(ship).gameObject.AddComponent<ShipControl>();
        new GameObject("IconControl").AddComponent<IconControl>();

        GameObject mainCamera = new GameObject("Main Camera") { tag = "MainCamera" };
        CameraControl cameraControl = mainCamera.AddComponent<CameraControl>();
        cameraControl.zoomIncrement = zoomIncrement;
        cameraControl.minCameraDistance = scaleDistance;
        // With scaleDistance 5 and zoomIncrement 2, the ship view starts at 5·2^3 = 40 within 5
        // and 320, and the system view at 5·2^8 = 1280 within 160 and 2560.
        cameraControl.cameraDistance = scaleDistance * 8;
        cameraControl.maxCameraDistance = scaleDistance * 64;
        cameraControl.minSystemDistance = scaleDistance * 32;
        cameraControl.systemDistance = scaleDistance * 256;
        cameraControl.maxSystemDistance = scaleDistance * 512;

        NewText("Controls").gameObject.AddComponent<Controls>();
        // Assigned to no field here; it is only made, named and listed.
        NewText("ZoomMultitxt");

        GameObject canvas = new GameObject("Canvas");
        // Buttons are laid out against this 800 by 400 size; the tests see Start at (400, 200),
        // Exit below it at (400, 150) and Feedback at (400, 100).
        canvas.AddComponent<RectTransform>().sizeDelta = new Vector2(800, 400);
        // Only Start shows at first; its action, like the others, runs inside one Engine.Frame,
        // after the Start calls and before the Updates.
        player.startButton = NewButton("Start", canvas, true, null, 1, 1, () => { player.Clicked(); player.Startgame(); });
        player.exitButton = NewButton("Exit", canvas, false, player.startButton, 0, 0, player.Exit);
        player.googleLink = NewButton("Feedback", canvas, false, null, 1, 0.5f, player.OpenChannel);
        player.retryButton = NewButton("Retry", canvas, false, null, 1, 1, () => { player.Clicked(); player.LoadScene(); });
    }

    private static Text NewText(string name)
    {
        Text text = new GameObject(name).AddComponent<Text>();
        texts.Add(text);
        return text;
    }

    private static IconInfo NewIcon(GameObject body)
    {
        GameObject icon = new GameObject(body.name + "Icon") { tag = "BodyIcon" };
        IconInfo info = icon.AddComponent<IconInfo>();
        info.planetRef = body;
        info.scaleMultiplier = 3;
        info.scaleDistance = scaleDistance;
        info.trailLength = 10;
        info.trailWidth = 1;
        icon.AddComponent<TrailRenderer>();
        icons.Add(info);
        return info;
    }

    // A button below target when there is one, else at the canvas's size times xScale and yScale.
    private static GameObject NewButton(string name, GameObject canvas, bool showing, GameObject target, float xScale, float yScale, Action onClick)
    {
        GameObject button = new GameObject(name);
        button.AddComponent<RectTransform>().parent = canvas.transform;
        UIPosition position = button.AddComponent<UIPosition>();
        // child is set exactly when a target is given, so only Exit is placed against another
        // button.
        position.child = target != null;
        position.parent = target;
        position.xScale = xScale;
        position.yScale = yScale;
        button.SetActive(showing);
        // Keyed by the name that Host's "click" looks up; a second button of the same name would
        // replace the first.
        buttons[name] = (button, onClick);
        return button;
    }
}
