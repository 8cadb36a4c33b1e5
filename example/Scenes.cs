// The game's scenes, built in code as the editor's scene files would hold them, and added to the
// build settings of the stand-in for the engine. The example and the tests start from here.
using System.Reflection;
using TMPro;
using UnityEngine;

/// <summary>
/// Each builder runs inside Engine.Frame after the previous scene's objects are cleared, so every
/// object that Make creates belongs to the new scene.
/// </summary>
public static class Scenes
{
    public static void Add()
    {
        // Both menu scenes hold a single object with a MainMenuController, whose public methods
        // are the buttons that input lines can press.
        Engine.AddScene("MainMenu", () => Make("MainMenu", 0f, 0f).AddComponent<MainMenuController>());
        Engine.AddScene("InstructionsPageOne", () => Make("InstructionsPageOne", 0f, 0f).AddComponent<MainMenuController>());
        Engine.AddScene("EnemySpawnTest", EnemySpawnTest);
        Engine.AddScene("LevelOne", LevelOne);
        Engine.AddScene("Testing", Testing);
    }

    // The enemy prefabs that a scene's spawner is handed.
    class Enemies
    {
        /// <summary>
        /// Game fills all five; downLeft and kamikaze get no powerup drops.
        /// </summary>
        public GameObject downRight, downLeft, leftRight, kamikaze, spreadshotLR;
    }

    static void EnemySpawnTest()
    {
        var spawner = Make("EnemySpawner", 0f, 0f).AddComponent<EnemySpawnController>();
        // Game hands this spawner its seven spawn points by field name, so the spawner's class
        // must declare enemySpawn1 to enemySpawn7.
        Enemies enemies = Game(spawner);
        spawner.enemyType1DownRight = enemies.downRight;
        spawner.enemyType1DownLeft = enemies.downLeft;
        spawner.enemyType1LeftRight = enemies.leftRight;
        spawner.enemyKamikaze = enemies.kamikaze;
        spawner.enemySpreadshotLR = enemies.spreadshotLR;
        // At 60 frames a second, a delay of 3 is 180 frames.
        spawner.spawnDelay = 3f;
    }

    static void LevelOne()
    {
        var level = Make("LevelOneSpawner", 0f, 0f).AddComponent<LevelOneSpawning>();
        Enemies enemies = Game(level);
        level.enemyType1DR = enemies.downRight;
        level.enemyType1DL = enemies.downLeft;
        level.enemyKamikaze = enemies.kamikaze;
        level.enemySpreadshotLR = enemies.spreadshotLR;
        for (int i = 1; i <= 4; i++)
        {
            // Trigger1 to Trigger4 sit at y 6, 12, 18 and 24, each 6 units above the one before.
            Set(level, "trigger" + i, Make("Trigger" + i, 0f, 6f * i));
        }
        // Find gives the first active object named Player, which Game created above.
        level.playerPosition = GameObject.Find("Player").transform;
    }

