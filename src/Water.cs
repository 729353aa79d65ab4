/*
 * Raises the water 100 units per second until its local y reaches 120. Reset puts it back at y
 * -223, and Start publishes it through the static getInstance.
 */
using UnityEngine;

public class Water : MonoBehaviour {
    public static Water _instance;
    public static Water getInstance() {
        return _instance;
    }

    // Use this for initialization
    void Start ()
    {
        _instance = this;
    }

    

    public void Reset() {
        transform.localPosition = new Vector3(5, -223.0f, -0.15f);
    }

    // Update is called once per frame
    void Update ()
    {
        if (transform.localPosition.y < 120.0f ) {
            transform.localPosition += new Vector3(0.0f, Time.deltaTime * 100.0f, 0.0f);
        }
    }
}
