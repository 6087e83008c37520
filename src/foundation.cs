/*
 * Builds and drives a three-screen reading menu with NGUI. run() themes the scene from the
 * "config" text resource and fills my_grid with one button per chapter from "name". nextmenu()
 * fills my_grid2 with the chapter's entries from "CC/name". openbook() turns the entry's HTML-like
 * text into stacked header, image and text widgets inside sv3. Each screen switch plays an ANI
 * animation and sets but_menu.R and cam_script.back_but_mode together. Favourites live in the
 * PlayerPrefs key "favs" as ';'-separated "name|dir|num" entries, shared with star_script and
 * rem_script.
 */
using UnityEngine;
using System;
using System.Text;

public class foundation
{
	public void log(string s)
	{
		Debug.Log (s);
	}
	
	/// <summary>
	/// Loads a TextAsset from Resources and returns its lines; a missing asset makes res_text null
	/// and the .text access throws.
	/// </summary>
	public string[] getText(string res)
	{
		TextAsset res_text = (TextAsset)Resources.Load(res, typeof(TextAsset));
		string str = res_text.text;
		// Splitting on '\n' keeps any '\r' from CRLF files, and a trailing newline yields an empty
		// last entry.
		string[] lines = str.Split('\n');
		return lines;
	}
	
	/// <summary>
	/// Static, so the colours chosen by the last run() are shared by every foundation instance.
	/// </summary>
	static Color _color,_color2;
	public GameObject _e;
	
