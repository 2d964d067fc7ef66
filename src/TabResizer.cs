/*
 * Sets a tab's height to heightUp or heightDown when it is enabled. On a tap it raises this tab
 * and lowers every tab in otherTabs, marking each of them as down.
 */
using UnityEngine;

public class TabResizer : MonoBehaviour {

    public RectTransform target;
    public float heightUp;
    public float heightDown;
    public bool isUp;
    public TabResizer[] otherTabs;

    void OnEnable()
    {
        float h = isUp ? heightUp : heightDown;
        target.sizeDelta = new Vector2(target.sizeDelta.x, h);
    }

    public void TapMe()
    {
        target.sizeDelta = new Vector2(target.sizeDelta.x, heightUp);
        isUp = true;
        // Only the tapped tab stays up, as long as otherTabs does not contain this tab itself.
        foreach(TabResizer tabR in otherTabs)
        {
            tabR.isUp = false;
            tabR.target.sizeDelta = new Vector2(tabR.target.sizeDelta.x, heightDown);
        }
    }
}
