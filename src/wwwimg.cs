/*
 * Downloads an image when the object is clicked and shows it in the wwwimg object's sprite.
 * OnClick starts go, which waits for the download and builds a sprite from the whole texture, or
 * logs the error when one is reported. go2 fetches a URL and only logs the result.
 */
using UnityEngine;
using System.Collections;


public class wwwimg : MonoBehaviour {
	
	
	public string url = "http://upload.wikimedia.org/wikipedia/commons/d/db/Patern_test.jpg";
	
	
	IEnumerator go () {
		WWW www = new WWW(url);
		yield return www;
		if (www.error == null)
		{
			UI2DSprite img = GameObject.Find("wwwimg").GetComponent<UI2DSprite>();
			img.sprite2D=Sprite.Create(www.texture,new Rect(0, 0, www.texture.width, www.texture.height),new Vector2(0,0));
			img.MakePixelPerfect();

			UIWidget ww = GameObject.Find("wwwimg").GetComponent<UIWidget>();
			
			int w = ww.width;
			int h = ww.height;
			// For example, 800 by 600 becomes 400 by 300.
			ww.width = 400;
			// Scaled to a width of 400, keeping the picture's proportions.
			ww.height = 400*h/w;
		}
		else
			Debug.Log("WWW Error: "+ www.error);
	}    
	
	IEnumerator go2 (string url, string filename) {
		Debug.Log(url+" "+filename);
		WWW www = new WWW(url);
		yield return www;
		Debug.Log(www.progress);
		if (www.error == null)
		{
			Debug.Log("CALLBACK: "+ www.data); 
		}
		else
			Debug.Log("WWW Error: "+ www.error);
	} 
	
	void OnClick () {
		StartCoroutine(go());
	}
}
