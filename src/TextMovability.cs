/*
 * Makes a spawned sprite draggable: pressing it plays the shared click sound at this sprite's note
 * and pins it, spinning, to the mouse. Release makes the body kinematic so it stays where dropped.
 */
using UnityEngine;

public class TextMovability : MonoBehaviour {

    private float rotationSpeed = 80f;
    private int rotationDirection = 1;

    public static float currentSpriteLevel;

    Transform _transform;
    Rigidbody _rigidbody;
    Vector3 mousePos;

    private bool held;

    AudioSource noise_click;
    DeterminePitch pitchChanger;

    int myNoteInt;

    private float xBoundaryABS = 4f;

    void OnMouseDown() {

        held = true;
        // This is static, so each grab of any sprite puts the grabbed one 0.1 lower in z than the
        // previous grab.
        currentSpriteLevel -= 0.1f;
        rotationDirection *= -1;

        noise_click.Play();
        pitchChanger.PitchChange(myNoteInt);

    }

    void OnMouseUp() {

        held = false;
        // Kinematic stops gravity and collisions from moving the dropped sprite.
        _rigidbody.isKinematic = true;

    }

    // Use this for initialization
    void Start () {

        _transform = gameObject.GetComponent<Transform>();
        _rigidbody = gameObject.GetComponent<Rigidbody>();

        noise_click = GameObject.FindGameObjectWithTag("noise_click").GetComponent<AudioSource>();
        pitchChanger = noise_click.gameObject.GetComponent<DeterminePitch>();

        myNoteInt = pitchChanger.GetPitch();

    }
	
	// Update is called once per frame
	void Update () {

        if (held) {

            mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            _transform.position = new Vector3(mousePos.x, mousePos.y, currentSpriteLevel);
            _transform.Rotate(Vector3.forward * rotationSpeed * Time.deltaTime * rotationDirection);

        }

        // Sprites past |x| > 4 are destroyed, whether held or falling.
        if (Mathf.Abs(_transform.position.x) > xBoundaryABS) Destroy(this.gameObject);

    }
}
