/*
 * Slider change handler that passes the slider's current value to the SFX volume.
 */
using UnityEngine;

public class SlideSFX : MonoBehaviour {

    [SerializeField]
    private UISlider mySlider;

    public void OnValueChange() {
        GenericSingletonClass<InGameSoundManager>.Instance.SFXChangeVolume(mySlider.value);
    }
}
