/*
 * Slider change handler that passes the slider's current value to the BGM volume.
 */
using UnityEngine;

public class SlideBgm : MonoBehaviour {

    [SerializeField]
    private UISlider mySlider;

    public void OnValueChange() {
        GenericSingletonClass<InGameSoundManager>.Instance.BGMChangeVolume(mySlider.value);
    }

}
