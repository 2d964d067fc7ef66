/*
 * Checks that the tgBar widget keeps its value between 0 and 100 and mirrors it in its Image's
 * fillAmount.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class WidgetTests
{
    [Fact]
    public void BarClampsAndFillsItsImage()
    {
        Engine.Reset();
        GameObject go = new GameObject("bar");
        Image img = go.AddComponent<Image>();
        tgBar bar = go.AddComponent<tgBar>();
        // A value of 40 gives a fill of 0.4; Add(100) stops at 100, and -5 gives a fill of 0.
        bar.Set(40);
        Assert.Equal(0.4f, img.fillAmount, 3);
        bar.Add(100);
        Assert.Equal(100, bar.current);
        bar.Set(-5);
        Assert.Equal(0f, img.fillAmount);
    }
}
