/*
 * Starts its Animator by setting the integer parameter Status to 1, and offers methods that
 * destroy the object or spawn a Smoke prefab under the game root at the same spot.
 */
using UnityEngine;

public class EffectExplode : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        Animator anim = GetComponent<Animator>();
        anim.SetInteger("Status", 1);
    }

    void SelfDestory()
    {
        Destroy(gameObject);
    }

    void CreateSmoke()
    {
        GameObject obj = GameObject.Instantiate(Resources.Load<GameObject>("Prefab/Smoke")) as GameObject;
        obj.transform.parent = Game.getInstance().getRootObject().transform;
        obj.transform.localScale = new Vector3(1, 1, 1);

        obj.transform.position = transform.position;
        // After copying the world position, local z is forced to -6, so the smoke sits at a fixed
        // local depth within the root.
        obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, -6);
    }

}
