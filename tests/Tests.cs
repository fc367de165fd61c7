using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test loads a scene as the example builds it and runs frames through the stand-in engine.
/// One class, so the tests, which share the scripts' statics, never run in parallel.
/// </summary>
public class GameTests {
    readonly StringWriter _output = new StringWriter();

    public GameTests() {
        Console.SetOut(_output);
        // Clearing here also drops kept objects, which Engine.Load alone leaves in place.
        Engine.Objects.Clear();
        Engine.HasQuit = false;
        Program.Scenes();
        // These statics outlive each test instance, so they are reset by hand.
        PlaceCutScene.cutScene = 0;
        PlaceCutScene.phraseNum = 0;
    }

    static void Run(float seconds) {
        // Frames at the fixed 0.02 step: Run(29.5f) is 1475 frames and Run(1) is 50.
        for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++) Engine.Frame();
    }

    /// <summary>
    /// First match in object order; First throws if no object has a T.
    /// </summary>
    static T Find<T>() => Engine.Objects.Select(o => o.GetComponent<T>()).First(c => c != null);

    static GameObject[] Words() => Engine.Objects.Where(o => o.GetComponent<TextMovability>() != null).ToArray();

    /// <summary>
    /// Last match in object order, which is the most recently created object still present.
    /// </summary>
    static GameObject Newest(Func<string, bool> spriteName) =>
        Engine.Objects.LastOrDefault(o => o.GetComponent<SpriteRenderer>() is SpriteRenderer r && spriteName(r.sprite.name));

    [Fact]
    public void TitleClickShowsTheFirstLineOverTheFirstBacking() {
        Engine.Load("Title");
        Engine.Frame(press: true);
        // The extra frame runs the loaded CutScene's Start.
        Engine.Frame();

        Assert.Equal("CutScene", Engine.Scene);
        Assert.Equal("After work, I think I might go to a show.", Find<Text>().text);
        Assert.Equal("cutscene1 (0, 1.5, 100)", Engine.Look().Split('\n')[1]);
    }

    [Fact]
    public void EscapeQuitsFromASceneLoadedAfterTitle() {
        Engine.Load("Title");
        Engine.Frame(press: true);
        Engine.Frame();
        Assert.False(Engine.HasQuit);

        // CutScene builds no LeaveGame of its own, so this checks that Escape is still answered
        // after Title's objects are cleared.
        Engine.Frame(escape: true);

        Assert.True(Engine.HasQuit);
    }

    [Fact]
    public void CutSceneRunsTheStoryThroughEachDayToTheEnd() {
        Engine.Load("CutScene");
        Engine.Frame();
        List<string> seen = new List<string>();
        // Each press moves the story on; on reaching Main the test reloads CutScene at once
        // instead of playing the day, and 200 presses bound the loop.
        for (int i = 0; i < 200 && Engine.Scene != "End"; i++) {
            Engine.Frame(press: true);
            if (Engine.Scene == "Main") {
                seen.Add("Main");
                Engine.Load("CutScene");
                Engine.Frame();
            }
            seen.Add(Engine.Scene == "End" ? "End" : Find<Text>().text + " over " + Newest(n => true).GetComponent<SpriteRenderer>().sprite.name);
        }
        string story = string.Join("|", seen);

        Assert.StartsWith("Maybe I can pass my zine out there. over cutscene1|", story);
        Assert.Contains("|...and go to work. over cutscene1|Main|This town is an artistic paradise. over cutscene2|", story);
        Assert.Contains("|- Yeah, That's Bianca. over cutscene5|HERE IS MY ZINE! over cutscene6|", story);
        Assert.EndsWith("|DAY NADA! over cutscene6|End", story);
        Assert.Equal(4, seen.Count(s => s == "Main"));
        Assert.DoesNotContain("initialize", story);
    }

    [Fact]
    public void MainPlacesABackingAndRainsWordsUntilStopped() {
        Engine.Load("Main");
        // Ten seconds is 500 frames, enough here for words to appear.
        Run(10);

        GameObject backing = Newest(n => n.StartsWith("backing"));
        Assert.Equal("(0, 4, 100)", backing.transform.position.ToString());
        Assert.Equal(3.8f, backing.transform.localScale.x);
        GameObject[] words = Words();
        Assert.NotEmpty(words);
        Assert.All(words, word => {
            Assert.Equal(5, word.transform.position.y);
            Assert.InRange(word.transform.position.x, -3, 3);
            Assert.NotNull(word.GetComponent<BoxCollider>());
            Assert.True(word.GetComponent<Rigidbody>().constraints.HasFlag(RigidbodyConstraints.FreezePositionZ));
        });

        // After SetRaining(false), another ten seconds must neither add nor remove words.
        Find<InstantiateSprite>().SetRaining(false);
        Run(10);
        Assert.Equal(words.Length, Words().Length);
    }

    [Fact]
    public void DraggingAWordClicksAtANoteAndDropsItWhereReleased() {
        // The asserts below expect z -0.1 after the first pickup and -0.2 after the next, counted
        // from this level of 0.
        TextMovability.currentSpriteLevel = 0;
        Engine.Load("Main");
        while (Words().Length == 0) Engine.Frame();
        Find<InstantiateSprite>().SetRaining(false);
        Engine.Frame();
        GameObject word = Words()[0];

        Engine.Mouse = word.transform.position;
        Engine.Frame(press: true);
        float pitch = Find<DeterminePitch>().GetComponent<AudioSource>().pitch;
        Assert.Contains(pitch, new[] { 1f, 1.125f, 1.265625f, 1.351524f, 1.5f, 1.6875f, 1.89843f });
        Assert.Contains("play click pitch", _output.ToString());
        Engine.Mouse = new Vector3(1, -1, 0);
        Engine.Frame();
        Engine.Frame(release: true);
        Engine.Mouse = new Vector3(2, 2, 0);
        Engine.Frame();
        // The word stays where it was released, at (1, -1), although the mouse moved on to (2, 2).
        Assert.Equal("(1, -1, -0.1)", word.transform.position.ToString());
        Assert.True(word.GetComponent<Rigidbody>().isKinematic);

        Engine.Mouse = new Vector3(1, -1, 0);
        Engine.Frame(press: true);
        Assert.Equal("(1, -1, -0.2)", word.transform.position.ToString());
        // Dragging to x 4.5 must remove the word from the scene.
        Engine.Mouse = new Vector3(4.5f, -1, 0);
        Engine.Frame();
        Assert.DoesNotContain(word, Engine.Objects);

        _output.GetStringBuilder().Clear();
        // No word is expected at (0, -4), so a press there must play nothing.
        Engine.Mouse = new Vector3(0, -4, 0);
        Engine.Frame(press: true);
        Assert.DoesNotContain("play", _output.ToString());
    }

    [Fact]
    public void AlarmEndsTheDayWithAZinePage() {
        // zinePage is static, so it is set to give the Page_1 file name checked below.
        ScreenShotter.zinePage = 1;
        Engine.Load("Main");
        // The alarm must not sound by 29.5 s but must by 30.5 s.
        Run(29.5f);
        Assert.DoesNotContain("play alarm1", _output.ToString());
        Run(1);
        Assert.Contains("play alarm1 pitch 1", _output.ToString());

        Run(10);
        Assert.False(Find<EmptyUnusedClips>().gameObject.activeSelf);
        int words = Words().Length;
        Run(3);
        Assert.Equal(words, Words().Length);
        Assert.True(Engine.Objects.Single(o => o.name == "Beat").GetComponent<AudioSource>().mute);
        Assert.Contains("play alarm2 pitch 1", _output.ToString());
        // The path is read from the printed screenshot line, and the file must exist on disk.
        string path = Regex.Match(_output.ToString(), @"screenshot (Screenshots/[\d.]+Y[\d.]+Page_1zine\.png)").Groups[1].Value;
        Assert.True(File.Exists(path));
        Assert.Equal("Main", Engine.Scene);

        Run(2);
        Assert.Equal("CutScene", Engine.Scene);
        Assert.Equal(2, ScreenShotter.zinePage);
    }

    [Fact]
    public void EndFadesTowardWhiteThenTowardBlack() {
        Engine.Load("End");
        Run(1);
        float early = Camera.main.backgroundColor.r;
        Run(8);
        float white = Camera.main.backgroundColor.r;
        Run(2);

        // Only the red channel is compared: it rises between 1 s and 9 s, stays below 1, then
        // falls by 11 s.
        Assert.True(0 < early && early < white && white < 1);
        Assert.True(Camera.main.backgroundColor.r < white);
    }

    [Fact]
    public void GaussianStaysWithinTheDeviation() {
        // 1000 draws of Gaussian(2, 1) must all lie within one deviation, between 1 and 3.
        for (int i = 0; i < 1000; i++) Assert.InRange(Distributions.Gaussian(2, 1), 1, 3);
    }

    [Fact]
    public void NullWordsAreDrawnAgainAndANullBackingLeavesNone() {
        Engine.Load("Main");
        // Swapped after Load but before any Frame, so the scripts' Start already sees these
        // arrays.
        Find<InstantiateSprite>().sprites = new Sprite[] { null, new Sprite { name = "only" } };
        Find<PlaceBacking>().backgrounds = new Sprite[] { null };
        Run(10);

        Assert.NotEmpty(Words());
        Assert.All(Words(), word => Assert.Equal("only", word.GetComponent<SpriteRenderer>().sprite.name));
        Assert.Null(Newest(n => n.StartsWith("backing")));
        // Every object with a SpriteRenderer must be a word, so no backing was placed.
        Assert.Equal(Words().Length, Engine.Objects.Count(o => o.GetComponent<SpriteRenderer>() != null));
    }
}
