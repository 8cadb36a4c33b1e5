// Each job of the scripts, run as the game joins them: the example's scenes, loaded through
// SceneManager, with keys held and buttons clicked between frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

// The engine is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// Runs once, before any test, so the scenes are added before the first Load.
    /// </summary>
    static GameTests()
    {
        Scenes.Add();
    }

    static void Load(string scene, int seed = 0)
    {
        // Seeding before the load makes the scene's random rolls repeat from run to run, so every
        // test sees the same spawns for the same seed.
        Random.InitState(seed);
        Engine.Hold();
        SceneManager.LoadScene(scene);
        // A loaded scene only becomes active on the next frame, so this frame has to pass before
        // Find can see the scene's objects.
        Engine.Frame();
    }

    static void Run(int frames, params KeyCode[] keys)
    {
        // The keys are set once and stay the same for all the frames, so Run(30, RightArrow) means
        // thirty frames with the arrow down.
        Engine.Hold(keys);
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame();
        }
    }

    static void Until(Func<bool> done)
    {
        Engine.Hold();
        // The 1500-frame cap turns a condition that never comes true into a failed assertion
        // instead of a hung test.
        for (int i = 0; i < 1500 && !done(); i++)
        {
            Engine.Frame();
        }
        Assert.True(done());
    }

    static GameObject Find(string name) => GameObject.Find(name);
    static Vector3 At(string name) => Find(name).transform.position;
    /// <summary>
    /// This looks through all live Transforms rather than using GameObject.Find, so it returns
    /// every object with the name, such as every bullet clone, not just the first.
    /// </summary>
    static IEnumerable<Transform> All(string name) => Object.FindObjectsOfType<Transform>().Where(t => t.gameObject.name == name);
    static int Count(string name) => All(name).Count();
    static PlayerShipController Ship => Find("Player").GetComponent<PlayerShipController>();
    static string Score => Find("ScoreText").GetComponent<TextMeshProUGUI>().text;

    /// <summary>
    /// The default tolerance is 0.02, so Near(4f, x) accepts any x from 3.98 to 4.02.
    /// </summary>
    static void Near(float expected, float actual, float within = 0.02f)
    {
        Assert.InRange(actual, expected - within, expected + within);
    }

    // Out of every ship's and bullet's way, below the bottom boundary.
    static void Park()
    {
        // After game over the Player object is gone and Find returns null, so this check keeps
        // Park from throwing.
        if (Find("Player") != null)
        {
            Find("Player").transform.position = new Vector3(0f, -9f, 0f);
        }
    }

    // Puts the player on the first object of that name, once there is one, for a frame.
    static void Touch(string name)
    {
        // The player stays on the object for exactly one frame to make the contact, then is parked
        // so no later frame touches it again.
        Until(() => Find(name) != null);
        Find("Player").transform.position = At(name);
        Run(1);
        Park();
    }

    // Fires from below the target and waits until it is gone.
    static void Shoot(GameObject target)
    {
        // Three units straight below the target, the shot only has to fly up to reach it.
        Find("Player").transform.position = target.transform.position + new Vector3(0f, -3f, 0f);
        Run(1, KeyCode.Space);
        // The test waits until the target's Transform is no longer among the live ones, rather
        // than testing the object for null.
        Until(() => !Object.FindObjectsOfType<Transform>().Contains(target.transform));
        Park();
    }

    static GameObject Spawned(string name)
    {
        Until(() => Find(name) != null);
        return Find(name);
    }

    static bool Quits(Action click)
    {
        bool quit = false;
        Action quitting = () => quit = true;
        // The handler is removed again right after the click, so it cannot flip a flag or stay
        // attached in a later test.
        Application.quitting += quitting;
        click();
        Application.quitting -= quitting;
        return quit;
    }

    static Vector3 Bezier(float t, Vector3 a, Vector3 b, Vector3 c, Vector3 d)
    {
        float u = 1f - t;
        // This is the cubic Bézier in Bernstein form: t = 0 gives a, t = 1 gives d, and t = 0.5
        // gives (a + 3b + 3c + d) / 8.
        return u * u * u * a + 3f * u * u * t * b + 3f * u * t * t * c + t * t * t * d;
    }

    [Fact]
    public void BackgroundScrollsDownAndSnapsBack()
    {
        Load("EnemySpawnTest");
        float start = At("Background").y;
        Run(60);
        // Sixty frames move the background down 2 units, which is 1/30 of a unit each frame.
        Near(start - 2f, At("Background").y);
        // At y = -10.79 the background is past its reset point, and one frame later it must be
        // back at the origin, with x set to 0 as well.
        Find("Background").transform.position = new Vector3(3f, -10.79f, 0f);
        Run(1);
        Assert.Equal((0f, 0f), (At("Background").x, At("Background").y));
    }

    [Fact]
    public void ArrowsMoveTheShipAndStopAtTheBounds()
    {
        Load("EnemySpawnTest");
        // Over 30 frames the ship must move +4 in x and from -3 to 1 in y, so it moves about 0.133
        // units a frame on each axis.
        Run(30, KeyCode.RightArrow, KeyCode.UpArrow);
        Near(4f, At("Player").x);
        Near(1f, At("Player").y);
        Run(30, KeyCode.LeftArrow, KeyCode.DownArrow);
        Near(0f, At("Player").x);
        Near(-3f, At("Player").y);
        Find("Player").transform.position = new Vector3(9.95f, 4.25f, 0f);
        Run(30, KeyCode.RightArrow, KeyCode.UpArrow);
        // Starting 0.05 inside the bound, the ship may pass 10 by at most one step of about 0.133,
        // so the range is 10 to 10.14.
        Assert.InRange(At("Player").x, 10f, 10.14f);
        Assert.InRange(At("Player").y, 4.3f, 4.44f);
        Find("Player").transform.position = new Vector3(-9.95f, -4.25f, 0f);
        Run(30, KeyCode.LeftArrow, KeyCode.DownArrow);
        Assert.InRange(At("Player").x, -10.14f, -10f);
        Assert.InRange(At("Player").y, -4.44f, -4.3f);
    }

    [Fact]
    public void SpaceFiresOneBulletAPressThatFliesUpAndExpires()
    {
        Load("EnemySpawnTest");
        Run(1, KeyCode.Space);
        Assert.Equal(At("BulletSpawn"), At("Bullet(Clone)"));
        Run(30);
        // The bullet climbs 7.5 units in 30 frames, which is 0.25 a frame.
        Near(At("BulletSpawn").y + 7.5f, At("Bullet(Clone)").y);
        Run(30, KeyCode.Space);
        // Space was held for all 30 of these frames, yet only one more bullet appeared, so holding
        // the key fires once per press.
        Assert.Equal(2, Count("Bullet(Clone)"));
        // By now the first bullet is 245 frames old and the second 215, and both must be gone.
        Run(185);
        Assert.Equal(0, Count("Bullet(Clone)"));
    }

    [Fact]
    public void HitsCostHealthAndHeartsAndHealthPickupsGiveItBack()
    {
        Load("LevelOne");
        // The seed is set again after the level loads so that the drop roll of the shot ship is
        // fixed and the drop is a health pickup.
        Random.InitState(4);
        Shoot(Spawned("EnemyShip1DR(Clone)"));
        Touch("PowerUpHealth(Clone)");
        Assert.Equal(3, Ship.health);
        // At full health of 3, touching the health pickup leaves both health and the pickup as
        // they were.
        Assert.Equal(1, Count("PowerUpHealth(Clone)"));

        Until(() => Find("EnemyBullet(Clone)") != null);
        Run(30);
        // Running 30 more frames first lets the enemy bullet move away from its ship, so the touch
        // hits the bullet and not the ship.
        Touch("EnemyBullet(Clone)");
        Assert.Equal(2, Ship.health);
        Assert.Equal(0, Count("EnemyBullet(Clone)"));
        Assert.Null(Find("Heart3"));
        Touch("EnemyShip1DL(Clone)");
        Assert.Equal(1, Ship.health);
        Assert.Equal(0, Count("EnemyShip1DL(Clone)"));
        Assert.Null(Find("Heart2"));

        Random.InitState(4);
        Shoot(Spawned("EnemySpreadshotLR(Clone)"));
        Touch("PowerUpHealth(Clone)");
        Assert.Equal(2, Ship.health);
        // At health 1 the pickup is used up, health rises to 2, and Heart2 shows again.
        Assert.Equal(0, Count("PowerUpHealth(Clone)"));
        Assert.NotNull(Find("Heart2"));
    }

    [Fact]
    public void NoHealthShowsGameOverWhosePlayAgainRestartsAndCloseGameQuits()
    {
        Load("LevelOne");
        // Each touch costs one point, so after two touches health is 1 and only Heart1 remains.
        Touch("EnemyShip1DR(Clone)");
        Touch("EnemyShip1DL(Clone)");
        Assert.NotNull(Find("Heart1"));
        Assert.Null(Find("GameOverPanel"));
        Touch("EnemyKamikaze(Clone)");
        Assert.Null(Find("Player"));
        Assert.Null(Find("Heart1"));
        var panel = Find("GameOverPanel").GetComponent<GameOverMenuController>();

        // CloseGame is tried first, since after PlayAgain the panel belongs to the scene that is
        // unloaded.
        Assert.True(Quits(panel.CloseGame));
        // The score is set to 100 before the restart so the assertion can show that PlayAgain puts
        // it back to 0.
        UserInterfaceController.score = 100;
        panel.PlayAgain();
        Run(1);
        Assert.Equal("EnemySpawnTest", SceneManager.GetActiveScene().name);
        Assert.Equal(new Vector3(0f, -3f, 0f), At("Player"));
        Assert.Equal("Score: 0", Score);
    }

    [Fact]
    public void DronePickupShowsDronesThatFireWithTheShipUntilThePowerupEnds()
    {
        Load("LevelOne");
        Random.InitState(6);
        Shoot(Spawned("EnemyShip1DR(Clone)"));
        Touch("PowerUpDrones(Clone)");
        Run(1);
        Assert.Equal(At("Drone1Spawn"), At("Drone1"));
        Assert.Equal(At("Drone2Spawn"), At("Drone2"));
        int picked = Time.frameCount;
        Run(1, KeyCode.Space);
        // One press makes three bullets: one from the ship and one from each drone.
        Assert.Equal(3, Count("Bullet(Clone)"));

        Random.InitState(2);
        Shoot(Spawned("EnemySpreadshotLR(Clone)"));
        Touch("PowerUpSpreadshot(Clone)");
        // A second pickup touched while the drone powerup runs is left lying there.
        Assert.Equal(1, Count("PowerUpSpreadshot(Clone)"));
        Until(() => Find("Drone1") == null);
        // The drones last about 600 frames from the pickup; the 2-frame margin allows for the
        // frames spent between pickup and check.
        Assert.InRange(Time.frameCount - picked, 598, 602);
        Assert.Null(Find("Drone2"));
    }

    [Fact]
    public void SpreadshotFiresThreeAndOtherPickupsWaitWhileAPowerupRuns()
    {
        Load("LevelOne");
        Random.InitState(2);
        Shoot(Spawned("EnemyShip1DR(Clone)"));
        Touch("PowerUpSpreadshot(Clone)");
        Run(1, KeyCode.Space);
        Assert.Equal(1, Count("Bullet(Clone)"));
        Assert.Equal(1, Count("SpreadshotBulletOne(Clone)"));
        Assert.Equal(1, Count("SpreadshotBulletTwo(Clone)"));

        Random.InitState(6);
        Shoot(Spawned("EnemySpreadshotLR(Clone)"));
        Touch("PowerUpDrones(Clone)");
        Assert.Equal(1, Count("PowerUpDrones(Clone)"));
        Assert.Null(Find("Drone1"));
    }

    [Fact]
    public void EnemyShipFiresEveryFireDelayAndItsBulletsFlyDown()
    {
        Load("LevelOne");
        Spawned("EnemyShip1DR(Clone)");
        int fired = Time.frameCount;
        Transform bullet = Spawned("EnemyBullet(Clone)").transform;
        Vector3 start = bullet.position;
        // The first enemy bullet comes about 90 frames after the ship appears.
        Assert.InRange(Time.frameCount - fired, 88, 92);
        Run(30);
        Near(start.x, bullet.position.x);
        Near(start.y - 3f, bullet.position.y);
        // The bullet was first seen 30 frames ago, so the next one is measured from then and must
        // also come about 90 frames later.
        fired = Time.frameCount - 30;
        Until(() => All("EnemyBullet(Clone)").Any(t => t != bullet));
        Assert.InRange(Time.frameCount - fired, 88, 92);
    }

    [Fact]
    public void SpreadShipFiresThreeBulletsFromItsOwnSpawnPoints()
    {
        Load("LevelOne");
        GameObject ship = Spawned("EnemySpreadshotLR(Clone)");
        int spawned = Time.frameCount;
        Transform left = Spawned("EnemyBulletLeft(Clone)").transform;
        Assert.InRange(Time.frameCount - spawned, 88, 92);
        Vector3 at = ship.transform.position;
        Assert.NotEqual(0f, at.x);
        Assert.Equal(at + new Vector3(-0.5f, -0.8f, 0f), At("EnemyBulletLeft(Clone)"));
        Assert.Contains(at + new Vector3(0f, -0.8f, 0f), All("EnemyBullet(Clone)").Select(t => t.position));
        Assert.Equal(at + new Vector3(0.5f, -0.8f, 0f), At("EnemyBulletRight(Clone)"));
        Until(() => All("EnemyBulletLeft(Clone)").Any(t => t != left));
        // The second volley, at about 180 frames, is one 90-frame fire delay after the first
        // volley at about 90 frames.
        Assert.InRange(Time.frameCount - spawned, 178, 182);
    }

    [Fact]
    public void DownRightShipMovesAndScores25WhenShotButNothingAtTheBoundary()
    {
        Load("LevelOne");
        Vector3 start = Spawned("EnemyShip1DR(Clone)").transform.position;
        Run(31);
        // In 31 frames the ship moves +0.5 in x and -1 in y.
        Near(start.x + 0.5f, At("EnemyShip1DR(Clone)").x);
        Near(start.y - 1f, At("EnemyShip1DR(Clone)").y);
        Shoot(Find("EnemyShip1DR(Clone)"));
        Assert.Equal(0, Count("Bullet(Clone)"));
        Assert.Equal("Score: 25", Score);

        // With seed 14 the spawner's scene sends this ship, which is left alone to fly out the
        // bottom.
        Load("EnemySpawnTest", 14);
        GameObject ship = Spawned("EnemyShip1DR(Clone)");
        Until(() => Find("EnemyShip1DR(Clone)") == null);
        // The ship is removed just below y = -6, and because nobody shot it the score stays at 0.
        Assert.InRange(ship.transform.position.y, -6.1f, -6f);
        Assert.Equal("Score: 0", Score);
    }

    [Fact]
    public void DownLeftAndKamikazeShipsMove()
    {
        Load("LevelOne");
        Vector3 start = Spawned("EnemyShip1DL(Clone)").transform.position;
        Run(31);
        Near(start.x - 0.75f, At("EnemyShip1DL(Clone)").x);
        Near(start.y - 0.75f, At("EnemyShip1DL(Clone)").y);
        start = Spawned("EnemyKamikaze(Clone)").transform.position;
        Run(31);
        Near(start.x, At("EnemyKamikaze(Clone)").x);
        Near(start.y - 1.5f, At("EnemyKamikaze(Clone)").y);
    }

    [Fact]
    public void LeftRightShipGoesBetweenPointAAndPointBAndScores50()
    {
        Load("EnemySpawnTest", 9);
        Park();
        GameObject ship = Spawned("EnemyShip1LR(Clone)");
        // Both extremes start at 0, so the ship's swing has to go past 0 on both sides to move
        // them.
        float least = 0f, most = 0f;
        for (int i = 0; i < 480; i++)
        {
            Engine.Frame();
            least = Math.Min(least, ship.transform.position.x);
            most = Math.Max(most, ship.transform.position.x);
        }
        // The ship turns within 0.1 past x = 7 and x = -7.
        Assert.InRange(most, 7f, 7.1f);
        Assert.InRange(least, -7.1f, -7f);
        Shoot(ship);
        Assert.Equal("Score: 50", Score);
    }

    [Fact]
    public void ShotShipsDropAPowerupAtTheirPlaceOnTheSeededRoll()
    {
        Load("LevelOne");
        Random.InitState(6);
        GameObject ship = Spawned("EnemyShip1DR(Clone)");
        Shoot(ship);
        Assert.Equal(ship.transform.position, At("PowerUpDrones(Clone)"));

        // Seed 1 gives a roll with no drop, so none of the three pickup kinds is left behind.
        Random.InitState(1);
        Shoot(Spawned("EnemySpreadshotLR(Clone)"));
        Assert.Equal(0, Count("PowerUpDrones(Clone)") + Count("PowerUpHealth(Clone)") + Count("PowerUpSpreadshot(Clone)"));
    }

    [Fact]
    public void PickupLeftAloneIsGoneAfterDestroyTime()
    {
        Load("LevelOne");
        Random.InitState(6);
        Shoot(Spawned("EnemyShip1DR(Clone)"));
        // The dropped pickup still exists after 175 frames and is gone by 185, so it lasts between
        // the two.
        Run(175);
        Assert.NotNull(Find("PowerUpDrones(Clone)"));
        Run(10);
        Assert.Null(Find("PowerUpDrones(Clone)"));
    }

    [Fact]
    public void SpawnerSendsAWaveEverySpawnDelayAndOneLeftRightShipAtMost()
    {
        Load("EnemySpawnTest");
        // No object tagged Enemy exists for the first 175 frames; the first wave, three kamikazes,
        // comes by frame 185.
        Run(175);
        Assert.Equal(0, Object.FindObjectsOfType<Transform>().Count(t => t.tag == "Enemy"));
        Run(10);
        Assert.Equal(3, Count("EnemyKamikaze(Clone)"));
        Run(170);
        Assert.Equal(0, Count("EnemySpreadshotLR(Clone)"));
        Run(10);
        Assert.Equal(1, Count("EnemySpreadshotLR(Clone)"));
        Run(360);
        Assert.Equal(6, Count("EnemyKamikaze(Clone)"));
        Assert.Equal(1, Count("EnemyShip1DL(Clone)"));
        // One slot holds either the spreadshot ship or the left-right ship, and never both at
        // once.
        Assert.Equal(1, Count("EnemySpreadshotLR(Clone)") + Count("EnemyShip1LR(Clone)"));
    }

    [Fact]
    public void LevelOneSpawnsEachWaveOnceAsItsTriggerPassesThePlayer()
    {
        Load("LevelOne");
        Spawned("EnemyShip1DR(Clone)");
        // When the first ship appears, Trigger1 has just reached the player's height, at most 0.06
        // below it, while Trigger2 is still above.
        Assert.InRange(At("Trigger1").y, At("Player").y - 0.06f, At("Player").y);
        Assert.True(At("Trigger2").y > At("Player").y);
        // Ten more seconds of frames must bring each later wave exactly once, with no repeats.
        Run(600);
        Assert.Equal(1, Count("EnemyShip1DL(Clone)"));
        Assert.Equal(3, Count("EnemyKamikaze(Clone)"));
        Assert.Equal(1, Count("EnemySpreadshotLR(Clone)"));
    }

    [Fact]
    public void ScoreTextShowsTheScoreAndShowMainMenuLoadsTheMenu()
    {
        Load("EnemySpawnTest");
        // The score is a static field, so setting it directly shows up in the text after the next
        // frame.
        UserInterfaceController.score = 7;
        Run(1);
        Assert.Equal("Score: 7", Score);
        Find("UI").GetComponent<UserInterfaceController>().ShowMainMenu();
        Run(1);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void MenuButtonsLoadTheirScenesAndCloseGameQuits()
    {
        Load("MainMenu");
        Find("MainMenu").GetComponent<MainMenuController>().ShowInstructions();
        Run(1);
        Assert.Equal("InstructionsPageOne", SceneManager.GetActiveScene().name);
        var menu = Find("InstructionsPageOne").GetComponent<MainMenuController>();
        menu.ShowMainMenu();
        Run(1);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        menu = Find("MainMenu").GetComponent<MainMenuController>();
        // Quits only records the quitting event, so the menu can still be used afterwards for
        // PlayGame.
        Assert.True(Quits(menu.CloseGame));
        menu.PlayGame();
        Run(1);
        Assert.Equal("EnemySpawnTest", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void LerpPointFollowsTheCubicCurve()
    {
        Load("Testing");
        Run(29);
        // After 29 frames the curve point is expected at t = 0.5, the midpoint of the curve
        // between A and D.
        Vector3 expected = Bezier(0.5f, At("A"), At("B"), At("C"), At("D"));
        Near(expected.x, At("ABCD").x);
        Near(expected.y, At("ABCD").y);
    }

    [Fact]
    public void SunArcsAboveTheLineAndRestsAtSunset()
    {
        Load("Testing");
        Run(60);
        Near(0f, At("Sun").x);
        // At 60 frames the sun is at the top of its arc, at (0, √10).
        Near((float)Math.Sqrt(10f), At("Sun").y);
        Run(90);
        Near(At("Sunset").x, At("Sun").x, 0.001f);
        Near(At("Sunset").y, At("Sun").y, 0.001f);
    }

    [Fact]
    public void RouteGizmosDrawSpheresOnTheCubicCurve()
    {
        var drawn = new StringWriter();
        TextWriter output = Console.Out;
        // Console output is captured only while the scene loads, so the sphere lines written
        // during that load can be checked.
        Console.SetOut(drawn);
        Load("Testing");
        // The original writer is put back so that later tests print normally.
        Console.SetOut(output);
        string[] spheres = drawn.ToString().Split('\n').Where(line => line.StartsWith("Gizmos.DrawSphere")).ToArray();
        // The spheres are expected at t = 0.05·i, which is 21 points from 0 to 1; the range also
        // accepts 20.
        Assert.InRange(spheres.Length, 20, 21);
        for (int i = 0; i < spheres.Length; i++)
        {
            // Splitting a line on spaces, brackets and commas, dropping the first word and the
            // empty pieces, leaves the numbers in order, with x and y first.
            float[] numbers = spheres[i].Split(' ', '(', ')', ',').Skip(1).Where(word => word != "").Select(float.Parse).ToArray();
            Vector3 expected = Bezier(0.05f * i, At("Control0"), At("Control1"), At("Control2"), At("Control3"));
            Near(expected.x, numbers[0], 0.01f);
            Near(expected.y, numbers[1], 0.01f);
        }
    }

    [Fact]
    public void MoverReachesItsEndPointAndStays()
    {
        Load("Testing");
        Run(60);
        Assert.Equal(At("EndPoint"), At("Mover"));
        Run(60);
        Assert.Equal(At("EndPoint"), At("Mover"));
    }

    [Fact]
    public void TempEnemyTurnsAtTheWallsAndFiresEvery1_5Seconds()
    {
        Load("Testing");
        var bullets = new HashSet<Transform>();
        float least = 0f, most = 0f;
        for (int i = 0; i < 480; i++)
        {
            Engine.Frame();
            // Bullets are gathered every frame into a set, so each one is counted once even if it
            // expires before the loop ends.
            bullets.UnionWith(All("EnemyBullet(Clone)"));
            least = Math.Min(least, At("TempEnemy").x);
            most = Math.Max(most, At("TempEnemy").x);
        }
        Assert.InRange(least, -7.1f, -7f);
        Assert.InRange(most, 7f, 7.1f);
        // Ending more than 1 unit left of the maximum shows the enemy turned back at the wall
        // instead of stopping there.
        Assert.True(At("TempEnemy").x < most - 1f);
        // Over the 480 frames the enemy fires exactly five bullets.
        Assert.Equal(5, bullets.Count);
    }
}
