/*
 * Eases the camera's background color toward white or black every frame, and forces a direction
 * switch every ten seconds.
 */
using UnityEngine;

public class FadeToWhite : MonoBehaviour {

    Camera _camera;
    Color currentColor;

    float timer;
    bool moveToWhite = true;
    public float speed = 1f;
    private float cycle = 10;

    private void Fade() {
        

        if (moveToWhite) {
            currentColor = GetComponent<Camera>().backgroundColor;
            if (currentColor == Color.white) {
                moveToWhite = false;
            }
            // Lerp with t = deltaTime * speed covers a share of the remaining gap, about 0.017 of
            // it per frame at 60 fps with speed 1, so the color slows as it nears the target.
            _camera.backgroundColor = Color.Lerp(currentColor, Color.white, Time.deltaTime*speed);
        }

        // This is a separate if, so a frame that just reached white flips moveToWhite and starts
        // back toward black in that same frame.
        if (!moveToWhite) {
            currentColor = GetComponent<Camera>().backgroundColor;
            if (currentColor == Color.black) {
                moveToWhite = true;
            }
            _camera.backgroundColor = Color.Lerp(currentColor, Color.black, Time.deltaTime * speed);
        }
    }

    // Use this for initialization
    void Start () {

        _camera = gameObject.GetComponent<Camera>();

    }

	// Update is called once per frame
	void Update () {

        timer += Time.deltaTime;
        if (timer > cycle) {
            moveToWhite = !moveToWhite;
            timer = 0;
        }
        Fade();
        
    }
}
