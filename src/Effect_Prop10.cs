/*
 * For eight seconds, spawns a clone of a reference object every 0.1 seconds at a random height on
 * the right side, scales it randomly and tweens it up and to the left, destroying each clone when
 * its tween ends; afterwards it removes this component.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Effect_Prop10 : MonoBehaviour
{

    [SerializeField]
    private GameObject myObj_Ref;

    private float myGenTimer ;
    private float myTimer = 8;
    // Use this for initialization
    void Start()
    {
        myGenTimer = 0.1f;
    }

    // Update is called once per frame
    void Update()
    {
        if (myTimer > 0)
        {
            myTimer -= Time.deltaTime;
            myGenTimer += Time.deltaTime;
            // Spawning stops once one second or less remains; clones already tweening keep moving
            // and are destroyed on completion.
            if (myGenTimer >= 0.1f && myTimer >1)
            {
                myGenTimer = 0;

                GameObject gObj = GameObject.Instantiate(myObj_Ref, gameObject.transform);

                // Integer Range excludes 150, so y runs from -790 to 1490 in steps of 10.
                float rand_y  = UnityEngine.Random.Range(-79, 150)*10;

                gObj.SetActive(true);
                gObj.transform.localPosition = new Vector3(800, rand_y, 0.1f);

                // Integer Range gives -3 to 3, so scale runs from 0.7 to 1.3.
                float rand = UnityEngine.Random.Range(-3, 4)/10.0f;
                gObj.transform.localScale = new Vector3(1 + rand, 1 + rand, 1);

                // Integer Range(3, 5) gives a 3 or 4 second tween covering 2600 left and 2600 up.
                LeanTween.moveLocal(gObj, gObj.transform.localPosition + new Vector3(-2600, 2600, 0) , UnityEngine.Random.Range(3, 5)).setOnComplete(()=> {
                    GameObject.DestroyObject(gObj);
                });
            }
        }
        else
        {
            Destroy(this);
            

        }
    }
}
