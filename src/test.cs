/*
 * Draws two side-by-side IMGUI scroll views across the top 200 pixels. The left view shows
 * longString and the right a fixed label, and each scrolls over a full-screen content area.
 */
using UnityEngine;

public class test : MonoBehaviour {
    public int Count;
    Vector2 scrollPosition = Vector2.zero;
    string longString = "1234";
	
	// Update is called once per frame
    [SerializeField]
	void Update ()
    {
        
    }

    void OnGUI()
    {
        GUI.BeginGroup(new Rect(0, 0, Screen.width, 200));
        GUI.BeginGroup(new Rect(0, 0, Screen.width/2, 200));
        scrollPosition = GUI.BeginScrollView(new Rect(0, 0, Screen.width / 2, 200), scrollPosition, new Rect(0, 0, Screen.width, Screen.height));
        GUI.Label(new Rect(0, 0, 200, 200), this.longString);
        GUI.EndScrollView();
        GUI.EndGroup();
        GUI.BeginGroup(new Rect(Screen.width / 2, 0, Screen.width/2, 200));
        
        // Both views read and write the same scrollPosition, so scrolling either one moves the
        // other too.
        scrollPosition = GUI.BeginScrollView(new Rect(0, 0, Screen.width/2, 200), scrollPosition, new Rect(0, 0, Screen.width, Screen.height));
        GUI.Label(new Rect(0, 0, 200, 200), "2345");
        GUI.EndScrollView();
        GUI.EndGroup();
        GUI.EndGroup();
    }
}
