/*
 * Acts as an alarm clock for the Main scene: each time timer passes cycle, NextStep advances one
 * stage and sets the next wait. The stages sound the alarm, then clear and stop the sprite rain,
 * then take a screenshot with a second alarm clip, then load CutScene.
 */
using UnityEngine;

public class ScreenShotter : MonoBehaviour {

    /// <summary>
    /// These statics are set once per run in Start, so every page's file name shares the same
    /// fingerPrint1.
    /// </summary>
    public static bool fingerPrintGenerated;
    public static float fingerPrint1;
    public static float fingerPrint2;

    bool shotTaken = false;
    public static int zinePage = 1;

    //Alarm Clock

    public float cycle = 30;
    private float timer;

    bool snoozeHit;
    public float snoozelength = 10;

    void TakeShot() {
        if (!shotTaken) {
            fingerPrint2++;
            // fingerPrint2 is incremented before the name is built. For example, fingerPrint1
            // 1234.5, fingerPrint2 500 and page 1 give Screenshots/1234.5Y501Page_1zine.png.
            ScreenCapture.CaptureScreenshot("Screenshots/" + fingerPrint1 + "Y" + fingerPrint2 + "Page_" + zinePage + "zine" + ".png");
            shotTaken = true;
            zinePage++;
            Debug.Log("Screenshots/" + fingerPrint1 + "Y" + fingerPrint2 + "N" + zinePage + "zine" + ".png");
        }
    }

    public GameObject alarm_noise;
    AudioSource alarm_audio;
    public AudioClip[] alarm_clips;
    public GameObject beat_noise;
    AudioSource beat_audio;
    public GameObject mainBrain;
    InstantiateSprite _instantiateSprite;
    public GameObject bottomBoundary;
    EmptyUnusedClips _emptyUnused;

    bool emptied = false;

    void NextStep() {

        // With the default values, the alarm sounds after 30 s, clearing follows 10 s later, the
        // shot 3 s after that, and the scene change 2 s after the shot.
        if (!snoozeHit) {
            alarm_audio.Play();
            snoozeHit = true;
            cycle = snoozelength;
            timer = 0;
            return;
        }

        if (snoozeHit && !emptied) {

            _emptyUnused.DeactivateBottom();
            _instantiateSprite.SetRaining(false);
            emptied = true;
            cycle = 3;
            timer = 0;
            return;

        }

        if (emptied && !shotTaken) {
            beat_audio.mute = true;
            // This needs at least two entries in alarm_clips.
            alarm_noise.GetComponent<AudioSource>().clip = alarm_clips[1];
            alarm_audio.Play();
            TakeShot();
            cycle = 2;
            timer = 0;
            return;
        }

        if (shotTaken) {
            Application.LoadLevel("CutScene");
            return;
        }

    }

    // Use this for initialization
    void Start() {

        if (!fingerPrintGenerated) {
            fingerPrint1 = Random.Range(0.1f, 9999);
            fingerPrint2 = Random.Range(0.1f, 1000);
            fingerPrintGenerated = true;
        }

            _emptyUnused = bottomBoundary.GetComponent<EmptyUnusedClips>();
            _instantiateSprite = mainBrain.GetComponent<InstantiateSprite>();
            alarm_audio = alarm_noise.GetComponent<AudioSource>();
            beat_audio = beat_noise.GetComponent<AudioSource>();


    }

	// Update is called once per frame
	void Update () {

        timer += Time.deltaTime;
        if (timer > cycle) NextStep();

    }
}
