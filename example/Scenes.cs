/*
 * Builds the title scene and the level in code: each scene name is registered with one builder,
 * which SceneManager calls once everything not kept is destroyed. BuildLevel sets the values the
 * level's scripts read and links them to the player. It stores the newest objects in static fields
 * for Play's Screen and the tests; a reload overwrites them, and the older ones then compare equal
 * to null.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Builds the scenes that Unity would load from its scene files, with their scene values, and
// keeps the newest of each object that the screen shows.
public static class Scenes
{
    public const string Title = "Title";

    public static StartGame title;
    /// <summary>
    /// The menu built by the latest load, which need not be OptionsMenuManager.instance; Play and
    /// the tests read the instance.
    /// </summary>
    public static OptionsMenuManager menu;
    public static GameObject player, ship, light, cube, walls, sphere, floor, trim;
    public static Text health, slowDown;

    public static void Register()
    {
        SceneManager.Register(Title, () => title = new GameObject(Title).AddComponent<StartGame>());
        // CollisionHandler reloads this name after a crash.
        SceneManager.Register("_Scene_0", BuildLevel);
    }

    static void BuildLevel()
    {
        player = new GameObject("Player") { tag = "Player" };
        player.AddComponent<AudioSource>();
        player.AddComponent<Animator>();
        PlayerController controller = player.AddComponent<PlayerController>();
        // The tests expect steering to stop at these corners: x from -4 to 4, y from -2 to 3.
        controller.minXY = new Vector2(-4, -2);
        controller.maxXY = new Vector2(4, 3);
        player.AddComponent<TrackManager>();
        ship = Child(player, "Ship");
        // A crash on the ship reloads the level after 1 s of scaled time.
        ship.AddComponent<CollisionHandler>().collisionTime = 1;

        // At forward speed 5 the player is at z = 5 x song time.
        CheckPointManager points = new GameObject("CheckPoints").AddComponent<CheckPointManager>();
        points.player = player;
        (points.CP1ST, points.CP1SP) = (20, new Vector3(0, 0, 100));
        (points.CP2ST, points.CP2SP) = (60, new Vector3(0, 0, 300));
        (points.CP3ST, points.CP3SP) = (120, new Vector3(0, 0, 600));
        (points.CP4ST, points.CP4SP) = (180, new Vector3(0, 0, 900));

        // The pages are the menu's children, so DontDestroyOnLoad keeps them with it.
        menu = new GameObject("Options Menu").AddComponent<OptionsMenuManager>();
        menu.canvas = menu.gameObject.AddComponent<Canvas>();
        menu.optionsPanel = Child(menu.gameObject, "optionsPanel");
        menu.playButton = Child(menu.gameObject, "playButton");
        // Pages built inactive stay off Screen's list until shown.
        menu.restartButton = Child(menu.gameObject, "restartButton", false);
        menu.creditsPanel = Child(menu.gameObject, "creditsPanel", false);
        menu.guide = Child(menu.gameObject, "guide", false);
        menu.QuitPanel = Child(menu.gameObject, "QuitPanel", false);
        menu.GameTitle = Child(menu.gameObject, "GameTitle");
        menu.EndTitle = Child(menu.gameObject, "EndTitle", false);

        // Each counter's type is also the tag that CollisionHandler counts, and the Text beside
        // its ScoreManager is what Screen prints.
        health = Hud("Health");
        slowDown = Hud("SlowDown");

        // Start times are seconds of song: the light at 10, the cube from 30 until 60, the walls
        // at 40, 50, 60 and 70.
        light = Animated("Point Light");
        PointLightManager lightManager = light.AddComponent<PointLightManager>();
        (lightManager.player, lightManager.startTime) = (player, 10);

        cube = Animated("Rubik's Cube");
        RubiksCubeScript cubeScript = cube.AddComponent<RubiksCubeScript>();
        (cubeScript.player, cubeScript.startTime, cubeScript.destroyTime) = (player, 30, 60);
        // The cube's pieces begin unseen, so Screen reports hidden until they are shown.
        Child(cube, "Cubies").AddComponent<MeshRenderer>().enabled = false;

        walls = Animated("Walls");
        WallsManager wallsManager = walls.AddComponent<WallsManager>();
        (wallsManager.player, wallsManager.startTime, wallsManager.startTime2) = (player, 40, 50);
        (wallsManager.startTime3, wallsManager.startTime4) = (60, 70);

        // The tests expect the sphere's x to swing between -2 and 2.
        sphere = new GameObject("Sphere");
        SphereAnimation sphereAnimation = sphere.AddComponent<SphereAnimation>();
        (sphereAnimation.distanceMult, sphereAnimation.speedMult) = (2, 90);

        floor = new GameObject("Floor");
        floor.AddComponent<MeshRenderer>().sharedMaterial = new Material();
        floor.GetComponent<Renderer>().sharedMaterial.SetColor("_EmissionColor", new Color(0, 0.5f, 1));

        trim = new GameObject("Floor Trim");
        trim.AddComponent<MeshRenderer>().sharedMaterial = new Material();
        // The trim is handed the floor, whose emission color the tests expect the trim to follow.
        trim.AddComponent<SharedMaterialHandler2>().floor = floor;

        new GameObject("Shared Material").AddComponent<SharedMaterialHandler>();
    }

    static GameObject Child(GameObject parent, string name, bool active = true)
    {
        GameObject child = new GameObject(name);
        // Once parented, the child is destroyed and kept along with its parent.
        child.transform.SetParent(parent.transform);
        child.SetActive(active);
        return child;
    }

    static Text Hud(string collectableType)
    {
        GameObject counter = new GameObject(collectableType + " Count");
        counter.AddComponent<ScoreManager>().collectabaleType = collectableType;
        return counter.AddComponent<Text>();
    }

    static GameObject Animated(string name)
    {
        GameObject animated = new GameObject(name);
        animated.AddComponent<Animator>();
        return animated;
    }
}
