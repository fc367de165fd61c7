using UnityEngine;

public class EmptyUnusedClips : MonoBehaviour {

    /// <summary>
    /// Called by ScreenShotter once the snooze ends; disables this whole object.
    /// </summary>
    public void DeactivateBottom() {
        gameObject.SetActive(false);
    }

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
