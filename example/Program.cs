// The start: does the engine's part that Unity's scenes do. It builds the four scenes with plain
// values and blank placeholder art (named sprites and clips), loads Title and runs frames from
// commands typed on standard input.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scenes is public so the tests register these same scenes; Main alone reads commands.
/// </summary>
public static class Program {

    /// <summary>
    /// Sprites and clips are plain Objects, not GameObjects, so making them adds nothing to a
    /// scene; only their names reach the printed output.
    /// </summary>
    static Sprite[] Sprites(params string[] names) => Array.ConvertAll(names, n => new Sprite { name = n });

    static AudioClip Clip(string name) => new AudioClip { name = name };

    static GameObject NewCamera(Color background) {
        GameObject camera = new GameObject { name = "Camera" };
        // Look reports the background of the first active object with a Camera, and each scene
        // makes this one before any other.
        camera.AddComponent<Camera>().backgroundColor = background;
        return camera;
    }

    static AudioSource Speaker(string name, AudioClip clip) {
        AudioSource source = new GameObject { name = name }.AddComponent<AudioSource>();
        source.clip = clip;
        return source;
    }

    /// <summary>
    /// Registers the scenes that the scripts load by name.
    /// </summary>
    public static void Scenes() {
        // Each builder runs on every Load of its name, right after the objects not kept are
        // cleared, so a scene is rebuilt fresh each time it is entered.
        Engine.Register("Title", () => {
            NewCamera(Color.black);
            new GameObject { name = "Title" }.AddComponent<NextSceneMain>();
            new GameObject { name = "Leave" }.AddComponent<LeaveGame>();
        });
        Engine.Register("CutScene", () => {
            NewCamera(Color.black);
            GameObject textObject = new GameObject { name = "Text" };
            textObject.AddComponent<Text>();
            PlaceCutScene cutScene = new GameObject { name = "CutScene" }.AddComponent<PlaceCutScene>();
            // Fields set here come after the script's Awake, which AddComponent already ran, but
            // before its Start on the first frame, so only Start and later see them.
            cutScene._textObject = textObject;
            cutScene.cutScenes = Sprites("cutscene1", "cutscene2", "cutscene3", "cutscene4", "cutscene5", "cutscene6");
        });
        Engine.Register("Main", () => {
            NewCamera(Color.black);
            AudioSource click = Speaker("Click", Clip("click"));
            click.gameObject.tag = "noise_click";
            click.gameObject.AddComponent<DeterminePitch>();
            GameObject mainBrain = new GameObject { name = "MainBrain" };
            InstantiateSprite words = mainBrain.AddComponent<InstantiateSprite>();
            words.sprites = Sprites("word1", "word2", "word3", "word4", "word5");
            words.cycleAverage = 2;
            words.cycleDeviation = 1;
            // The tests expect every word at y 5 with x between these two bounds.
            words.xMin = -3;
            words.xMax = 3;
            words.y = 5;
            mainBrain.AddComponent<PlaceBacking>().backgrounds = Sprites("backing1", "backing2", "backing3");
            GameObject bottom = new GameObject { name = "BottomBoundary" };
            bottom.AddComponent<EmptyUnusedClips>();
            AudioClip[] alarms = { Clip("alarm1"), Clip("alarm2") };
            ScreenShotter shotter = new GameObject { name = "ScreenShotter" }.AddComponent<ScreenShotter>();
            // The alarm speaker starts on the first clip; the alarm test expects alarm1 to play
            // and later alarm2.
            shotter.alarm_noise = Speaker("Alarm", alarms[0]).gameObject;
            shotter.alarm_clips = alarms;
            shotter.beat_noise = Speaker("Beat", Clip("beat")).gameObject;
            shotter.mainBrain = mainBrain;
            shotter.bottomBoundary = bottom;
        });
        Engine.Register("End", () => NewCamera(Color.black).AddComponent<FadeToWhite>());
    }

    /// <summary>
    /// One frame; when it loads a scene, the new scene's first frame too, so that it shows.
    /// </summary>
    static void Step(bool press = false, bool release = false, bool escape = false) {
        // Frame runs a pending LoadLevel only at its end, so the new scene's Start and first
        // Update would wait for the next command; the second Frame, with no press, release or
        // escape, runs them now unless the game has quit. A click on Title thus loads CutScene
        // with its first line already set.
        string scene = Engine.Scene;
        Engine.Frame(press, release, escape);
        if (Engine.Scene != scene && !Engine.HasQuit) Engine.Frame();
    }

    static float[] Numbers(string[] words, int count) {
        // Word 0 is the command, so exactly count numbers must follow; "click 1 2 3" or "click 1"
        // gives null and falls through to the usage line.
        if (words.Length != count + 1) return null;
        float[] numbers = new float[count];
        for (int i = 0; i < count; i++) {
            // InvariantCulture makes "1.5" parse with a dot whatever the machine's locale.
            if (!float.TryParse(words[i + 1], NumberStyles.Float, CultureInfo.InvariantCulture, out numbers[i])) return null;
        }
        return numbers;
    }

    public static void Main() {
        Scenes();
        Engine.Load("Title");
        string line;
        while (!Engine.HasQuit && (line = Console.ReadLine()) != null) {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            string command = words.Length > 0 ? words[0] : "";
            float[] xy = Numbers(words, 2), seconds = Numbers(words, 1);
            if ((command == "click" || command == "move") && xy != null) {
                Engine.Mouse = new Vector3(xy[0], xy[1], 0);
                // A move runs one frame with no press, which is how a drag continues before
                // release.
                Step(press: command == "click");
            } else if (command == "release") {
                Step(release: true);
            } else if (command == "escape") {
                Step(escape: true);
            } else if (command == "wait" && seconds != null) {
                // Frames are seconds over the fixed 0.02 step, rounded: "wait 1" runs 50 frames,
                // "wait 0.01" rounds 0.5 to even, 0, and runs none; a negative time also runs
                // none.
                for (int frames = (int)Math.Round(seconds[0] / Time.deltaTime); frames > 0 && !Engine.HasQuit; frames--) {
                    Step();
                }
            } else if (command == "look") {
                Console.WriteLine(Engine.Look());
            } else {
                // Unknown or malformed commands print this and run no frame.
                Console.WriteLine("commands: click X Y, move X Y, release, escape, wait SECONDS, look");
            }
        }
    }
}
