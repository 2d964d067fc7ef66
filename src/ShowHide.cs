/*
 * Each frame, shows btn1, btn2, btn3 and btnX while any non-null object in menu is active, and
 * hides them all otherwise, including when menu is empty.
 */
using UnityEngine;

public class ShowHide : MonoBehaviour
{
    public GameObject[] menu;
    public GameObject btn1, btn2, btn3, btnX;
    bool b;
    int i;        

    void Update()
    {
        b = false;

        foreach (GameObject _go in menu)
        {
            // activeSelf reads the object's own flag, so a menu under an inactive parent still
            // counts as open.
            if (_go != null && _go.activeSelf)
            {
                b = true;
            }
        }

        if (b)
        {
            // Each button is toggled only when its state differs, so SetActive is not called again
            // every frame.
            if (!btn1.activeSelf)
            {
                btn1.SetActive(true);
            }
            if (!btn2.activeSelf)
            {
                btn2.SetActive(true);
            }
            if (!btn3.activeSelf)
            {
                btn3.SetActive(true);
            }
            if (!btnX.activeSelf)
            {
                btnX.SetActive(true);
            }
        }
        else {
            if (btn1.activeSelf)
            {
                btn1.SetActive(false);
            }
            if (btn2.activeSelf)
            {
                btn2.SetActive(false);
            }
            if (btn3.activeSelf)
            {
                btn3.SetActive(false);
            }
            if (btnX.activeSelf)
            {
                btnX.SetActive(false);
            }
        }


    }
    
}
