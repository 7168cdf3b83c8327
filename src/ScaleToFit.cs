/*
 * Scales this object once, at load, so content laid out for an 800×1200 portrait or 1200×800
 * landscape-left design fills wider screens.
 */
using UnityEngine;

public class ScaleToFit : MonoBehaviour {
    private Transform myTransform;

	// Use this for initialization
	void Start () {
	
	}

    void Awake()
    {
        myTransform = transform;
        float fScaleRatio = 1.0f;

        if (Screen.orientation == ScreenOrientation.Portrait)
        {
            // Portrait target ratio is about 0.667. A 1536×2048 screen (0.75) scales by 1.125. A
            // 1080×1920 screen (0.5625) is narrower, so the scale stays 1.
            float fDesiredRatio = 800f / 1200f;
            float fCalculatedRatio = (float)Screen.width / (float)Screen.height;

            if (fCalculatedRatio >= fDesiredRatio)
            {
                fScaleRatio = fCalculatedRatio / fDesiredRatio;
            }
        }

        // Only LandscapeLeft is handled; other orientations keep a ratio of 1.
        if (Screen.orientation == ScreenOrientation.LandscapeLeft)
        {
			float fDesiredRatio = 1200f / 800f;
			float fCalculatedRatio = (float)Screen.width / (float)Screen.height;

			if (fCalculatedRatio > fDesiredRatio)
            {
                fScaleRatio = fCalculatedRatio / fDesiredRatio;
            }
        }

        // Multiplies the existing scale, so any scale set in the scene is kept and enlarged.
        myTransform.localScale = myTransform.localScale * fScaleRatio;
    }

	// Update is called once per frame
	void Update () {
	
	}
}
