/*
 * While raining is on, spawns a random sprite at a random x along a fixed height after each
 * randomly drawn interval. Each spawned sprite gets physics, a collider and drag behavior.
 */
using UnityEngine;

public class InstantiateSprite : MonoBehaviour {

    public Sprite[] sprites;

    public float cycleAverage;
    public float cycleDeviation;
    private float cycle;
    private float timer;
    bool rainingText;

    void TimerStart() {
        timer = 0;
        // Distributions.Gaussian adds a random offset within plus or minus cycleDeviation to
        // cycleAverage.
        cycle = Distributions.Gaussian(cycleAverage, cycleDeviation);
    }

    void MakeSprite() {
        int rand = Random.Range(0, sprites.Length);

        // For a null slot, MakeSprite calls itself again to draw a new random index.
        if (sprites[rand] != null) {

            GameObject spriteObject = new GameObject();
            SpriteRenderer _spriteRenderer = spriteObject.AddComponent<SpriteRenderer>();
            _spriteRenderer.sprite = sprites[rand];

            Rigidbody _rigidbody = spriteObject.AddComponent<Rigidbody>();

            // Freezing z position and x/y rotation keeps the falling sprite in the screen plane,
            // turning only about z.
            _rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;

            spriteObject.AddComponent<BoxCollider>();

            spriteObject.AddComponent<TextMovability>();

            RandomHorizontal(spriteObject);
           
        } else { MakeSprite(); }

    }

    void RandomHorizontal(GameObject _gameObject) {

        float randX = Random.Range(xMin, xMax);

        _gameObject.transform.position = (new Vector3(randX, y, _gameObject.transform.position.z));
        
    }

    public void SetRaining(bool isRaining) {
        rainingText = isRaining;

    }

    public float xMin;
    public float xMax;
    public float y;

    // Use this for initialization
    void Start () {

        TimerStart();
        rainingText = true;

    }
	
	// Update is called once per frame
	void Update () {

        // Only the timer pauses while raining is off, so a later SetRaining(true) resumes the
        // countdown where it stopped.
        if (rainingText) timer += Time.deltaTime;

        if (timer > cycle) {
            MakeSprite();
            TimerStart();
        }

    }
}
