/*
 * Runs the dialogue scene: fills a table of lines, places a backdrop for the current cut scene,
 * and shows the next line on each mouse click. Static phraseNum and cutScene carry progress across
 * scene loads, so returning from Main resumes the dialogue. Marker lines load Main, swap the
 * backdrop mid-dialogue, or load End.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlaceCutScene : MonoBehaviour {

    public Sprite[] cutScenes;
    /// <summary>
    /// These are static, so the values survive Application.LoadLevel and a new instance picks up
    /// where the last one stopped.
    /// </summary>
    public static int cutScene;
    public static int phraseNum;

    public float yPos = 1.5f;
    public float size = 2f;

    public GameObject _textObject;
    Text _text;

    public void ShowCutSceneBacking() {

        if (cutScenes[cutScene] != null) {

            GameObject spriteObject = new GameObject();
            SpriteRenderer _spriteRenderer = spriteObject.AddComponent<SpriteRenderer>();
            _spriteRenderer.sprite = cutScenes[cutScene];

            spriteObject.transform.position = (new Vector3(0, yPos, 100));
            spriteObject.transform.localScale = (new Vector3(size, size, size));
        }
    }

    /// <summary>
    /// Each PhrasePop pass appends 54 lines. A second pass after the catwoman marker lands at
    /// indices 54 to 107, which fits in 500 slots.
    /// </summary>
    string[] phrases = new string[500];
    int popIndex;
    void Say(string message) { phrases[popIndex] = message; popIndex++; }

    string cueGame = "I don't fucking know, something odd, Do I even have to initialize this?";
    string catWoman = "catwoman";
    string end = "the end";

    void PhrasePop() {
        Say("This will never be seen.");
        Say("After work, I think I might go to a show.");
        Say("Maybe I can pass my zine out there.");
        Say("It'll be fun.");
        Say("But first I'll have to make a zine!");
        Say("...and go to work.");
        Say(cueGame);
        Say("This town is an artistic paradise.");
        Say("I want to go to all of these shows!");
        Say("But I'm a sucker for puppet-theatre.");
        Say("How could I not be?");
        Say("Puppets are the best thing ever.");
        Say("Why wouldn't I like the best thing?");
        Say("That would kinda silly not to like the best thing.");
        Say("I kinda feel sorry for the other places now.");
        Say("But I can't feel too bad for them.");
        Say("After all, it's their fault for not having puppets.");
        Say("Sometimes I wonder how some places stay in business.");
        Say(cueGame);
        Say("During my lunch-break, I'm going to work on my zine!");
        Say("- You are making a zine?");
        Say("Yeah.");
        Say("- Cool.");
        Say(cueGame);
        Say("I'm going to a puppet-show, do you want to come?");
        Say("- No.");
        Say("Are you sure? There are going to be puppets there.");
        Say("- No thanks.");
        Say("I'm going to pass out my zine.");
        Say("- You made a zine?");
        Say("Yeah, I just have to make one more page.");
        Say("- Cool.");
        Say(cueGame);
        Say("Here's my zine!");
        Say("- Cool, thanks. You made this?");
        Say("Yup.");
        Say("- That's cool.");
        Say("I loved the puppet-show. Did you make that puppet?");
        Say("- Yup.");
        Say("That's awesome.");
        Say("...");
        Say("Is that a woman dressed as a cat balancing on bottles?");
        Say("- Yeah, That's Bianca.");
        Say(catWoman);
        Say("HERE IS MY ZINE!");
        Say("- Thanks.");
        Say("YOU ARE SO COOL!");
        Say("- Thanks.");
        Say("I think I spat on you a little bit, I'm really sorry.");
        Say("- That's ok, thanks for the zine.");
        Say("NO PROBLEM!");
        Say("...");
        Say("DAY NADA!");
        Say(end);
    }

    void ShowPhrase() {
        if (phrases[phraseNum] != null) _text.text = phrases[phraseNum];
    }

    void CutsceneInitialization() {
        Debug.Log(cutScene);
        // Incrementing before showing skips the current entry. On the first load, index 0 is
        // passed over and "After work..." at 1 shows. After returning from Main, the cueGame line
        // at 6 is passed over and index 7 shows.
        phraseNum++;
        ShowCutSceneBacking();
        PhrasePop();
        ShowPhrase();
        cutScene++;
    }

    // Use this for initialization
    void Start () {

        _text = _textObject.GetComponent<Text>();

        CutsceneInitialization();

    }
	
	// Update is called once per frame
	void Update () {

        if (Input.GetMouseButtonDown(0)) {
            phraseNum++;
            if (phrases[phraseNum] != null) {

                // A cueGame line loads Main without being shown.
                if (phrases[phraseNum] == cueGame) Application.LoadLevel("Main");
                else ShowPhrase();
                // The catwoman marker's text is overwritten in the same frame:
                // CutsceneInitialization steps past it, places the next backdrop and shows "HERE
                // IS MY ZINE!".
                if (phrases[phraseNum] == catWoman) CutsceneInitialization();
                // The end line is displayed and the End scene is loaded on that same click.
                if (phrases[phraseNum] == end) Application.LoadLevel("End");

            }
        }

    }
}
