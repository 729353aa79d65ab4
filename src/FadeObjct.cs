/*
 * Fades a sprite's alpha from 0.3 to 0 over a fifth of a second, then destroys the object.
 */
using UnityEngine;

public class FadeObjct : MonoBehaviour {

    private SpriteRenderer mySprite;
    private float myTimer =1;

	// Use this for initialization
	void Start () {
        mySprite = gameObject.GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
        if (mySprite != null)
        {
            myTimer -= 5*Time.deltaTime;

            // myTimer falls from 1 at five per second and Lerp clamps t, so alpha is 0.3 ×
            // myTimer, e.g. 0.15 after 0.1 s.
            mySprite.color = Color.Lerp(new Color(1,1,1,.0f), new Color(1, 1, 1, 0.3f), myTimer);
            if (myTimer <= 0)
            {
                Destroy(gameObject);
            }

        }
	}
}
