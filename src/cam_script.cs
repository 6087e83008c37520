/*
 * Starts a foundation object on Start and, while Escape is held, acts on back_but_mode: 0 quits, 1
 * and 2 slide a scroll view back and play the matching panel animation.
 */
using UnityEngine;

public class cam_script : MonoBehaviour
{
    public GameObject e;
    public int back_but_mode = 0;

    void Start()
    {
        foundation f = new foundation();
        f.run();
    }
        
    void Update()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
            if (back_but_mode == 0) { Application.Quit(); }
            if (back_but_mode == 1) {                
                GameObject n = GameObject.Find("sv2");
                SpringPanel.Begin(n, new Vector3(0, -120, 0), 7f);
                GameObject.Find("ANI").animation.Play("2to1");
                GameObject.Find("rec").GetComponent<but_menu>().R = 1;
                // Setting -1 makes Escape, read with GetKey on every frame it is held, run only
                // once, and it stops the mode-2 branch below from also running.
                GameObject.Find("Camera").GetComponent<cam_script>().back_but_mode = -1;
            }
            if (back_but_mode == 2) {                
                GameObject n = GameObject.Find("sv3");
                SpringPanel.Begin(n, new Vector3(597, -70, 0), 7f);
                GameObject.Find("ANI").animation.Play("3to2");
                GameObject.Find("rec").GetComponent<but_menu>().R = 2;
                GameObject.Find("Camera").GetComponent<cam_script>().back_but_mode = -1;
            }
            
        }
    }
}
