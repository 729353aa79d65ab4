/*
 * On start, offsets this object's main texture by (2.1, 0.5). It logs and stops if no Renderer is
 * attached.
 */
using UnityEngine;

public class Test1 : MonoBehaviour {

	// Use this for initialization
	void Start () {
       Renderer rend = GetComponent<Renderer>();
          if( rend == null )
        {
            Debug.Log("1236");
            return;
        }
       Vector2 v2 = new Vector2(2.1f, 0.5f);
       rend.material.SetTextureOffset("_MainTex",v2);
	}
}
