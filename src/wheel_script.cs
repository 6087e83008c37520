/*
 * Runs a countdown timer that is set either by dragging a wheel with the mouse or by typing hours,
 * minutes and seconds into three fields. _sec holds the remaining seconds on every path. Update
 * counts it down while start is true and redraws the wheel2 fill and the hh:mm:ss texts, and
 * dragging only acts while start is false. checktime parses the fields and sets _sec and
 * part_time.
 */
using UnityEngine;


public class wheel_script : MonoBehaviour {
	GameObject wheel2;
	float last_plus;
	int sec;
	GameObject timer_text1;
	GameObject timer_text2;
	GameObject timer_text3;
	float _time;
	int time_back;
	public float _sec;
	public bool start;
	public Camera camera;
	public UILabel l_tim;
	public float part_time;
	
	Ray ray;
	RaycastHit hit;
	
	void Start () {
		wheel2 = GameObject.Find("wheel2");
		timer_text1 = GameObject.Find("timer_text1");
		timer_text2 = GameObject.Find("timer_text2");
		timer_text3 = GameObject.Find("timer_text3");
	}
	
	void Update () {
		float d = Time.deltaTime;
		
		if(start)
		{
			_time += d;
			_sec -= d;
			// Because part_time is a 360th of the total from checktime, the fill starts at 1: _sec
			// 91 gives part_time about 0.253 and a fill of 1, and the fill halves as _sec halves.
			wheel2.GetComponent<UISprite>().fillAmount = _sec/part_time/360f;
		}
		
		// Setting tim's pressed flag inside this block makes the condition false on the next
		// frame, so the fade-in runs once.
		if(_sec<=0f && start && GameObject.Find("tim").GetComponent<but_menu>().pressed==false && GameObject.Find("start_btn").GetComponent<but_menu>().pressed==true)
		{
			GameObject.Find("timer_bar").animation.Play("timer_fadein");
			
			GameObject.Find("rec").GetComponent<but_menu>().pressed = false;
			GameObject.Find("fav").GetComponent<but_menu>().pressed = false;
			GameObject.Find("tim").GetComponent<but_menu>().pressed = true;
		}
		
		if(_time>1f && start)
		{
			_time = 0f;
			// The cast truncates, so anything under one second counts as done. Because Update
			// keeps subtracting, the ring then repeats on each later tick while start stays true.
			if((int)_sec<=0)
			{
				_sec = 0f;
				GameObject.Find("ring").audio.Play();
			}
			sec = (int)_sec;
			
			// For example, 3725 s gives min 62 and hor 1, then sec 5 and min 2, shown as 01:02:05.
			int min = sec/60;
			int hor = min/60;
			sec = sec%60;
			min= min%60;
			
			string time_text = (hor<=9?"0"+hor.ToString():hor.ToString())+":"+(min<=9?"0"+min.ToString():min.ToString())+":"+(sec<=9?"0"+sec.ToString():sec.ToString());
			
			timer_text1.GetComponent<UILabel>().text = hor<=9?"0"+hor.ToString():hor.ToString();
			timer_text2.GetComponent<UILabel>().text = min<=9?"0"+min.ToString():min.ToString();
			timer_text3.GetComponent<UILabel>().text = sec<=9?"0"+sec.ToString():sec.ToString();
			
			timer_text1.GetComponent<UIInput>().value=hor<=9?"0"+hor.ToString():hor.ToString();
			timer_text2.GetComponent<UIInput>().value=min<=9?"0"+min.ToString():min.ToString();
			timer_text3.GetComponent<UIInput>().value=sec<=9?"0"+sec.ToString():sec.ToString();
			
			l_tim.text=time_text;
		}
		
		if(Input.GetMouseButton(0) && !start)
		{
			Vector3 mousePosition = Input.mousePosition;
			// Any exception in this block is caught, which skips the drag for that frame.
			try
			{
				ray = camera.ScreenPointToRay(Input.mousePosition);
				Physics.Raycast(ray, out hit);
				if(hit.collider.gameObject.name=="wheel")
				{
					Vector3 objectPos = camera.ScreenToWorldPoint(new Vector3(mousePosition.x, mousePosition.y, transform.position.z - camera.transform.position.z));
					Quaternion rot = transform.rotation;
					float angle = Mathf.Atan2(objectPos.y - transform.position.y, objectPos.x - transform.position.x) * Mathf.Rad2Deg;
					
					
					float angle_plus = angle+90;
					
					if(angle_plus<-90)
						angle_plus = 360-angle_plus;
					
					// angle, the cursor direction minus 90, becomes the wheel's z rotation.
					// angle_plus becomes clockwise degrees from the top: cursor right gives 90,
					// below 180, left 270 and above 360.
					angle = angle_plus-180;
					angle_plus-=180;
					
					if (angle_plus<0)
						angle_plus = 360+angle_plus;
					
					if (angle_plus>360)
						angle_plus-=360;
					
					angle_plus =360-angle_plus;
					
					// Steps of 20 degrees or more are ignored, such as crossing the top, where the
					// value jumps by about 360.
					float turn = angle_plus-last_plus;
					
					if(turn>-20f && turn<20f)
					{
						// Cubing keeps the sign and favours fast drags: a 2 degree step adds about
						// 0.11 s, and a 10 degree step about 14.3 s.
						_sec += turn*turn*turn/70f;
						if(_sec<0)
							_sec = 0;
						sec = (int)_sec-time_back;
						
						int min = sec/60;
						int hor = min/60;
						sec = sec%60;
						min= min%60;
						
						timer_text1.GetComponent<UILabel>().text = hor<=9?"0"+hor.ToString():hor.ToString();
						timer_text2.GetComponent<UILabel>().text = min<=9?"0"+min.ToString():min.ToString();
						timer_text3.GetComponent<UILabel>().text = sec<=9?"0"+sec.ToString():sec.ToString();
						
						timer_text1.GetComponent<UIInput>().value=hor<=9?"0"+hor.ToString():hor.ToString();
						timer_text2.GetComponent<UIInput>().value=min<=9?"0"+min.ToString():min.ToString();
						timer_text3.GetComponent<UIInput>().value=sec<=9?"0"+sec.ToString():sec.ToString();
					}
					last_plus = angle_plus;
					transform.rotation = Quaternion.Euler(new Vector3(rot.x, rot.y,angle));
				}
			}
			catch(System.Exception){}
		}
	}
	