    // What both game scenes share; the spawner gets its seven spawn points along the top.
    static Enemies Game(MonoBehaviour spawner)
    {
        MainCamera();
        Make("Background", 0f, 0f).AddComponent<BackgroundScrolling>().scrollingSpeed = 2f;
        // All of a scene's prefabs hang under this one inactive parent.
        GameObject prefabs = Prefabs();
        // The player's bullets go on layer 6 and stay untagged; enemy bullets keep layer 0 and the
        // "Enemy Bullet" tag.
        GameObject bullet = Bullet<BulletBehavior>("Bullet", prefabs, 0f, 15f, 6, "Untagged");
        GameObject enemyBullet = Bullet<EnemyBulletBehavior>("EnemyBullet", prefabs, 0f, 6f, 0, "Enemy Bullet");
        // Ship reads this order: drops[0] is the drone, [1] health and [2] spreadshot.
        GameObject[] drops = { Powerup("PowerUpDrones", prefabs), Powerup("PowerUpHealth", prefabs), Powerup("PowerUpSpreadshot", prefabs) };

        // The player starts at (0, -3) with a 1 x 1 trigger and a body.
        GameObject player = Make("Player", 0f, -3f);
        Body(player, 1f, 1f);
        var ship = player.AddComponent<PlayerShipController>();
        ship.moveSpeed = 8f;
        ship.powerupDuration = 10f;
        ship.heart1 = Make("Heart1", -8.5f, 4.5f);
        ship.heart2 = Make("Heart2", -7.8f, 4.5f);
        ship.heart3 = Make("Heart3", -7.1f, 4.5f);
        // The drones stand in the world at the origin, not under the player.
        ship.drone1 = Drone("Drone1", bullet);
        ship.drone2 = Drone("Drone2", bullet);
        // As children of the player, these points follow it; with the player at (0, -3) they are
        // at (-1, -3.3) and (1, -3.3).
        ship.drone1Spawn = Make("Drone1Spawn", -1f, -0.3f, player).transform;
        ship.drone2Spawn = Make("Drone2Spawn", 1f, -0.3f, player).transform;
        ship.gameOver = Make("GameOverPanel", 0f, 0f);
        ship.gameOver.AddComponent<GameOverMenuController>();
        // The player's bullet and spawn fields are set through reflection as name and value pairs,
        // so private serialized fields can be reached.
        Set(ship, "bullet", bullet, "bulletSpawnPoint", Make("BulletSpawn", 0f, 0.8f, player).transform,
            "spreadshotSpawnOne", Make("SpreadshotSpawnOne", -0.4f, 0.6f, player).transform,
            "spreadshotSpawnTwo", Make("SpreadshotSpawnTwo", 0.4f, 0.6f, player).transform,
            "spreadshotBulletOne", Bullet<BulletBehavior>("SpreadshotBulletOne", prefabs, -0.5f, 15f, 6, "Untagged"),
            "spreadshotBulletTwo", Bullet<BulletBehavior>("SpreadshotBulletTwo", prefabs, 0.5f, 15f, 6, "Untagged"));

        GameObject ui = Make("UI", 0f, 0f);
        // The score text is a child of UI, placed at (-7, 4).
        ui.AddComponent<UserInterfaceController>().scoreText = Make("ScoreText", -7f, 4f, ui).AddComponent<TextMeshProUGUI>();
        for (int i = 1; i <= 7; i++)
        {
            // x is 2i - 8, so spawn point 1 is at -6 and point 7 at 6, two units apart along y 4.
            Set(spawner, "enemySpawn" + i, Make("EnemySpawn" + i, 2f * i - 8f, 4f).transform);
        }
        // Both left-right enemy prefabs patrol between these two shared points.
        Transform pointA = Make("PointA", -7f, 4f).transform;
        Transform pointB = Make("PointB", 7f, 4f).transform;
        GameObject boundary = Make("Boundary", 0f, -7f);
        // Layer 9 is the one that the 1 << 9 mask given to every bullet selects.
        boundary.layer = 9;
        // The boundary is a trigger without a body, so it reports only objects that have bodies,
        // such as bullets and ships.
        Body(boundary, 30f, 1f, true, false);

        var enemies = new Enemies();
        enemies.downRight = Ship<MoveDownRight>("EnemyShip1DR", prefabs, 2f, drops);
        // These are private fields, set by name with the float values 1 and 0.5.
        Set(enemies.downRight.GetComponent<MoveDownRight>(), "downAngle", 1f, "rightAngle", 0.5f);
        Shoots(enemies.downRight, enemyBullet);
        // With null drops, Ship leaves the powerup fields unset.
        enemies.downLeft = Ship<MoveDownLeft>("EnemyShip1DL", prefabs, 1.5f, null);
        Shoots(enemies.downLeft, enemyBullet);
        enemies.leftRight = Ship<LeftRightMovement>("EnemyShip1LR", prefabs, 3f, drops);
        Set(enemies.leftRight.GetComponent<LeftRightMovement>(), "pointA", pointA, "pointB", pointB);
        Shoots(enemies.leftRight, enemyBullet);
        // The kamikaze neither shoots nor drops anything.
        enemies.kamikaze = Ship<MoveStraightDown>("EnemyKamikaze", prefabs, 3f, null);
        // This ship moves like leftRight but shoots with EnemySpreadShot instead of
        // EnemyShootingTypeOne: three bullets at angles -0.5, 0 and 0.5, fired from three points
        // 0.8 below it.
        GameObject spreadshotLR = enemies.spreadshotLR = Ship<LeftRightMovement>("EnemySpreadshotLR", prefabs, 3f, drops);
        Set(spreadshotLR.GetComponent<LeftRightMovement>(), "pointA", pointA, "pointB", pointB);
        Set(spreadshotLR.AddComponent<EnemySpreadShot>(),
            "enemyBullet", Bullet<EnemyBulletBehavior>("EnemyBulletLeft", prefabs, -0.5f, 6f, 0, "Enemy Bullet"),
            "enemyBulletTwo", enemyBullet,
            "enemyBulletThree", Bullet<EnemyBulletBehavior>("EnemyBulletRight", prefabs, 0.5f, 6f, 0, "Enemy Bullet"),
            "enemyBulletSpawn", Make("BulletSpawnLeft", -0.5f, -0.8f, spreadshotLR).transform,
            "enemyBulletSpawnTwo", Make("BulletSpawn", 0f, -0.8f, spreadshotLR).transform,
            "enemyBulletSpawnThree", Make("BulletSpawnRight", 0.5f, -0.8f, spreadshotLR).transform);
        return enemies;
    }

