/*
 * Removes a favourite when clicked and redraws the favourites list. remfromfav drops every "favs"
 * entry whose dir and num equal this row's stored strings. It writes back and calls showfav2 only
 * if something matched. showfav2 rebuilds my_grid2 and gives each row's child 8 the dir and num it
 * will remove.
 */
using UnityEngine;

public class rem_script : MonoBehaviour {
	
	public string dir;
	public string num;
	void OnClick(){
		remfromfav(dir,num);
	}
	
	/// <summary>
	/// Kept items are written back each followed by ';'; malformed items are dropped from the
	/// rebuilt string.
	/// </summary>
	public void remfromfav(string dir,string num){
		if(!PlayerPrefs.HasKey("favs")){
			PlayerPrefs.SetString("favs","");
		}
		
		string a=PlayerPrefs.GetString("favs");
		string a2 = "";
		bool e=false;
		if(a.Length > 0){
			string[] b=a.Split(';');
			for (int i=0; i<b.Length; i++) {
				string item=b[i];
				string[] _it=item.Split('|');
				if(_it.Length==3){
					// Both sides are parsed as integers, so "03" matches 3; no break, so every
					// match is removed.
					if(System.Convert.ToInt32(_it[1]) == System.Convert.ToInt32(dir) &&
					   System.Convert.ToInt32(_it[2]) == System.Convert.ToInt32(num)){
						e=true;
					}else {
						a2+=item+";";
					}
				}
			}
		}

		if(e){
			PlayerPrefs.SetString ("favs", a2);
			showfav2();
		}
	}
	
	public void showfav2(){
		GameObject my_grid2 = GameObject.Find ("my_grid2");
		GameObject go = GameObject.Find ("but2");
		// Moves the template's child 8 to x 3.71 so the cloned rows carry it there.
		GameObject.Find ("but2").transform.GetChild(8).gameObject.transform.position = new Vector3(3.71f, 2.57f, 0);
		int size=my_grid2.transform.childCount;
		if(size>0){
			for(int i=0;i<size;i++){
				NGUITools.Destroy(my_grid2.transform.GetChild(0).gameObject);
			}
		}
		
		if(PlayerPrefs.HasKey("favs")){
		string a=PlayerPrefs.GetString("favs");
		string[] items=a.Split(';');
		int added=0;
		for (int j=0; j<items.Length; j++) {
			string item=items[j];
			string[] _it=item.Split('|');
			if(_it.Length==3){
				
				NGUITools.AddChild(my_grid2,go);

				// added counts only the rows actually added, so malformed items do not shift the
				// child index.
				Transform child = my_grid2.gameObject.transform.GetChild(added);
				child.collider.enabled=false;
				child.collider.enabled=true;
				Transform t = child.gameObject.transform.GetChild(2);
				Transform t2 = child.gameObject.transform.GetChild(3);

				// Child 8 of each row carries the rem_script that receives that row's entry
				// fields.
				rem_script rs = child.gameObject.transform.GetChild(8).gameObject.GetComponent<rem_script>();
				rs.dir=_it[1];
				rs.num=_it[2];

				int dir=System.Convert.ToInt32(_it[1]);
				int num=System.Convert.ToInt32(_it[2]);
				
				string str="";
				if(dir>9){str+=dir;}else str="0"+dir;
				
				string str1="";
				if(num>9){str1+=num;}else str1="0"+num;
				
				string str2=str+"/img/"+str1;
				
				t2.GetComponent<UI2DSprite>().sprite2D = Resources.Load(str2, typeof(Sprite)) as Sprite;
				child.GetComponent<but>().but_num=num;
				child.GetComponent<but>().chapter=dir;
				t.GetComponent<UILabel>().text = _it[0];
					added++;
			}
		}
		my_grid2.GetComponent<UIGrid>().Reposition();
		}

	}
}
