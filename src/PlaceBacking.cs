/*
 * Places one randomly picked background sprite when the scene starts, at x 0, y 4 and z 100,
 * scaled uniformly by size.
 */
using UnityEngine;

public class PlaceBacking : MonoBehaviour {

    public Sprite[] backgrounds;

    void MakeBacking() {
        int rand = Random.Range(0, backgrounds.Length);

        // If the picked slot is null, no backdrop is created and there is no retry.
        if (backgrounds[rand] != null) {

            GameObject spriteObject = new GameObject();
            SpriteRenderer _spriteRenderer = spriteObject.AddComponent<SpriteRenderer>();
            _spriteRenderer.sprite = backgrounds[rand];

            spriteObject.transform.position = (new Vector3(0, 4, 100));
            spriteObject.transform.localScale = (new Vector3(size, size, size));
        }
    }

    public float size = 3.8f;

    // Use this for initialization
    void Start () {

        MakeBacking();

    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