    // The test bench: the curve, the arc, the route, the mover and the wall-to-wall enemy.
    static void Testing()
    {
        // The test bench has a camera but no player, UI or spawner.
        MainCamera();
        var lerp = Make("LerpTesting", 0f, 0f).AddComponent<LerpTesting>();
        lerp.movementSpeed = 1f;
        // A (-8, -4), B (-8, 0), C (-4, 0) and D (-4, -4) are the corners of a 4-unit square.
        Set(lerp, "pointA", Make("A", -8f, -4f).transform, "pointB", Make("B", -8f, 0f).transform,
            "pointC", Make("C", -4f, 0f).transform, "pointD", Make("D", -4f, -4f).transform);
        foreach (string point in new[] { "AB", "BC", "CD", "AB_BC", "BC_CD", "ABCD" })
        {
            // Six helper points named pointAB to pointABCD all start on A.
            Set(lerp, "point" + point, Make(point, -8f, -4f).transform);
        }

        var sun = Make("Sun", -3f, 1f).AddComponent<SlerpTesting>();
        sun.sunrise = Make("Sunrise", -3f, 1f).transform;
        sun.sunset = Make("Sunset", 3f, 1f).transform;
        sun.journeyTime = 2f;

        // The array of four Transforms is set in one field, so the field must accept a Transform
        // array; the corners run from (2, -4) up to (6, 0) and down to (6, -4).
        Set(Make("Route", 0f, 0f).AddComponent<Route>(), "controlPoints", new[]
        {
            Make("Control0", 2f, -4f).transform, Make("Control1", 2f, 0f).transform,
            Make("Control2", 6f, 0f).transform, Make("Control3", 6f, -4f).transform,
        });

        var mover = Make("Mover", 1f, -3f).AddComponent<MovementScript>();
        mover.startPoint = Make("StartPoint", 1f, -3f).transform;
        mover.endPoint = Make("EndPoint", 6f, -1f).transform;

        // The walls are solid and have no body, so the moving TempEnemy, also solid, gets
        // OnCollisionEnter2D when it touches one.
        Body(Make("leftWall", -8f, 4f), 1f, 1f, false, false);
        Body(Make("rightWall", 8f, 4f), 1f, 1f, false, false);
        GameObject enemy = Make("TempEnemy", 0f, 4f);
        Body(enemy, 1f, 1f, false);
        var temp = enemy.AddComponent<TempEnemyMovement>();
        temp.moveSpeed = 4f;
        // Testing makes its own inactive Prefabs parent for this bullet.
        temp.enemyBullet = Bullet<EnemyBulletBehavior>("EnemyBullet", Prefabs(), 0f, 6f, 0, "Enemy Bullet");
        temp.enemyBulletSpawn = Make("BulletSpawn", 0f, -0.8f, enemy).transform;
    }

    static void MainCamera()
    {
        GameObject camera = Make("Main Camera", 0f, 0f);
        // Camera.main picks a live camera by this tag.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
    }

