using UnityEngine;

public class Distributions : MonoBehaviour {

    /// <summary>
    /// Redraws until |x1| &lt;= |x2|, which favours small offsets: the result stays within average
    /// ± dev and peaks at average.
    /// </summary>
    public static float Gaussian(float average, float dev) {

        float x1 = 1.0f;
        float x2 = 0;

        for (x2 = 0; Mathf.Abs(x1) > Mathf.Abs(x2);
            x1 = Random.Range(-dev, dev), x2 = Random.Range(-dev, dev)) {
        }
        return average + x1;
    }

    // Use this for initialization
    void Start () {

    }

        // Update is called once per frame
        void Update () {
		
	}

}
