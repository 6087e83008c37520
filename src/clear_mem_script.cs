/*
 * Deletes all PlayerPrefs on every click after the fifth.
 */
using UnityEngine;

public class clear_mem_script : MonoBehaviour {

    int i;

    void OnClick()
    {
        Debug.Log("+sdfsdfsdf");
        i = i + 1;
        if (i > 5) { PlayerPrefs.DeleteAll(); }
    }
}
