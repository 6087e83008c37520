/*
 * Runs menu button clicks, picking the action from the _type string set on each instance: "timer"
 * fades the timer bar in or out, "timer_start" starts or stops the wheel, and "but_fav" and
 * "but_rec" switch the animated panels and scroll views. Buttons coordinate through objects found
 * by name: they reset the pressed flag and R on the rec, fav and tim buttons, and read and write
 * back_but_mode on the Camera's cam_script, which its Escape handling also uses. showfav rebuilds
 * the my_grid2 grid from the "favs" PlayerPrefs string by cloning the but2 template.
 */
using System;
using UnityEngine;

public class but_menu : MonoBehaviour
{
    /// <summary>
    /// Flipped at the end of every click, whatever the _type, and cleared from outside by the other
    /// menu buttons so only the last one clicked reads as pressed.
    /// </summary>
    public bool pressed = false;    
    public string _type = string.Empty;
    /// <summary>
    /// Written on the rec button only: 2 after a "but_fav" click, 1 after "but_rec", and likewise
    /// by the Escape handling in cam_script.
    /// </summary>
    public int R = 1;

    void OnClick()
    {
        Debug.Log("RRRRRRRRRRRRRRRRRRRRRRRRRRRRRRRRRRRRR" + _type); 
        // pressed still holds its value from before this click, so false here fades the bar in and
        // true fades it out.
        if (_type == "timer")
        {            
            if (pressed == false)
            {
                GameObject.Find("timer_bar").animation.Play("timer_fadein");
            }
            else
            {             
                GameObject.Find("timer_bar").animation.Play("timer_fadeout");
            }
            GameObject.Find("rec").GetComponent<but_menu>().pressed = false;
            GameObject.Find("fav").GetComponent<but_menu>().pressed = false;
        }

        if (_type == "timer_start")
        {
            lang l = new lang();
            if (GameObject.Find("wheel").GetComponent<wheel_script>().start == true)
            {
                GameObject.Find("timer_text1").collider.enabled=true;
                GameObject.Find("timer_text2").collider.enabled=true;
                GameObject.Find("timer_text3").collider.enabled=true;
                gameObject.GetComponent<UILabel>().text = l.but_play;
                GameObject.Find("ring").audio.Stop();
                GameObject.Find("l_tim").GetComponent<UILabel>().text = l.but_tim;
                GameObject.Find("wheel2").transform.localScale = new Vector3(0.8f, 0.8f, 0.8f); 
            }
            else
            {
                GameObject.Find("wheel").GetComponent<wheel_script>().checktime();
                GameObject.Find("timer_text1").collider.enabled = false;
                GameObject.Find("timer_text2").collider.enabled = false;
                GameObject.Find("timer_text3").collider.enabled = false;
                gameObject.GetComponent<UILabel>().text = l.but_stop;
                GameObject.Find("wheel2").animation.Play("wheel_fadein");
            }
            GameObject.Find("wheel").GetComponent<wheel_script>().start ^= true; 
        }

        if (_type == "but_fav")
        {
            lang l = new lang();
            // Mode 0 moves to mode 1, while mode 2 plays its transition but keeps the mode; the
            // mode-0 check runs first, and the value it sets fails the mode-2 check.
            if (GameObject.Find("Camera").GetComponent<cam_script>().back_but_mode == 0)
            {
                GameObject.Find("ANI").animation.Play("1to2");
                GameObject.Find("Camera").GetComponent<cam_script>().back_but_mode = 1;
            }
            if (GameObject.Find("Camera").GetComponent<cam_script>().back_but_mode == 2)
            {
                GameObject.Find("ANI").animation.Play("3to2");
            }
            if (GameObject.Find("tim").GetComponent<but_menu>().pressed == true)
            {
                GameObject.Find("timer_bar").animation.Play("timer_fadeout");
            }
            // Both panel buttons send sv3 and sv2 to the same fixed positions with spring strength
            // 7.
            GameObject n = GameObject.Find("sv3");
            SpringPanel.Begin(n, new Vector3(600, -70, 0), 7f);
            n = GameObject.Find("sv2");
            SpringPanel.Begin(n, new Vector3(0, -120, 0), 7f);
            GameObject.Find("title2").GetComponent<UILabel>().text = l.fav;
            showfav();
            GameObject.Find("rec").GetComponent<but_menu>().pressed = false;
            GameObject.Find("tim").GetComponent<but_menu>().pressed = false;
            GameObject.Find("rec").GetComponent<but_menu>().R = 2;
        }

        if (_type == "but_rec")
        {
            if (GameObject.Find("Camera").GetComponent<cam_script>().back_but_mode == 1)
            {
                GameObject.Find("ANI").animation.Play("2to1");
            }  
            if (GameObject.Find("Camera").GetComponent<cam_script>().back_but_mode == 2)
            {
                GameObject.Find("ANI").animation.Play("3to1");
            }
            if (GameObject.Find("tim").GetComponent<but_menu>().pressed == true)
            {
                GameObject.Find("timer_bar").animation.Play("timer_fadeout");
            }
            GameObject n = GameObject.Find("sv3");
            SpringPanel.Begin(n, new Vector3(600, -70, 0), 7f);
            n = GameObject.Find("sv2");
            SpringPanel.Begin(n, new Vector3(0, -120, 0), 7f);
            GameObject.Find("fav").GetComponent<but_menu>().pressed = false;
            GameObject.Find("tim").GetComponent<but_menu>().pressed = false;
            GameObject.Find("rec").GetComponent<but_menu>().R = 1;
        }
        // Runs after every branch, so the branches above see the value from before the click.
        pressed ^= true;
    }

