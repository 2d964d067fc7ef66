/*
 * Each of three xUnit facts calls Engine.Reset and then starts a game with Play.Game. Two of them
 * pass a callback that reshapes the WayPointGroup. The facts then move the acceleration slider,
 * step frames and check car positions, wagon indices or which models are active.
 */
using UnityEngine;
using Xunit;

public class DriveTests
{
    [Fact]
    public void ThrottleMovesThePlayerAlongTheWaypointsWithItsWagons()
    {
        Engine.Reset();
        Control control = Play.Game(2);
        trainCar player = control.trainCar;
        GameObject wagon = GameObject.Find("Wagon1");
        // The precision argument 1 compares the two z values rounded to one decimal place, so the
        // wagon must sit 3 units behind the player.
        Assert.Equal(player.transform.position.z - 3, wagon.transform.position.z, 1);
        Assert.Null(GameObject.Find("Wagon3"));
        Assert.Equal(10f, Train.Instance.Capacity);

        control.AccelerationSlider.value = 2;
        Assert.False(Control.Butt_stop);
        float z = player.transform.position.z;
        Engine.Step(200);
        Assert.True(player.transform.position.z > z);
        Assert.StartsWith("Speed: \n", control.Speed.text);
        Assert.NotEqual("Speed: \n0km/h", control.Speed.text);
        Assert.Equal(player.transform.position.z - 3, wagon.transform.position.z, 1);
    }

    [Fact]
    public void OnLine1WagonsFollowTheClosedLoopPastItsLastWaypoint()
    {
        Engine.Reset();
        PlayerPrefs.SetInt("Line", 1);
        Transform way = null;
        Control control = Play.Game(1, () =>
        {
            // A circle from the first waypoint on; the last and the first lie on the chord that
            // closes it, the way the engine takes from the second-last back to the first.
            way = GameObject.Find("WayPointGroup").transform;
            // Children 1 to 22 go 15° apart on a circle of radius 20 around (-20, 0, 5). k = 1
            // lands at (0, 0, 5), and k = 22, at 315°, lands near (-5.86, 0, -9.14).
            for (int k = 1; k < 23; k++)
            {
                double a = (k - 1) * System.Math.PI / 12;
                way.GetChild(k).position = new Vector3(20 * (float)System.Math.Cos(a) - 20, 0, 5 + 20 * (float)System.Math.Sin(a));
            }
            Vector3 from = way.GetChild(22).position, to = way.GetChild(1).position;
            // On the chord from about (-5.86, 0, -9.14) to (0, 0, 5), child 23 lands near (-3.9,
            // 0, -4.4) and child 0 near (-1.95, 0, 0.29).
            way.GetChild(23).position = from + (to - from) * (1 / 3f);
            way.GetChild(0).position = from + (to - from) * (2 / 3f);
        });
        Assert.Null(way.GetComponent<BoxCollider>());
        Assert.NotNull(way.GetChild(23).GetComponent<BoxCollider>());
        trainCar wagon = GameObject.Find("Wagon1").GetComponent<trainCar>();
        control.AccelerationSlider.value = 10;
        Assert.True(Play.Until(() => wagon.i == 0));
        Engine.Step(200);
        Assert.True(wagon.i > 1);
        Assert.Equal(3f, Vector3.Distance(control.trainCar.transform.position, wagon.transform.position), 1);
    }

    [Fact]
    public void CarsSetUpOnAShortWaypointGroup()
    {
        Engine.Reset();
        Control control = Play.Game(1, () =>
        {
            Transform way = GameObject.Find("WayPointGroup").transform;
            // Only children 0 to 2 are kept.
            for (int i = 3; i < way.childCount; i++) Object.Destroy(way.GetChild(i).gameObject);
        });
        GameObject[] models = control.trainCar.trains;
        Assert.True(models[0].activeSelf && !models[1].activeSelf);
    }
}
