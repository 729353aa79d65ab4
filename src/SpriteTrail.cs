/*
 * Exposes Init and SetEnable hooks whose bodies are empty.
 */
using UnityEngine;
using UnityEngine.UI;
public class SpriteTrail : MonoBehaviour {

    public void Init()
    {

    }

    public void SetEnable(bool isEnable)
    {
    }

}
