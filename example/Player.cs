// The Unity player's part: builds Menu's scene, runs its frames in Unity's order and turns typed
// commands into the phone's tilt and taps.
using System;
using System.Reflection;
using UnityEngine;

public class Player {
    /// <summary>
    /// Run returns this text for an empty line, for a second word that is not a number, and for an
    /// unknown first word, leaving the scene untouched.
    /// </summary>
    public const string Commands = "commands: tilt X (-1 to 1), tap, wait S (seconds), fall";
    public Menu menu;

    /// <summary>
    /// Each input line is one command, and each answer is a state report; reading stops at end of
    /// input.
    /// </summary>
    static void Main() {
        Player player = new Player();
        for (string line; (line = Console.ReadLine()) != null; )
        {
            Console.WriteLine(player.Run(line));
        }
    }

    public Player() {
        // Every frame is a fixed 0.02 s step, so "wait 1" runs 50 frames.
        Time.deltaTime = Time.smoothDeltaTime = 0.02f;
        // Application.LoadLevel ends up here, so loading a level replaces menu and its whole
        // scene; Time.time keeps running.
        Application.onLoadLevel = level => Load();
        Load();
    }

    /// <summary>
    /// Every field Menu uses is filled before Start is called, so Start sees a complete scene.
    /// </summary>
    void Load() {
        Camera.main = new Camera();
        Camera.main.transform.position = new Vector3(0, 0, -10);
        menu = new Menu();
        menu.AsianNick = Place("AsianNick", 0);
        menu.piece1 = Place("piece1", -4);
        menu.piece2 = Place("piece2", 6);
        menu.piece3 = Place("piece3", 16);
        menu.menuText1 = Place("menuText1", 1);
        menu.menuText2 = Place("menuText2", 1);
        for (int i = 1; i <= 6; i++)
        {
            // GetField finds only public instance fields, so sprite1 to sprite6 must be public on
            // Menu.
            typeof(Menu).GetField("sprite" + i).SetValue(menu, new GameObject("sprite" + i));
        }
        menu.buttonPlay = new Texture { name = "Play" };
        menu.buttonAgain = new Texture { name = "Again" };
        menu.mySkin = new GUISkin();
        Call("Start");
    }

    GameObject Place(string name, float y) {
        GameObject placed = new GameObject(name);
        placed.transform.position = new Vector3(0, y, 0);
        return placed;
    }

    // Menu's messages are private: Unity calls them by name.
    void Call(string message) {
        // Invoke passes no arguments, so each message called here must take none.
        typeof(Menu).GetMethod(message, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(menu, null);
    }

    /// <summary>
    /// Time advances before the messages run. shown is cleared just before OnGUI so the report
    /// lists only this frame's boxes and buttons. tapped is cleared after OnGUI so a tap presses a
    /// button in one frame only.
    /// </summary>
    void Frame() {
        Time.time += Time.deltaTime;
        Call("FixedUpdate");
        Call("Update");
        GUI.shown.Clear();
        Call("OnGUI");
        GUI.tapped = false;
    }

    public string Run(string command) {
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float value = 0;
        // && binds before ||, so a bare command is valid with value 0. A third word is ignored.
        if (words.Length == 0 || words.Length > 1 && !float.TryParse(words[1], out value))
        {
            return Commands;
        }
        switch (words[0])
        {
            case "tilt":
                // The tilt stays set for later frames until the next tilt, so "wait" keeps moving
                // the player.
                Input.acceleration = new Vector3(value, 0, 0);
                Frame();
                break;
            case "tap":
                GUI.tapped = true;
                Frame();
                break;
            case "wait":
                // "wait 2.5" runs round(2.5 / 0.02) = 125 frames. A negative value runs none, and
                // so does one under half a frame.
                for (int frames = (int)MathF.Round(value / Time.deltaTime); frames > 0; frames--)
                {
                    Frame();
                }
                break;
            case "fall":
                // position is a field, not a property, so its y can be set in place.
                menu.AsianNick.transform.position.y = -6;
                Frame();
                break;
            default:
                return Commands;
        }
        // If no frame ran, the GUI line still holds the previous frame's output.
        return $"time {Time.time:0.00}  inGame {menu.inGame}  score {menu.score}  highscore {menu.highscore}\n"
            + $"player {menu.AsianNick.transform.position}  camera {Camera.main.transform.position}  background {Camera.main.backgroundColor}\n"
            + $"{menu.piece1.name} {menu.piece1.transform.position}  {menu.piece2.name} {menu.piece2.transform.position}  {menu.piece3.name} {menu.piece3.transform.position}\n"
            + string.Join(" ", GUI.shown);
    }
}