	/// <summary>
	/// Must run while my_grid is still empty, because each new button is fetched back by its loop
	/// index.
	/// </summary>
	public void run(){
		// Template object cloned once per chapter into my_grid.
		GameObject go = GameObject.Find("but");
		
		TextAsset res_text = (TextAsset)Resources.Load("config", typeof(TextAsset));
		string str = res_text.text;
		Debug.Log ("THEME: '"+str+"'");
		string[] config = str.Split('\n');
		// The first config line is ';'-separated: field 0 is the theme name, field 1 the title
		// text, and an optional field 3 equal to "banner" shifts b_bar. At least two fields are
		// required or s[1] throws.
		string[] s = config[0].Split(';');
		if(s.Length>3 && s[3]=="banner"){
			Debug.Log ("BANNER: '"+s[3]+"'"+s.Length);			
			Vector3 vv=GameObject.Find("b_bar").transform.position;
			// Raises b_bar by 0.1724138 world units and keeps its x and z.
			GameObject.Find("b_bar").transform.position = new Vector3(vv.x,vv.y+0.1724138f,vv.z);
		}
		
		GameObject.Find ("title").GetComponent<UILabel> ().text = s [1];
		// _color is the theme tint and _color2 the contrasting icon colour (black or white); an
		// unknown name falls to white with black icons.
		switch(s[0]){
		case "red":
			_color = new Color(1f, 0.5f, 0.5f, 1f);
			_color2 = new Color(0f, 0f, 0f, 1f);
			break;
		case "green":
			_color = new Color(0.5f, 1f, 0.5f, 1f);
			_color2 = new Color(0f, 0f, 0f, 1f);
			break;
		case "blue":
			_color = new Color(0.5f, 0.5f, 1f, 1f);
			_color2 = new Color(1f, 1f, 1f, 1f);
			break;
		case "original_blue":
			_color = new Color(0.43f, 0.67f, 0.83f, 1f);
			_color2 = new Color(1f, 1f, 1f, 1f);
			break;
		case "original_grey":
			_color = new Color(0.93f, 0.93f, 0.93f, 1f);
			_color2 = new Color(0f, 0f, 0f, 1f);
			break;
		case "original_darkgrey":
			_color = new Color(0.73f, 0.73f, 0.73f, 1f);
			_color2 = new Color(1f, 1f, 1f, 1f);
			break;
		case "original_yellow":
			_color = new Color(0.98f, 0.86f, 0.3f, 1f);
			_color2 = new Color(0f, 0f, 0f, 1f);
			break;	
		case "cyan":
			_color = new Color(0f, 0.6f, 0.6f, 1f);
			_color2 = new Color(1f, 1f, 1f, 1f);
			break;
		case "magenta":
			_color = new Color(0.8f, 0f, 0.8f, 1f);
			_color2 = new Color(1f, 1f, 1f, 1f);
			break;
		case "orange":
			_color = new Color(1f, 0.8f, 0.2f, 1f);
			_color2 = new Color(0f, 0f, 0f, 1f);
			break;
		case "brown":
			_color = new Color(0.64f, 0.45f, 0.26f, 1f);
			_color2 = new Color(1f, 1f, 1f, 1f);
			break;
		case "dpink":
			_color = new Color(0.98f, 0.65f, 0.88f, 1f);
			_color2 = new Color(0f, 0f, 0f, 1f);
			break;
		case "lblue":
			_color = new Color(0.24f, 0.43f, 0.62f, 1f);
			_color2 = new Color(1f, 1f, 1f, 1f);
			break;
		case "lcyan":
			_color = new Color(0.6f, 0.7f, 0.9f, 1f);
			_color2 = new Color(0f, 0f, 0f, 1f);
			break;
		case "lgreen":
			_color = new Color(0.6f, 0.77f, 0.43f, 1f);
			_color2 = new Color(0f, 0f, 0f, 1f);
			break;
		case "lorange":
			_color = new Color(0.97f, 0.62f, 0.13f, 1f);
			_color2 = new Color(0f, 0f, 0f, 1f);
			break;
		case "lpink":
			_color = new Color(1f, 0.36f, 0.36f, 1f);
			_color2 = new Color(1f, 1f, 1f, 1f);
			break;	
		case "nmagenta":
			_color = new Color(0.66f, 0.28f, 0.63f, 1f);
			_color2 = new Color(1f, 1f, 1f, 1f);
			break;
			
		default:
			_color = new Color(1f, 1f, 1f, 1f);
			_color2 = new Color(0f, 0f, 0f, 1f);
			break;
		}
		// Only _color2 is applied here, to the rating and support icons.
		GameObject.Find("icon_rating").GetComponent<UIWidget>().color=_color2;
		GameObject.Find("icon_support").GetComponent<UIWidget>().color=_color2;
		
		GameObject my_grid = GameObject.Find("my_grid");
		//
		// LOAD CHAPTERS LIST
		//
		string[] lines = getText("name");

		for(int i=0;i<lines.Length;i++){
			NGUITools.AddChild(my_grid,go);
			
			// AddChild appends, so with an empty grid child i is the clone just added.
			Transform child = my_grid.gameObject.transform.GetChild(i);
			Transform t = child.gameObject.transform.GetChild(0);
			// Index 0 gives "img/01" and index 9 gives "img/10", matching two-digit sprite names.
			string str2="img/";
			if(i<9){
				str2+="0"+(i+1);
			}else {
				str2+=(i+1);
			}
			
			child.GetComponent<UI2DSprite>().sprite2D = Resources.Load(str2, typeof(Sprite)) as Sprite;
			
			// chapter 0 marks a top-level chapter button; but_num is 1-based.
			child.GetComponent<but>().but_num=i+1;
			child.GetComponent<but>().chapter=0;
			t.GetComponent<UILabel>().text = lines[i];
		}
		// Button captions come from the lang object's localized strings.
		lang x = new lang();
		GameObject.Find ("l_rec").GetComponent<UILabel> ().text = x.but_rec;
		GameObject.Find ("l_fav").GetComponent<UILabel> ().text = x.but_fav;
		GameObject.Find ("l_tim").GetComponent<UILabel> ().text = x.but_tim;
		GameObject.Find ("start_btn").GetComponent<UILabel> ().text = x.but_play;
		
		GameObject go2 = GameObject.Find ("a_but_back0");	
		go2.transform.GetChild(0).gameObject.GetComponent<UILabel> ().text = x.but_back;
		
		go2 = GameObject.Find ("a_but_back");
		go2.transform.GetChild(0).gameObject.GetComponent<UILabel> ().text = x.but_back;
		
		// Lays out the new children; without it they would stay stacked at the grid origin.
		my_grid.GetComponent<UIGrid>().Reposition();
		
		GameObject sv = GameObject.Find ("sv");
		// Springs the scroll view sv to the given offset at strength 7 so the list starts at a
		// fixed scroll position.
		SpringPanel.Begin(sv,new Vector3(-605, -107, 0f),7);
	}
	
	
	/// <summary>
	/// Shows entry num of chapter chapter: loads the text asset "CC/NN", strips most markup, then
	/// lays out headers, images and text top-down in sv3 and appends a favourites button. Both
	/// numbers are zero-padded to two digits, so chapter 3, num 12 loads "03/12".
	/// </summary>
	public void openbook(int chapter, int num){
		GameObject.Find ("Camera").GetComponent<cam_script>().back_but_mode=2;
		
		Debug.Log ("chapter "+chapter+" num "+num);
		string str="";
		if(chapter>9){str+=chapter;}else str="0"+chapter;
		
		string str2="";
		if(num>9){str2+=num;}else str2="0"+num;
		
		Debug.Log ("Open book: "+str+"/"+str2);
		TextAsset res_text = (TextAsset)Resources.Load(str+"/"+str2, typeof(TextAsset));
		string html = res_text.text;

		//
		//Clear sv content
		//
		GameObject go2 = GameObject.Find ("sv3");
		// Object.Destroy is deferred to the end of the frame, so the children stay in place and
		// index i stays valid for the whole loop.
		int size=go2.transform.childCount;
		for(int i=0;i<size;i++){
			GameObject child = go2.transform.GetChild(i).gameObject;
			UnityEngine.Object.Destroy(child);
		}
		//
		// Make book contain clears
		//
		html = html.Replace ("<br>", "\n");
		html = html.Replace ("<strong>", "");
		html = html.Replace ("</strong>", "");
		html = html.Replace ("</span>", "");
		html = html.Replace ("<i>", "");
		html = html.Replace ("</i>", "");
		html = html.Replace ("<ul>", "");
		html = html.Replace ("</ul>", "");
		html = html.Replace ("<ol>", "");
		html = html.Replace ("</ol>", "");
		html = html.Replace ("<li>", "");
		html = html.Replace ("</li>", "");
		html = html.Replace ("<b>", "");
		html = html.Replace ("</b>", "");
		html = html.Replace ("<div>", "");
		html = html.Replace ("</div>", "");
		html = html.Replace ("<like>", "");
		html = html.Replace ("</like>", "");
		html = html.Replace ("<label>", "");
		html = html.Replace ("</label>", "");
		html = html.Replace ("<plusone>", "");
		html = html.Replace ("</plusone>", "");
		html = html.Replace ("</section>", "");
		html = html.Replace ("</dl>", "");
		html = html.Replace ("</dt>", "");
		// Each non-greedy pattern strips one opening tag with its attributes up to the first '>'.
		// Because the name is only a prefix, longer tag names that start with the same letters are
		// removed too.
		html = new System.Text.RegularExpressions.Regex ("<div.*?>").Replace (html, "");
		html = new System.Text.RegularExpressions.Regex ("<p.*?>").Replace (html, "");
		html = new System.Text.RegularExpressions.Regex ("<span.*?>").Replace (html, "");
		html = new System.Text.RegularExpressions.Regex ("<section.*?>").Replace (html, "");
		html = new System.Text.RegularExpressions.Regex ("<h1.*?>").Replace (html, "");
		html = new System.Text.RegularExpressions.Regex ("<input.*?>").Replace (html, "");
		html = new System.Text.RegularExpressions.Regex ("<label.*?>").Replace (html, "");
		html = new System.Text.RegularExpressions.Regex ("<li.*?>").Replace (html, "");
		html = new System.Text.RegularExpressions.Regex ("<like.*?>").Replace (html, "");
		html = new System.Text.RegularExpressions.Regex ("<dl.*?>").Replace (html, "");
		html = new System.Text.RegularExpressions.Regex ("<dt.*?>").Replace (html, "");
		html = new System.Text.RegularExpressions.Regex ("<ol.*?>").Replace (html, "");
		string[] arr;
		// Splitting and rejoining non-empty pieces collapses runs of spaces to one. The same is
		// done below for tabs, '\r' and '\n', each leaving one trailing separator.
		arr = html.Split(' ');
		html="";
		
		for (int i=0; i<arr.Length; i++) {
			if(arr[i].Length>0){
				html+=arr[i]+" ";
			}
		}
		
		arr = html.Split('\t');
		html="";
		
		for (int i=0; i<arr.Length; i++) {
			if(arr[i].Length>0){
				html+=arr[i]+"\t";
			}
		}
		
		
		arr = html.Split('\r');
		html="";
		
		for (int i=0; i<arr.Length; i++) {
			if(arr[i].Length>0){
				html+=arr[i]+"\r";
			}
		}
		
		arr = html.Split('\n');
		html="";
		
		for (int i=0; i<arr.Length; i++) {
			if(arr[i].Length>0){
				html+=arr[i]+"\n";
			}
		}
		
		// Drops empty lines between CRLF pairs, so blank lines left by removed tags collapse.
		arr = html.Split(new string[] {"\r\n"}, StringSplitOptions.None);
		html="";
		
		for (int i=0; i<arr.Length; i++) {
			if(arr[i].Length>0){
				html+=arr[i]+"\r\n";
			}
		}
		// Each Replace turns a run of n paired breaks into ceil(n/2). Ten passes reduce runs of up
		// to 1024 to one, e.g. 8 → 4 → 2 → 1.
		html = html.Replace ("\r\n\r\n", "\r\n");
		html = html.Replace ("\r\n\r\n", "\r\n");
		html = html.Replace ("\r\n\r\n", "\r\n");
		html = html.Replace ("\r\n\r\n", "\r\n");
		html = html.Replace ("\r\n\r\n", "\r\n");
		html = html.Replace ("\r\n\r\n", "\r\n");
		html = html.Replace ("\r\n\r\n", "\r\n");
		html = html.Replace ("\r\n\r\n", "\r\n");
		html = html.Replace ("\r\n\r\n", "\r\n");
		html = html.Replace ("\r\n\r\n", "\r\n");
		
		// Trims one space or tab on either side of each line break, once per line.
		html = html.Replace (" \r\n", "\r\n");
		html = html.Replace ("\r\n ", "\r\n");
		
		html = html.Replace ("\t\r\n", "\r\n");
		html = html.Replace ("\r\n\t", "\r\n");
		html = html.Replace ("\r\n\r\n", "\r\n");
		
		
		//
		//set templates
		//
		GameObject img_e = GameObject.Find ("img_e");
		// Layout cursor in panel units, moving downward. Labels use cur_pos/360 as world y, so 270
		// is y 0.75.
		float cur_pos = 270;
		// Splitting on '<' and '>' makes the pieces alternate between text and the inside of a
		// remaining tag, e.g. "h2", "Title", "/h2".
		string[] parts = html.Split (new char[] { '<', '>' });

		for (int j=0; j<parts.Length; j++) {
			if (parts [j].StartsWith ("h1") || parts [j].StartsWith ("h2") || parts [j].StartsWith ("h3")) {
				//
				// HEADERS
				// 
				string label_str=parts[j+1];
				// Skips the header text and its closing tag; the loop's j++ then moves past the
				// closing tag.
				j+=2;
				Debug.Log((j+1)+"HEADER:'"+label_str+"'");
				GameObject label_t = GameObject.Find("label_h");
				GameObject  clone;
				clone = (GameObject) UnityEngine.Object.Instantiate(label_t, new Vector3(1f, 1f, 0), Quaternion.identity);
				clone.transform.parent = go2.transform;
				clone.transform.localScale = new Vector3(1f, 1f, 1f);
				clone.GetComponent<UILabel>().text=label_str;
				clone.transform.position= new Vector3(1.15f,cur_pos/360, 0);
				BoxCollider label_c = clone.GetComponent<BoxCollider>();
				NGUITools.UpdateWidgetCollider(label_c, true);
				// Moves the cursor down by the widget height plus a 20-unit gap, e.g. height 60
				// takes 270 to 190.
				cur_pos -= clone.GetComponent<UIWidget>().height+20;
			} else if (parts [j].StartsWith ("img")) {
				// 
				// IMGs
				//
				string img_src=parts [j].Split (new string[]{ "img/" }, StringSplitOptions.None)[1].Split (new char[]{ '.' })[0];
				string src= str+"/img/"+img_src;
				GameObject  clone;
				clone = (GameObject) UnityEngine.Object.Instantiate(img_e, new Vector3(1f, 1f, 0), Quaternion.identity);
				
				clone.GetComponent<UI2DSprite>().sprite2D = Resources.Load(src, typeof(Sprite)) as Sprite;
				clone.GetComponent<UI2DSprite>().MakePixelPerfect();
				clone.transform.parent = go2.transform;
				clone.transform.localScale = new Vector3(1f, 1f, 1f);
				
				int final_w=400;
				UIWidget uw = clone.GetComponent<UIWidget>();
				// Read after MakePixelPerfect, so these are the sprite's native pixel size.
				int cur_w = uw.width;
				int cur_h = uw.height;
				// The picture is scaled to a width of 400, keeping its proportions.
				try{
					uw.width=final_w;
					// Integer math: 800x600 becomes 400x300. A zero width throws
					// DivideByZeroException, which is caught, leaving width 400 and the native
					// height.
					uw.height= final_w*cur_h/cur_w;
				}catch (Exception){
				}
				Debug.Log ("!!!!!!!!!!!!!SCROLL:"+cur_pos);
				// Images use local coordinates with the cursor directly, 20 above it, while labels
				// use world y cur_pos/360.
				clone.transform.localPosition= new Vector3(-199,cur_pos+20, 0);
				
				BoxCollider label_c = clone.GetComponent<BoxCollider>();
				NGUITools.UpdateWidgetCollider(label_c, true);
				cur_pos -= clone.GetComponent<UIWidget>().height+20;
			} else if (parts [j].Length > 3) {
				//
				// TEXT
				//
				string label_str=parts[j];
				Debug.Log(label_str.Length+"TEXT:'"+label_str+"'");
				GameObject label_t = GameObject.Find("label_text");
				GameObject  clone;
				clone = (GameObject) UnityEngine.Object.Instantiate(label_t, new Vector3(1f, 1f, 0), Quaternion.identity);
				clone.transform.parent = go2.transform;
				clone.transform.localScale = new Vector3(1f, 1f, 1f);
				clone.GetComponent<UILabel>().text=label_str;
				clone.transform.position= new Vector3(1.15f,cur_pos/360, 0);
				BoxCollider label_c = clone.GetComponent<BoxCollider>();
				NGUITools.UpdateWidgetCollider(label_c, true);
				cur_pos -= clone.GetComponent<UIWidget>().height+20;
			}
		}
		//
		//   ADD TO FAV
		//   
		GameObject but_t = GameObject.Find ("but3");
		GameObject  clone2;
		clone2 = (GameObject) UnityEngine.Object.Instantiate(but_t, new Vector3(1f, 1f, 0), Quaternion.identity);
		clone2.transform.parent = go2.transform;
		clone2.transform.localScale = new Vector3(1f, 1f, 1f);
		lang x = new lang();
		clone2.transform.GetChild(0).gameObject.GetComponent<UILabel> ().text = x.add_to_fav_but;
		clone2.transform.position= new Vector3(1.65f, cur_pos/360-0.2f, 0);
		
		BoxCollider label_c2 = clone2.GetComponent<BoxCollider>();
		NGUITools.UpdateWidgetCollider(label_c2, true);
		// star_script adds the favourite on click; the name comes from the title3 label's current
		// text.
		clone2.GetComponent<star_script>().dir=chapter;
		clone2.GetComponent<star_script>().num=num;
		clone2.GetComponent<star_script>()._name=GameObject.Find ("title3").GetComponent<UILabel> ().text;
		
		GameObject game = GameObject.Find ("ANI");
		// Switches to the reading screen: animation 2to3, but_menu.R 3, and back_but_mode 2 set at
		// the top.
		game.animation.Play ("2to3");
		GameObject.Find ("rec").GetComponent<but_menu>().R=3;
	}
	
