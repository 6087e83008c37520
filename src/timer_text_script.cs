/*
 * On each NGUI input event, logs the text and calls wheel_script.checktime.
 */
using UnityEngine;

public class timer_text_script : MonoBehaviour {
	
	void OnInput ( string i ) {
		print(i+" "+GetComponent<UIInput>().value);
		GameObject.Find("wheel").GetComponent<wheel_script>().checktime();
	}
}