	/// <summary>
	/// Carries seconds over 59 into minutes and minutes over 59 into hours, caps hours at 99 and
	/// writes the values back to the fields and labels; for example, 0:0:75 becomes 00:01:15.
	/// </summary>
	public void checktime()
	{
		string stres = GameObject.Find("timer_text3").GetComponent<UIInput>().value;
		string minres = GameObject.Find("timer_text2").GetComponent<UIInput>().value;
		string horres = GameObject.Find("timer_text1").GetComponent<UIInput>().value;
		
		// Empty fields count as 0, and Convert.ToInt32 throws on non-numeric text.
		int stint = stres==string.Empty?0:System.Convert.ToInt32(stres);
		int minint = minres==string.Empty?0:System.Convert.ToInt32(minres);
		int horint = horres==string.Empty?0:System.Convert.ToInt32(horres);
		
		if(stint>59)
		{
			minint+=stint/60;
			stint%=60;
			stres = stint>9?stint.ToString():"0"+stint.ToString();
			GameObject.Find("timer_text3").GetComponent<UIInput>().value = stres;
			GameObject.Find("timer_text3").GetComponent<UILabel>().text = stres;
			
			horint+=minint/60;
			minint%=60;
			minres = minint>9?minint.ToString():"0"+minint.ToString();
			GameObject.Find("timer_text2").GetComponent<UIInput>().value = minres;
			GameObject.Find("timer_text2").GetComponent<UILabel>().text = minres;
		}
		if(minint>59)
		{
			horint+=minint/60;
			minint%=60;
			minres = minint>9?minint.ToString():"0"+minint.ToString();
			GameObject.Find("timer_text2").GetComponent<UIInput>().value = minres;
			GameObject.Find("timer_text2").GetComponent<UILabel>().text = minres;
		}
		if(horint>99)
		{
			horint = 99;
		}
		horres = horint>9?horint.ToString():"0"+horint.ToString();
		GameObject.Find("timer_text1").GetComponent<UIInput>().value = horres;
		GameObject.Find("timer_text1").GetComponent<UILabel>().text = horres;
		
		_sec = horint*3600+minint*60+stint+1;
		sec = (int)_sec;
		part_time = _sec/360f;
	}
}
