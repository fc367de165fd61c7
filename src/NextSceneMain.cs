using UnityEngine;

public class NextSceneMain : MonoBehaviour {

    // Use this for initialization
    void Start () {

    }

    // Update is called once per frame
    void Update () {

        // Any left click loads CutScene, which must be in the build settings.
        if (Input.GetMouseButtonDown(0)) Application.LoadLevel("CutScene");
    }
}
