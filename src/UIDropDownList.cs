/*
 * Language dropdown handler that sets the selected item name as the language and refreshes the
 * localized UI through UIManager.
 */
using UnityEngine;

public class UIDropDownList : MonoBehaviour {

    public void OnSelectionChange(string selectedItemName)
    {
        Debug.Log("OnSelect " + selectedItemName);
        GenericSingletonClass<LanguageManager>.Instance.setLanguage(selectedItemName);
        UIManager.getInstance().UpdateLanguage();
    }

}
