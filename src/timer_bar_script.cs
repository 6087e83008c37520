/*
 * f1 sets the sv3 panel's draw depth to 0; f2 sets it to 2.
 */
using UnityEngine;

public class timer_bar_script : MonoBehaviour {
	void f1(){
		GameObject.Find ("sv3").GetComponent<UIPanel> ().depth = 0;
	}
	
	void f2(){
		GameObject.Find ("sv3").GetComponent<UIPanel> ().depth = 2;
	}
}
