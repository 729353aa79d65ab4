/*
 * Destroys its GameObject when a positive myTimer counts down to zero; a timer left at 0 never
 * triggers, and DestorySelf destroys the object at once.
 */
using UnityEngine;

public class Effect : MonoBehaviour
{
    public float myTimer = 0;

    // Update is called once per frame
    void Update()
    {
        if (myTimer > 0)
        {
            myTimer -= Time.deltaTime;
            if (myTimer <= 0)
            {
                Destroy(gameObject);
            }
        }
    }

    void DestorySelf()
    {
        Destroy(gameObject);
    }
}
