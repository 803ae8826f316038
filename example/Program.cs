/*
 * Drives the game from standard input. Start registers every scene builder and loads "Loading",
 * then Main hands each typed line to Run, which dispatches on the first word. Commands act as a
 * player would: press invokes a visible button's click listeners, hold and release call the
 * Player's left and right handlers directly, and show prints the active scene's visible object
 * tree with texts, sprites and positions.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Starts the game as the engine would, from the Loading scene, and plays it from typed commands.
/// </summary>
public static class Program
{
    const string Help = "commands: wait S | tap | press NAME | hold Left|Right | release Left|Right | show";

    public static void Main()
    {
        Engine.PrefsFile("PlayerPrefs.txt");
        Start();
        string line;
        // Reading stops at end of input, when ReadLine returns null.
        while ((line = Console.ReadLine()) != null)
            Run(line);
    }

    public static void Start()
    {
        // The builders have to be registered before the load, because "Loading" is one of the
        // scene names Scenes.Register adds.
        Scenes.Register();
        SceneManager.LoadScene("Loading");
        Engine.Frame();
    }

    public static void Run(string line)
    {
        // A split count of 2 keeps everything after the first space as the argument. For example,
        // "hold  Left" gives "hold" and " Left", which is trimmed to "Left". An empty line gives
        // "" and falls through to the help text.
        string[] words = line.Trim().Split(' ', 2);
        string argument = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "wait":
                // The invariant culture makes "wait 0.5" parse as 0.5 whatever the machine's
                // locale. Text that is not a number throws FormatException, and nothing here
                // catches it.
                Engine.Run(float.Parse(argument, CultureInfo.InvariantCulture));
                break;
            case "tap":
                Engine.Tap();
                Engine.Frame();
                break;
            case "press":
                Press(argument);
                break;
            case "hold":
            case "release":
                // Both words share one handler, and only "hold" means pointer down.
                Hold(argument, words[0] == "hold");
                break;
            case "show":
                Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name);
                foreach (GameObject g in SceneManager.GetActiveScene().GetRootGameObjects())
                    Show(g, "");
                break;
            default:
                Console.WriteLine(Help);
                break;
        }
    }

    static void Press(string name)
    {
        // GameObject.Find sees only active objects, so a button inside an inactive panel is
        // reported as not on screen.
        GameObject g = GameObject.Find(name);
        Button button = g == null ? null : g.GetComponent<Button>();
        // The stage buttons that Scenes builds start with their Button disabled, so pressing one
        // reports it as disabled until something enables it.
        if (button == null)
            Console.WriteLine("no button " + name + " on screen");
        else if (!button.enabled)
            Console.WriteLine(name + " is disabled");
        else
            button.onClick.Invoke();
    }

    /// <summary>
    /// The Left and Right buttons' pointer down and up.
    /// </summary>
    static void Hold(string name, bool down)
    {
        GameObject button = GameObject.Find(name);
        Player player = (Player)UnityEngine.Object.FindObjectOfType(typeof(Player));
        // Because && binds tighter than ||, this reports when the button or the Player is missing,
        // or when the name is neither Left nor Right.
        if (button == null || player == null || name != "Left" && name != "Right")
            Console.WriteLine("no " + name + " button to hold on screen");
        else if (name == "Left")
        {
            if (down) player.LeftDown(); else player.LeftUp();
        }
        else if (down)
            player.RightDown();
        else
            player.RightUp();
    }

    static void Show(GameObject g, string indent)
    {
        // An inactive object hides its whole subtree, since none of its children can be active in
        // the hierarchy.
        if (!g.activeInHierarchy)
            return;
        string line = indent + g.name;
        Text text = g.GetComponent<Text>();
        if (text != null && text.enabled)
            line += " \"" + text.text + "\"";
        Image image = g.GetComponent<Image>();
        SpriteRenderer renderer = g.GetComponent<SpriteRenderer>();
        // An Image's sprite wins over a SpriteRenderer's when both exist.
        Sprite sprite = image != null ? image.sprite : renderer != null ? renderer.sprite : null;
        if (sprite != null)
            line += " [" + sprite.name + "]";
        Button button = g.GetComponent<Button>();
        if (button != null && !button.enabled)
            line += " (disabled)";
        if (renderer != null)
            line += string.Format(CultureInfo.InvariantCulture, " ({0:F2}, {1:F2})", g.transform.position.x, g.transform.position.y);
        Console.WriteLine(line);
        // Each level of depth adds two spaces of indent.
        for (int i = 0; i < g.transform.childCount; i++)
            Show(g.transform.GetChild(i).gameObject, indent + "  ");
    }
}
