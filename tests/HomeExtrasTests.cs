/*
 * Checks three parts of the home scene after a launch. The display character's gun fires while
 * inverse kinematics hold its left hand on the gun. The snow effect travels its named path while
 * snoring clips play, and the K key writes a screenshot file.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class HomeExtrasTests : Play
{
    [Fact]
    public void TheDisplayGunFiresAtItsTargetWithItsHandsOnTheGun()
    {
        Launch();
        // An impact clone appearing within two seconds is taken as proof that the display gun has
        // fired.
        Assert.True(WaitFor(() => Host.Live().Any(g => g.name == "Impact(Clone)"), 2));
        var display = Named("DisplayCharacter").GetComponent<GunSelectionController>();
        Assert.True(display.isIk);
        var left = display.GetComponent<Animator>().IK(AvatarIKGoal.LeftHand);
        Assert.Equal(display.leftHandOnGunPosition.position, left.position);
        Assert.Equal(1, left.positionWeight);
    }

    [Fact]
    public void SnowDriftsAlongItsPathAndTheSantasSnore()
    {
        Launch();
        var snow = Named("Snow").transform;
        var start = snow.position;
        Game.Wait(2);
        Assert.NotEqual(start, snow.position);
        Assert.True(Played("SantaSnoring"));
        Game.Wait(9);
        Assert.True(Played("LadySantaSnoring"));
        // Eleven seconds in, the snow sits on the last point of its path. It rests there three
        // seconds and then sets off again.
        var end = snow.position;
        Assert.Equal(iTweenPath.GetPath("SnowEffect").Last(), end);
        Game.Wait(3);
        Assert.Equal(end, snow.position);
        Game.Wait(3);
        Assert.NotEqual(end, snow.position);
    }

    [Fact]
    public void KeyKWritesAScreenshot()
    {
        Launch();
        Run("key K");
        var file = Application.dataPath + "/Desktop/testscreen-0.png";
        Assert.True(File.Exists(file));
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(file).Take(4));
    }
}
