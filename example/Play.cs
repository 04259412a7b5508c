/*
 * Turns typed commands into a player's inputs, steps the game frame by frame and reports the scene
 * as text. Begin registers the scene builders and runs one frame, which applies the title load.
 * Run maps each command onto Input, a reflected button method or a sent trigger message, and
 * Screen reads the objects Scenes last built. A refused command runs no frame.
 */
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

// Does what a player does, one typed command at a time, and tells what the screen shows.
public static class Play
{
    /// <summary>
    /// Each frame is 0.02 s of real time, so wait 1 is 50 frames.
    /// </summary>
    public const float Frame = 0.02f;
    public const string Usage = "usage: click NAME | key Escape|Space | axis Horizontal|Vertical VALUE | wait SECONDS | hit TAG";

    public static void Begin()
    {
        Scenes.Register();
        SceneManager.LoadScene(Scenes.Title);
        Engine.RunFrame(Frame);
    }

    // Each command ends with a frame, as a click, a key press or a contact happens within one.
    public static bool Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float number = 0;
        // The invariant culture means 0.5 needs a dot, and a one-word command is never numbered.
        bool numbered = words.Length > 1 && float.TryParse(words[^1], NumberStyles.Float, CultureInfo.InvariantCulture, out number);
        switch (words.Length > 0 ? words[0] : "", words.Length)
        {
            case ("click", 2) when Button(words[1]) is Action click:
                click();
                break;
            case ("key", 2) when words[1] is "Escape" or "Space":
                // The press lasts only for the frame after the switch, which clears it at its end.
                Input.Press(Enum.Parse<KeyCode>(words[1]));
                break;
            case ("axis", 3) when numbered && words[1] is "Horizontal" or "Vertical":
                Input.SetAxis(words[1], number);
                break;
            case ("wait", 2) when numbered:
                // Runs round(seconds / Frame) - 1 frames, and the frame after the switch adds one:
                // wait 1 gives 49 + 1, while wait 0 still runs one.
                for (int frame = 1; frame < Math.Round(number / Frame); frame++)
                {
                    Engine.RunFrame(Frame);
                }
                break;
            // Object's == counts a destroyed or unbuilt ship as null, so no hit is taken without a
            // level.
            case ("hit", 2) when Scenes.ship != null:
                // The contact that Unity's physics would report, with a new trigger of that tag.
                Scenes.ship.SendMessage("OnTriggerEnter", new GameObject(words[1]) { tag = words[1] }.AddComponent<Collider>());
                break;
            default:
                return false;
        }
        Engine.RunFrame(Frame);
        return true;
    }

    // A button calls a public method of the title's StartGame or of the options menu.
    static Action Button(string name)
    {
        foreach (MonoBehaviour target in new MonoBehaviour[] { Scenes.title, OptionsMenuManager.instance })
        {
            // Only public instance methods that the type itself declares count, and the title is
            // searched before the menu.
            MethodInfo method = target?.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            // target?. skips only a real null, while != also rejects a destroyed target, such as
            // the title once the level loads.
            if (target != null && method != null)
            {
                return () => method.Invoke(target, null);
            }
        }
        return null;
    }

    public static string Screen()
    {
        if (Scenes.player == null)
        {
            return "title screen: click PlayPress";
        }

        OptionsMenuManager menu = OptionsMenuManager.instance;
        AudioSource song = Scenes.player.GetComponent<AudioSource>();
        Transform player = Scenes.player.transform;
        Animator walls = Scenes.walls.GetComponent<Animator>();
        // This is 0 when no numbered wall animation is current, as each played state lasts one
        // second.
        int wall = Enumerable.Range(1, 4).FirstOrDefault(n => walls.GetCurrentAnimatorStateInfo(0).IsName("Wall Animation " + n));
        string cube = Scenes.cube == null ? "gone" : Scenes.cube.transform.GetComponentInChildren<MeshRenderer>().enabled ? "shown" : "hidden";
        Color trim = Scenes.trim.GetComponent<Renderer>().material.GetColor("_EmissionColor");
        // Skip(1) drops the menu's own transform, which SelfAndDescendants lists first, leaving
        // only its active pages and buttons.
        return $"song {song.time:F2} s, pitch {song.pitch}, timeScale {Time.timeScale} | player {player.position}, tilt {player.rotation.eulerAngles}"
            + $" | health {Scenes.health.text}, slow-down {Scenes.slowDown.text} | checkpoint {CheckPointManager.CurrentCheckPoint}\n"
            + $"canvas {(menu.canvas.enabled ? "on" : "off")}: {string.Join(" ", menu.transform.GetComponentsInChildren<Transform>().Skip(1).Select(t => t.gameObject).Where(g => g.activeSelf).Select(g => g.name))}"
            + $" | paused {OptionsMenuManager.gamePaused}, ended {OptionsMenuManager.gameEnded} | light started {Scenes.light.GetComponent<Animator>().GetBool("start")}"
            + $", cube {cube}, wall {wall}, sphere x {Scenes.sphere.transform.position.x:F2}, trim ({trim.r}, {trim.g}, {trim.b})";
    }
}
