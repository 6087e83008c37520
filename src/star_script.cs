/*
 * Adds its entry to "favs" when clicked, then plays the star_ring sound and the star_fadein
 * animation. Entries are written as "name|dir|num;".
 */
using UnityEngine;

public class star_script : MonoBehaviour {
	public string _name;
	public int dir;
	public int num;
	
	public int point;
	void OnClick(){
		addtofav(_name,dir,num);
		GameObject.Find ("star_ring").audio.Play ();
		GameObject.Find ("fav").animation.Play ("star_fadein");
	}
	
	
	public void addtofav(string name,int dir,int num){
		if(!PlayerPrefs.HasKey("favs")){
			PlayerPrefs.SetString("favs","");
		}
		
		string a=PlayerPrefs.GetString("favs");
		
		bool b=false;
		if(a.Length > 0){
			string[] e=a.Split(';');
			for (int i=0; i<e.Length; i++) {
				string item=e[i];
				string[] _it=item.Split('|');
				if(_it.Length==3){
					// Existing entries match by dir and num; a match leaves "favs" unchanged,
					// otherwise the entry is appended with its trailing ';'.
					if(System.Convert.ToInt32(_it[1]) == dir &&
					   System.Convert.ToInt32(_it[2]) == num){
						b=true;
						break;
					}
				}
			}
		}

		if(!b){
			PlayerPrefs.SetString ("favs", a+name+"|"+dir+"|"+num+";");
		}
	}
}
