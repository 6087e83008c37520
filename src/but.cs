using UnityEngine;

/// <summary>
/// A list button. but_num 0 is the recipe page's back button; chapter 0 is a chapter button, which
/// opens chapter but_num; any other is a recipe or favourite row, which opens recipe but_num of
/// chapter.
/// </summary>
public class but : MonoBehaviour {
	public int but_num;
	public int chapter;

	void OnClick(){
		foundation f = new foundation();
		if(but_num==0){
			f.back();
		}else if(chapter==0){
			GameObject.Find ("title2").GetComponent<UILabel> ().text = transform.GetChild(0).GetComponent<UILabel> ().text;
			f.nextmenu(but_num);
		}else{
			// openbook saves title3's text as the favourite's name.
			GameObject.Find ("title3").GetComponent<UILabel> ().text = transform.GetChild(2).GetComponent<UILabel> ().text;
			f.openbook(chapter,but_num);
		}
	}
}
