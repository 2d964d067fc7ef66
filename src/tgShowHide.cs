/*
 * Each frame, checks whether any object in menu is active. In normal mode it shows btn1 and btn2
 * while any menu object is active and hides them when none is. In invert mode it turns off raycast
 * hits on img while a menu object is active and turns them back on when none is, leaving the
 * buttons as they are.
 */
using UnityEngine;
using UnityEngine.UI;

public class tgShowHide : MonoBehaviour
{
    public GameObject[] menu;
    public GameObject btn1;
    public GameObject btn2;
    public Image img;
    public bool invert;
    bool b;

    void Update()
    {
        if (!invert)
        {
            b = false;
            // An empty menu array counts as no menu open.
            foreach (GameObject g in menu)
            {
                if (g.activeSelf) b = true;
            }
            
            if (b)
            {
                // Each SetActive call is guarded by activeSelf, so an object is only touched when
                // its state has to change.
                if (!btn1.activeSelf) btn1.SetActive(true);
                if (!btn2.activeSelf) btn2.SetActive(true);
            }
            else
            {
                if (btn1.activeSelf) btn1.SetActive(false);
                if (btn2.activeSelf) btn2.SetActive(false);
            }
        }
        else
        {
            b = false;
            foreach (GameObject g in menu)
            {
                if (g.activeSelf) b = true;
            }

            if (b)
            {
                if (img.raycastTarget) img.raycastTarget = false;
                if (btn1.activeSelf)
                {
                }
                    
                if (btn2.activeSelf)
                {
                }
            }
            else
            {
                if (!img.raycastTarget) img.raycastTarget = true;
                if (!btn1.activeSelf)
                {
                }
                    
                if (!btn2.activeSelf)
                {
                }
            }
        }
    }
}
