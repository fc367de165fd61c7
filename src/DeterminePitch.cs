/*
 * Holds a table of playback pitch multipliers for the click sound's AudioSource. Each spawned
 * sprite draws an index once with GetPitch, and PitchChange sets the source's pitch from that
 * index on every click.
 */
using UnityEngine;

public class DeterminePitch : MonoBehaviour {

    AudioSource _audioSource;
    private float[] pitches = new float[12];

    private float note1 = 1.0f;
    private float note3 = 1.125f;
    private float note5 = 1.265625f;
    private float note6 = 1.351524f;
    private float note8 = 1.5f;
    private float note10 = 1.6875f;
    private float note12 = 1.89843f;

    public int GetPitch() {
        // The integer overload of Random.Range excludes its upper bound, so this returns 0 to 5.
        return Random.Range(0, 6);
    }

    public void PitchChange(int noteInt) {
        _audioSource.pitch = pitches[noteInt];
    }

    // Use this for initialization
    void Start () {

        _audioSource = gameObject.GetComponent<AudioSource>();

        pitches[0] = note1;
        pitches[1] = note3;
        pitches[2] = note5;
        pitches[3] = note6;
        pitches[4] = note8;
        pitches[5] = note10;
        pitches[6] = note12;
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