    // Prefabs wait under an inactive object, so that only their copies run.
    static GameObject Prefabs()
    {
        GameObject prefabs = Make("Prefabs", 0f, 0f);
        // Children of an inactive parent get no Start, Update or contacts, but their copies come
        // out active because each prefab's own active flag stays true.
        prefabs.SetActive(false);
        return prefabs;
    }

    static GameObject Bullet<T>(string name, GameObject prefabs, float angle, float speed, int layer, string tag) where T : MonoBehaviour, new()
    {
        GameObject bullet = Make(name, 0f, 0f, prefabs);
        bullet.layer = layer;
        bullet.tag = tag;
        Body(bullet, 0.2f, 0.4f);
        // Both bullet classes must declare leftRightAngle, bulletSpeed and destroysBullet.
        Set(bullet.AddComponent<T>(), "leftRightAngle", angle, "bulletSpeed", speed, "destroysBullet", new LayerMask { value = 1 << 9 });
        return bullet;
    }

    // A pickup that drifts down to the player and vanishes when it is left alone.
    static GameObject Powerup(string tag, GameObject prefabs)
    {
        // The tag serves as both name and tag, so the player can tell the pickups apart by tag.
        GameObject powerup = Make(tag, 0f, 0f, prefabs);
        powerup.tag = tag;
        Body(powerup, 0.6f, 0.6f);
        powerup.AddComponent<DeletePowerups>();
        powerup.AddComponent<MoveStraightDown>().moveSpeed = 1.5f;
        return powerup;
    }

    // An enemy ship prefab; drops are its drone, health and spreadshot powerups.
    static GameObject Ship<T>(string name, GameObject prefabs, float speed, GameObject[] drops) where T : MonoBehaviour, new()
    {
        GameObject ship = Make(name, 0f, 0f, prefabs);
        ship.tag = "Enemy";
        Body(ship, 1f, 1f);
        T movement = ship.AddComponent<T>();
        // T must declare a moveSpeed field.
        Set(movement, "moveSpeed", speed);
        if (drops != null)
        {
            // drops must hold at least three objects.
            Set(movement, "dronePowerup", drops[0], "healthPowerup", drops[1], "spreadshotPowerup", drops[2]);
        }
        return ship;
    }

    static void Shoots(GameObject ship, GameObject enemyBullet)
    {
        var shooting = ship.AddComponent<EnemyShootingTypeOne>();
        shooting.enemyBullet = enemyBullet;
        shooting.enemyBulletSpawn = Make("BulletSpawn", 0f, -0.8f, ship).transform;
    }

    // A drone that fires the player's bullet from where it stands.
    static GameObject Drone(string name, GameObject bullet)
    {
        GameObject drone = Make(name, 0f, 0f);
        // The drone fires from its own transform.
        Set(drone.AddComponent<DroneController>(), "bullet", bullet, "bulletSpawnPoint", drone.transform);
        return drone;
    }

    // A collider of w x h, with a body when the object moves.
    static void Body(GameObject obj, float w, float h, bool trigger = true, bool moves = true)
    {
        // Without a body the object is not moved by velocity, and two bodiless colliders never
        // report contact.
        if (moves)
        {
            obj.AddComponent<Rigidbody2D>();
        }
        var box = obj.AddComponent<BoxCollider2D>();
        box.size = new Vector2(w, h);
        // Trigger is the default, so contacts arrive as OnTriggerEnter2D unless both sides are
        // solid.
        box.isTrigger = trigger;
    }

    // A new object at (x, y) from its parent, or in the world when it has none.
    static GameObject Make(string name, float x, float y, GameObject parent = null)
    {
        var obj = new GameObject(name);
        // A null parent leaves the object in the world; the world position that SetParent keeps is
        // overwritten on the next line.
        obj.transform.SetParent(parent?.transform);
        obj.transform.localPosition = new Vector2(x, y);
        return obj;
    }

    // Sets fields by name, private serialized ones too, as the inspector does: name, value, ...
    static void Set(object target, params object[] fields)
    {
        for (int i = 0; i < fields.Length; i += 2)
        {
            // Reads the array in pairs: a name with no matching field gives GetField null and
            // SetValue then throws, and an odd count throws at fields[i + 1].
            target.GetType().GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, fields[i + 1]);
        }
    }
}