	/// <summary>
	/// Refills my_grid2 with the entries of chapter num listed in "NN/name" and shows that screen.
	/// </summary>
	public void nextmenu(int num){
		
		// Moves child 8 of the row template to x 10 before cloning, so the copied rows carry it
		// there. showfav2 moves it back to 3.71.
		GameObject.Find ("but2").transform.GetChild(8).gameObject.transform.position = new Vector3(10, 2.58f, 0);
		GameObject.Find ("Camera").GetComponent<cam_script>().back_but_mode=1;
		
		GameObject go;
		
		
		string str="";
		if(num>9){str+=num;}else str="0"+num;

		go = GameObject.Find ("but2");
		GameObject my_grid2 = GameObject.Find ("my_grid2");

		string[] lines = getText(str+"/name");
		int size=my_grid2.transform.childCount;
		Debug.Log ("s2.length "+size);
		// Always removes child 0, once per child counted before the loop.
		if(size>0){
			for(int i=0;i<size;i++){
				NGUITools.Destroy(my_grid2.transform.GetChild(0).gameObject);
			}
		}

		// As in run(), GetChild(i) relies on the grid starting empty and being filled in order.
		for(int i=0;i<lines.Length;i++){

			NGUITools.AddChild(my_grid2,go);
			Transform child = my_grid2.gameObject.transform.GetChild(i);
			child.collider.enabled=false;
			child.collider.enabled=true;
			Transform t = child.gameObject.transform.GetChild(2);
			Transform t2 = child.gameObject.transform.GetChild(3);
			// All five stars get the same name, dir and num, so clicking any of them adds the same
			// favourite.
			star_script star1 = child.gameObject.transform.GetChild(1).gameObject.GetComponent<star_script>();
			star_script star2 = child.gameObject.transform.GetChild(4).gameObject.GetComponent<star_script>();
			star_script star3 = child.gameObject.transform.GetChild(5).gameObject.GetComponent<star_script>();
			star_script star4 = child.gameObject.transform.GetChild(6).gameObject.GetComponent<star_script>();
			star_script star5 = child.gameObject.transform.GetChild(7).gameObject.GetComponent<star_script>();
			// Child 7's sprite switches to "star1" only when the entry name has an even length.
			if(lines[i].Length%2==0){
				child.gameObject.transform.GetChild(7).gameObject.GetComponent<UI2DSprite>().sprite2D=Resources.Load("star1", typeof(Sprite)) as Sprite;
			}
			star1._name=lines[i];
			star1.dir=num;
			star1.num=i+1;

			star2._name=lines[i];
			star2.dir=num;
			star2.num=i+1;
			star3._name=lines[i];
			star3.dir=num;
			star3.num=i+1;
			star4._name=lines[i];
			star4.dir=num;
			star4.num=i+1;
			star5._name=lines[i];
			star5.dir=num;
			star5.num=i+1;


			// Entry 1 of chapter 4 loads the sprite "04/img/01".
			string str2=str+"/img/";
			if(i<9){
				str2+="0"+(i+1);
			}else {
				str2+=(i+1);
			}
			
			t2.GetComponent<UI2DSprite>().sprite2D = Resources.Load(str2, typeof(Sprite)) as Sprite;
			child.GetComponent<but>().but_num=i+1;
			// chapter is set to num, so clicking the row opens that chapter's entry.
			child.GetComponent<but>().chapter=num;
			t.GetComponent<UILabel>().text = lines[i];
		}
		my_grid2.GetComponent<UIGrid> ().Reposition ();
		
		GameObject game = GameObject.Find ("ANI");
		game.animation.Play ("1to2");
		// Switches to the entry list: animation 1to2 and but_menu.R 2, with back_but_mode 1 set at
		// the top.
		GameObject.Find ("rec").GetComponent<but_menu> ().R = 2;
		
		GameObject sv = GameObject.Find ("sv2");
		SpringPanel.Begin(sv,new Vector3(0, -120, 0f),7);
	}
	
