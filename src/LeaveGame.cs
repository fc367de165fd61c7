using UnityEngine;

public class LeaveGame : MonoBehaviour {

	// Use this for initialization

	void Awake () {
        // Survives scene loads so Escape quits from every scene.
        DontDestroyOnLoad(this.gameObject);
    }
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
	}
}
