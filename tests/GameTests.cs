/*
 * Plays the game through Host as typed lines would, and checks either single lines of the text
 * screen or objects looked up by name or tag. Each test starts with a new Host, which resets the
 * frame count and quit flag and rebuilds the scene. Frame counts stand for time at 0.02 seconds a
 * frame, so 50 frames is one second. Crash is the shared way to end a run by flying into the Sun.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's stand-in holds one scene at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    private static readonly string[] planets = { "Mercury", "Venus", "Earth", "Mars", "Jupiter", "Saturn", "Uranus", "Neptune" };

    private static string Line(string screen, string start) => screen.Split('\n').First(l => l.StartsWith(start));

    private static GameObject Ship => GameObject.Find("Ship");

    // From the start, the ship turns to face the Sun and flies into it.
    private static string Crash(Host host)
    {
        host.Run("click Start");
        // At the 90 degrees a second that the turning test shows, 88 frames turn the ship 158.4
        // degrees, so it faces 158.4 degrees from +x, close to the 158.2 of the line from (15, -6)
        // to the Sun.
        host.Run("A 88");
        return host.Run("W 40");
    }

    [Fact]
    public void StartHidesTheMenuPaintsThePlanetsAndTheCameraFollowsTheShip()
    {
        var host = new Host();
        host.Run("W 20");
        // The camera sits cameraDistance 40 back over the ship's starting point while the menu
        // shows.
        Assert.Equal(new Vector3(15, -6, -40), GameObject.FindGameObjectWithTag("MainCamera").transform.position);

        string screen = host.Run("click Start");
        Assert.Equal("Buttons: ", Line(screen, "Buttons"));
        foreach (string planet in planets)
            Assert.Equal($"{planet}Text: <color=#FFBB00>{planet}</color>", Line(screen, planet + "Text"));

        host.Run("W 20");
        Vector3 ship = Ship.transform.position, camera = GameObject.FindGameObjectWithTag("MainCamera").transform.position;
        // The camera moves in Update, before the ship's velocity moves it on in the same frame.
        Assert.Equal(ship.x - Ship.GetComponent<Rigidbody2D>().velocity.x * Time.deltaTime, camera.x, 0.01);
        Assert.Equal(ship.y, camera.y, 0.01);
        Assert.Equal(-40, camera.z);
    }

    [Fact]
    public void WThrustsAlongTheFacingSHalvesTheSpeedAndADTurn()
    {
        var host = new Host();
        host.Run("Equals");
        host.Run("W 10");
        Rigidbody2D body = Ship.GetComponent<Rigidbody2D>();
        // Ten frames at double time give 40 along +x, the way the -90 start rotation faces.
        Assert.Equal(40, body.velocity.x, 0.01);
        Assert.Equal(0, body.velocity.y, 0.01);

        host.Run("S");
        Assert.Equal(20, body.velocity.x, 0.01);

        // One second of A turns the heading 90 degrees, from 270 to 0; half a second of D turns it
        // 45 back, to 315.
        host.Run("A 50");
        Assert.Equal(0, Ship.transform.eulerAngles.z % 360, 0.01);
        host.Run("D 25");
        Assert.Equal(315, Ship.transform.eulerAngles.z, 0.01);
        host.Run("W 10");
        // At heading 315 up is (√0.5, √0.5), so ten more frames of W add 40·√0.5 to y.
        Assert.Equal(40 * Math.Sqrt(0.5), body.velocity.y, 0.01);
    }

    [Fact]
    public void EqualsDoublesTimeAndMinusHalvesItWithTheShipsSpeed()
    {
        var host = new Host();
        Assert.Equal("TimeMultitxt: Time Multiplier: 2x", Line(host.Run("Equals"), "TimeMultitxt"));
        host.Run("W 10");
        string screen = host.Run("Minus");
        Assert.Equal("TimeMultitxt: Time Multiplier: 1x", Line(screen, "TimeMultitxt"));
        Assert.Equal(20, Ship.GetComponent<Rigidbody2D>().velocity.x, 0.01);
    }

    [Fact]
    public void TimeStaysBetweenAQuarterAnd512()
    {
        var host = new Host();
        string screen = "";
        // Ten doublings from 1x would reach 1024; the multiplier stops at 512.
        for (int i = 0; i < 10; i++) screen = host.Run("Equals");
        Assert.Equal("TimeMultitxt: Time Multiplier: 512x", Line(screen, "TimeMultitxt"));

        host = new Host();
        host.Run("Minus");
        host.Run("Minus");
        host.Run("W 10");
        // A third Minus at 0.25x changes neither the text nor the speed: ten frames at 0.25x give
        // a quarter of the 20 that 1x gives.
        Assert.Equal("TimeMultitxt: Time Multiplier: 0.25x", Line(host.Run("Minus"), "TimeMultitxt"));
        Assert.Equal(5, Ship.GetComponent<Rigidbody2D>().velocity.x, 0.01);
    }

    [Fact]
    public void PlanetsOrbitTheSunAtTheirSpeedTimesTheTimeMultiplier()
    {
        var host = new Host();
        host.Run("50");
        // 50 frames at 1x and 50 at 2x make 1 + 2 = 3 seconds of orbit: 18 degrees for Mercury and
        // 0.042 radians for Saturn, whose x uses 240·√(1 − 0.5²).
        host.Run("Equals 50");
        // Mercury turns 6 degrees a second, Saturn (elliptical, eccentricity 0.5) 0.014 radians a second.
        Vector3 mercury = GameObject.Find("Mercury").transform.position;
        Assert.Equal(30 * Math.Cos(18 * Math.PI / 180), mercury.x, 0.01);
        Assert.Equal(30 * Math.Sin(18 * Math.PI / 180), mercury.y, 0.01);
        Vector3 saturn = GameObject.Find("Saturn").transform.position;
        Assert.Equal(240 * Math.Sqrt(0.75) * Math.Cos(0.042), saturn.x, 0.01);
        Assert.Equal(240 * Math.Sin(0.042), saturn.y, 0.01);
        Assert.Equal(4, GameObject.Find("Jupiter").transform.localScale.x);
    }

    [Fact]
    public void SpaceMovesTheCameraToTheSun()
    {
        var host = new Host();
        host.Run("click Start");
        host.Run("Space");
        Assert.Equal(new Vector3(0, 0, -1280), GameObject.FindGameObjectWithTag("MainCamera").transform.position);
        // One frame without Space puts the camera back on the ship, so the system view lasts only
        // while Space is held.
        host.Run("1");
        Assert.Equal(new Vector3(15, -6, -40), GameObject.FindGameObjectWithTag("MainCamera").transform.position);
    }

    [Fact]
    public void TheWheelZoomsTheActiveDistance()
    {
        var host = new Host();
        host.Run("click Start");
        Assert.Equal("ZoomMultitxt: Zoom Multiplier: 20x", Line(host.Run("ScrollUp"), "ZoomMultitxt"));
        host.Run("1");
        Assert.Equal(-20, GameObject.FindGameObjectWithTag("MainCamera").transform.position.z);
        // With Space held the wheel steps the system distance instead, from 1280 to 2560, and the
        // next frame without Space shows the ship distance again.
        Assert.Equal("ZoomMultitxt: Zoom Multiplier: 2560x", Line(host.Run("Space ScrollDown"), "ZoomMultitxt"));
        Assert.Equal("ZoomMultitxt: Zoom Multiplier: 20x", Line(host.Run("1"), "ZoomMultitxt"));
    }

    [Fact]
    public void ZoomStaysWithinItsLimits()
    {
        var host = new Host();
        host.Run("click Start");
        string[] expected = { "20x", "10x", "5x", "5x" };
        // 40 steps down to 20, 10 and 5, then stays at the lower limit 5.
        foreach (string zoom in expected) Assert.EndsWith(zoom, Line(host.Run("ScrollUp"), "ZoomMultitxt"));
        string screen = "";
        for (int i = 0; i < 8; i++) screen = host.Run("ScrollDown");
        // From 5, eight steps climb through 10, 20, 40, 80, 160 and 320, and the last two stay at
        // the limit 320.
        Assert.EndsWith(" 320x", Line(screen, "ZoomMultitxt"));
        for (int i = 0; i < 5; i++) screen = host.Run("Space ScrollDown");
        Assert.EndsWith(" 2560x", Line(screen, "ZoomMultitxt"));
        for (int i = 0; i < 6; i++) screen = host.Run("Space ScrollUp");
        // From 2560, six steps down reach 1280, 640, 320 and 160, where the last two stay.
        Assert.EndsWith(" 160x", Line(screen, "ZoomMultitxt"));
    }

    [Fact]
    public void TheControlsHintTurnsGreenAndGoesOnceAllAreUsed()
    {
        var host = new Host();
        host.Run("click Start");
        string hint = Line(host.Run("W"), "Controls");
        Assert.Contains("<color=#009B00>W</color>", hint);
        Assert.Contains("<color=#FFBB00>S</color>", hint);
        foreach (string key in new[] { "S", "A", "D", "Equals", "Minus", "Space", "ScrollUp" })
            Assert.NotEqual("Controls: ", Line(host.Run(key), "Controls"));
        Assert.Equal("Controls: ", Line(host.Run("ScrollDown"), "Controls"));
    }

    [Fact]
    public void IconsFollowSpinAndScaleWithTheirBodies()
    {
        var host = new Host();
        host.Run("click Start");
        host.Run("A 10");
        host.Run("Equals 5");
        host.Run("ScrollUp");
        host.Run("1");
        foreach (IconInfo icon in PlaytestScene.icons)
        {
            Transform body = icon.planetRef.transform;
            Assert.Equal(body.position, icon.transform.position);
            Assert.Equal(5, icon.GetComponent<TrailRenderer>().time);
        }
        Assert.Equal(GameObject.Find("Mercury").transform.eulerAngles.z, GameObject.Find("MercuryIcon").transform.eulerAngles.z, 0.01);
        // Ten frames of A turn the ship 18 degrees, from 270 to 288, and its icon takes that
        // heading.
        Assert.Equal(288, GameObject.Find("ShipIcon").transform.eulerAngles.z, 0.01);
        // At distance 20, four times scaleDistance, the step is 0.3.
        Assert.Equal(4 * 3 * 0.3, GameObject.Find("JupiterIcon").transform.localScale.x, 0.01);
        // The ship's icon comes to scaleMultiplier 3 × 0.3 = 0.9, where Jupiter's above is
        // bodyScale 4 × 3 × 0.3 = 3.6.
        Assert.Equal(3 * 0.3, GameObject.Find("ShipIcon").transform.localScale.x, 0.01);
    }

    [Fact]
    public void VisitingEveryPlanetWins()
    {
        var host = new Host();
        host.Run("click Start");
        host.Run("W 50");
        // Fifty frames of thrust and then 150 frames of coasting take the ship to every planet,
        // after which all eight names are green.
        string screen = host.Run("150");
        foreach (string planet in planets)
            Assert.Equal($"{planet}Text: <color=#009B00>{planet}</color>", Line(screen, planet + "Text"));
        Assert.StartsWith("VictoryText: You win!", Line(screen, "VictoryText"));
        Assert.Equal("Buttons: Start (400, 200), Exit (400, 150), Feedback (400, 100)", Line(screen, "Buttons"));
    }

    [Fact]
    public void NothingCountsBeforeTheStart()
    {
        var host = new Host();
        host.Run("W 50");
        host.Run("150");
        // The same flight before Start leaves every planet unvisited and no victory text.
        string screen = host.Run("click Start");
        Assert.Equal("MercuryText: <color=#FFBB00>Mercury</color>", Line(screen, "MercuryText"));
        Assert.Equal("VictoryText: ", Line(host.Run("1"), "VictoryText"));

        host = new Host();
        host.Run("A 88");
        host.Run("W 40");
        Assert.NotNull(Ship);
    }

    [Fact]
    public void TouchingABodyCrashesAndTheMenuIsPlacedOnTheCanvas()
    {
        string screen = Crash(new Host());
        Assert.StartsWith("VictoryText: You crashed!", Line(screen, "VictoryText"));
        // Once crashed, the ship is no longer an active object, and Retry takes Start's place at
        // (400, 200).
        Assert.Null(Ship);
        Assert.Equal("Buttons: Exit (400, 150), Feedback (400, 100), Retry (400, 200)", Line(screen, "Buttons"));
    }

    [Fact]
    public void RetryLoadsTheSceneAnew()
    {
        var host = new Host();
        Crash(host);
        // Retry's action sets the scene to load, and Engine.Load rebuilds it at the end of that
        // same frame, so the new Player has not started.
        host.Run("click Retry");
        Assert.False(Ship.GetComponent<Player>().started);
        string screen = host.Run("1");
        Assert.Equal("VictoryText: ", Line(screen, "VictoryText"));
        Assert.Equal("Buttons: Start (400, 200)", Line(screen, "Buttons"));
        Assert.Equal(new Vector3(15, -6, 0), Ship.transform.position);
    }

    [Fact]
    public void EscapeOrTheExitButtonQuits()
    {
        var host = new Host();
        // Exit is hidden before a crash, so Host answers that it is not showing and nothing quits;
        // Escape quits directly.
        host.Run("click Exit");
        Assert.False(Application.hasQuit);
        Assert.EndsWith("The game has quit.\n", host.Run("Escape"));

        host = new Host();
        Crash(host);
        host.Run("click Exit");
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void FeedbackOpensTheFormAndIsAskedForAfterFiveMinutes()
    {
        var host = new Host();
        Crash(host);
        var output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        // The stub's OpenURL writes to Console.Out, so the output is caught there, and the old
        // writer is put back even if the click throws.
        try { host.Run("click Feedback"); }
        finally { Console.SetOut(console); }
        Assert.Contains("https://feedback.example/form", output.ToString());

        host = new Host();
        host.Run("click Start");
        // The Start click is frame 1, so 14990 more frames reach frame 14991, 299.82 seconds,
        // still under five minutes; ten more reach 300.02 seconds.
        Assert.Equal("VictoryText: ", Line(host.Run("14990"), "VictoryText"));
        string screen = host.Run("10");
        Assert.StartsWith("VictoryText: Hello! You have been playing for 5 minutes", Line(screen, "VictoryText"));
        Assert.Equal("Buttons: Feedback (400, 100)", Line(host.Run("1"), "Buttons"));
    }
}