	/// <summary>
	/// Appends only when "favs" exists and is non-empty; otherwise preferences are left unchanged.
	/// "A|1|2" plus ("B",3,4) becomes "A|1|2;B|3|4".
	/// </summary>
	public void addtofav(string name,int dir,int num){
		if(PlayerPrefs.HasKey("favs")){
			string a=PlayerPrefs.GetString("favs");
			if(a.Length > 0){
				string[] b=a.Split(';');
				bool e=false;
				for (int i=0; i<b.Length; i++) {
					string item=b[i];
					string[] _it=item.Split('|');
					if(_it.Length==3){
						// Duplicates are judged by dir and num only, so the same entry under
						// another name is not added. A non-numeric field makes Convert.ToInt32
						// throw.
						if(System.Convert.ToInt32(_it[1]) == dir &&
						   System.Convert.ToInt32(_it[2]) == num){
							e=true;
							break;
						}
					}
				}
				if(!e){
					PlayerPrefs.SetString ("favs", a+";"+name+"|"+dir+"|"+num);
				}
			}
		}
	}
	
	/// <summary>
	/// Rebuilds my_grid2 from the stored favourites, one row per well-formed "name|dir|num" entry.
	/// </summary>
	public void showfav(){
		if(PlayerPrefs.HasKey("favs")){
			GameObject my_grid2 = GameObject.Find ("my_grid2");
			GameObject go = GameObject.Find ("but2");
			int size=my_grid2.transform.childCount;
			if(size>0){
				for(int i=0;i<size;i++){
					NGUITools.Destroy(my_grid2.transform.GetChild(0).gameObject);
				}
			}

			string a=PlayerPrefs.GetString("favs");
			string[] items=a.Split(';');
			for (int j=0; j<items.Length; j++) {
				string item=items[j];
				string[] _it=item.Split('|');
				if(_it.Length==3){

					NGUITools.AddChild(my_grid2,go);

					// Takes the last child, so rows skipped for malformed entries do not shift the
					// index.
					Transform child = my_grid2.gameObject.transform.GetChild(my_grid2.transform.childCount-1);
					Transform t = child.gameObject.transform.GetChild(2);
					Transform t2 = child.gameObject.transform.GetChild(3);
					
					int dir=System.Convert.ToInt32(_it[1]);
					int num=System.Convert.ToInt32(_it[2]);

					string str="";
					// dir 2, num 15 gives the sprite path "02/img/15".
					if(dir>9){str+=dir;}else str="0"+dir;
					
					string str1="";
					if(num>9){str1+=num;}else str1="0"+num;
					
					string str2=str+"/img/"+str1;
					
					t2.GetComponent<UI2DSprite>().sprite2D = Resources.Load(str2, typeof(Sprite)) as Sprite;
					child.GetComponent<but>().but_num=num;
					child.GetComponent<but>().chapter=dir;
					t.GetComponent<UILabel>().text = _it[0];
				}
				
			}
		}
	}
	
	/// <summary>
	/// Returns from the reading screen to the entry list with the state values nextmenu sets.
	/// </summary>
	public void back(){
		GameObject game = GameObject.Find ("ANI");
		game.animation.Play ("3to2");
		GameObject.Find ("Camera").GetComponent<cam_script>().back_but_mode=1;
		GameObject.Find ("rec").GetComponent<but_menu> ().R = 2;
	}
}
