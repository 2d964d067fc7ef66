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
}
