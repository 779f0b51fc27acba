/*
 * Drives the game from standard input: registers the scenes, asks for scene 0 and runs one frame,
 * then hands each line to Commands.Run until input ends or a line reads quit. A command sets the
 * engine's input or calls a scene handler itself, then advances frames of 1/60 s. A command that
 * throws is reported and reading goes on. Saved settings are written out once the loop ends.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

Scenes.Register();
SceneManager.LoadScene(0);
Engine.Frame();
string line;
while ((line = Console.ReadLine()) != null && line.Trim() != "quit") {
    try {
        // A missing word or bad number throws: "tap 5" has no words[2], and slide or hit on an
        // absent object meets a null reference.
        Commands.Run(line);
    } catch (Exception e) {
        Console.WriteLine("cannot do \"" + line + "\": " + e.Message);
    }
}
PlayerPrefs.Save();

/// <summary>
/// The player's commands, one a line: the host's part of input (buttons, keys, the mouse, the drag
/// area's events, collisions) followed by frames of 1/60 s.
/// </summary>
public static class Commands {

    public static void Run(string line) {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        string rest = string.Join(' ', words.Skip(1));
        switch (words[0]) {
            case "click": Click(rest); break;
            case "key" when rest == "escape": Input.keysDown.Add(KeyCode.Escape); Frames(1); break;
            // Seconds become rounded frames: wait 0.5 runs 30, wait 0.01 runs 1 (0.6 rounds up),
            // and a negative time runs none.
            case "wait": Frames((int)Math.Round(Number(words[1]) * 60)); break;
            case "tap": Tap(Number(words[1]), Number(words[2])); break;
            case "drag": Drag(Number(words[1])); break;
            case "slide": Find<Slider>(Name(words, 1)).value = Number(words[^1]); Frames(1); break;
            // The last three words are the velocity and the words between them the name, so hit
            // Door L 0 0 5 sends (0, 0, 5) to Door L.
            case "hit": Hit(Name(words, 3), new Vector3(Number(words[^3]), Number(words[^2]), Number(words[^1]))); break;
            case "show": Show(); break;
            default: Console.WriteLine("unknown command: " + line); break;
        }
    }

    static void Frames(int count) {
        for (int i = 0; i < count; i++)
            Engine.Frame();
    }

    static void Click(string name) {
        var button = Find<Button>(name);
        // GameObject.Find sees only active objects, so a button under a hidden panel lands here
        // and no frame runs.
        if (button == null || !button.interactable) {
            Console.WriteLine("no button to click: " + name);
            return;
        }
        var scene = Find<MScene>();
        scene?.ButtonScaleDown(button.transform);
        Frames(1);
        scene?.ButtonScaleUp(button.transform);
        button.onClick.Invoke();
        Frames(1);
    }

    static void Tap(float x, float y) {
        Input.mousePosition = new Vector3(x, y, 0);
        Frames(1);
        // Raised after the first frame so that the second frame's Updates see the release, which
        // is when RotationCar raycasts from mousePosition; Input.Clear then drops the flag but
        // keeps the position.
        Input.mouseButtonUp = true;
        Find<UserActions>()?.PointerUp_Action();
        Frames(1);
    }

    static void Drag(float dx) {
        for (int i = 0; i < 10; i++) {
            Find<UserActions>()?.Dragging_Action();
            // Input.Clear zeroes mouseX after each frame, so it is set again every step: drag 50
            // moves 5 a frame for ten frames.
            Input.mouseX = dx / 10;
            Frames(1);
        }
        Input.mouseButtonUp = true;
        Find<UserActions>()?.PointerUp_Action();
        Frames(1);
    }

    static void Hit(string name, Vector3 velocity) {
        var target = GameObject.Find(name);
        var contact = new ContactPoint { point = target.transform.position, normal = -velocity.normalized };
        target.SendMessage("OnCollisionEnter", new Collision { contacts = new[] { contact }, relativeVelocity = velocity });
        Frames(1);
    }

    static void Show() {
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
        foreach (var shown in Engine.objects.Where(o => o.activeInHierarchy)) {
            var seen = new List<string> { shown.name };
            var text = shown.GetComponent<Text>();
            if (text) seen.Add("text \"" + text.text + "\"");
            var image = shown.GetComponent<Image>();
            if (image) seen.Add("alpha " + image.color.a.ToString("F2", CultureInfo.InvariantCulture));
            if (image && image.sprite) seen.Add("sprite " + image.sprite.name);
            var selectable = shown.GetComponent<Selectable>();
            if (selectable && !selectable.interactable) seen.Add("not interactable");
            var slider = shown.GetComponent<Slider>();
            if (slider) seen.Add("value " + slider.value.ToString(CultureInfo.InvariantCulture));
            var place = shown.transform;
            if (place.localPosition.magnitude > 0.001f) seen.Add("at " + place.localPosition);
            // w is the cosine of half the turn, so this shows any rotation beyond about 0.5
            // degrees.
            if (Math.Abs(place.localRotation.w) < 0.99999f) seen.Add("angles " + place.localRotation.eulerAngles);
            var body = shown.GetComponent<Rigidbody>();
            if (body && body.velocity.magnitude > 0) seen.Add("velocity " + body.velocity);
            var filter = shown.GetComponent<MeshFilter>();
            if (filter) seen.Add("dent " + filter.mesh.vertices.Max(v => Math.Abs(v.z)).ToString("F3", CultureInfo.InvariantCulture));
            var sound = shown.GetComponent<AudioSource>();
            if (sound && sound.isPlaying) seen.Add("playing");
            Console.WriteLine(string.Join(", ", seen));
        }
    }

    /// <summary>
    /// Without a name, this finds the first T on any scene object, active or not, skipping
    /// destroyed ones; with a name, it looks only at an active object of that name, so it gives
    /// null when that object is hidden.
    /// </summary>
    static T Find<T>(string name = null) where T : Component => name == null
        ? Engine.objects.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c)
        : GameObject.Find(name)?.GetComponent<T>();

    static string Name(string[] words, int after) => string.Join(' ', words[1..^after]);

    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);
}