    public void showfav()
    {
        GameObject container = GameObject.Find("my_grid2");
        GameObject mybut = GameObject.Find("but2");
        // Child 8 of the template is moved before cloning so every new clone starts with it at
        // this world position.
        mybut.transform.GetChild(8).gameObject.transform.position = new Vector3(3.71f, 2.57f, 0);
        int k = container.transform.childCount;
        if (k > 0)
        {
            // Runs childCount times and removes child 0 on each pass, emptying the grid before it
            // is refilled.
            for (int j = 0; j < k; j++)
            {
                NGUITools.Destroy(container.transform.GetChild(0).gameObject);
            }
        }

        if (PlayerPrefs.HasKey("favs"))
        {
            string favs = PlayerPrefs.GetString("favs");
            // The stored string is a ';'-separated list of "label|dir|num" entries; an entry
            // without exactly three '|' fields, such as the empty piece after a trailing ';', is
            // skipped.
            string[] items = favs.Split(';');
            int added = 0;
            for (int x = 0; x < items.Length; x++)
            {
                string item = items[x];                
                string[] fields = item.Split('|');
                if (fields.Length == 3)
                {
                    NGUITools.AddChild(container, mybut);
                    // added counts only the buttons added, so it matches the new child's index
                    // after the grid was emptied.
                    Transform t = container.gameObject.transform.GetChild(added);
                    t.collider.enabled = false; t.collider.enabled = true;
                    Transform label = t.gameObject.transform.GetChild(2);
                    Transform picture = t.gameObject.transform.GetChild(3);

                    rem_script rem = t.gameObject.transform.GetChild(8).gameObject.GetComponent<rem_script>();
                    rem.dir = fields[1]; rem.num = fields[2];

                    // A dir or num field that is not a whole number makes Convert.ToInt32 throw
                    // here, ending the rebuild partway.
                    int ch = Convert.ToInt32(fields[1]);
                    int num = Convert.ToInt32(fields[2]);                    
                    // Pads to two digits: entry "Name|3|12" gives ch 3 → "03" and num 12 → "12",
                    // so the sprite path is "03/img/12".
                    string chapter_string = ch > 9 ? "" + ch : "0" + ch;
                    string numb_string = num > 9 ? "" + num : "0" + num;
                    string str = chapter_string + "/img/" + numb_string;

                    // Resources.Load returns null when no sprite sits at that path, leaving the
                    // picture empty.
                    picture.GetComponent<UI2DSprite>().sprite2D = Resources.Load(str, typeof(Sprite)) as Sprite;

                    t.GetComponent<but>().but_num = num;
                    t.GetComponent<but>().chapter = ch;
                    label.GetComponent<UILabel>().text = fields[0];
                    added++;
                }
            }

            // Lays the grid out again only when a "favs" key exists.
            container.GetComponent<UIGrid>().Reposition();                                          
        }
    }
}
