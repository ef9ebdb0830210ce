using UnityEngine;
using Xunit;

public class LanderTests
{
    /// <summary>
    /// Zeroing randomRotationSpeed before any frame runs keeps the tilt exactly as given, so each
    /// landing case depends on that number alone.
    /// </summary>
    static PlayerController Lander(float tilt)
    {
        Game.Start("Level1");
        GameObject lander = Game.Find("Lander");
        lander.GetComponent<PlayerController>().randomRotationSpeed = 0f;
        lander.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, tilt));
        return lander.GetComponent<PlayerController>();
    }

    [Fact]
    public void LanderFallsDriftsRightMovesAndTurnsWithTheKeys()
    {
        Game.Start("Level1");
        Transform lander = Game.Find("Lander").transform;
        Host.Run(0.5f);
        // After half a second the lander must be below y = 3 and to the right of x = 0, so it
        // falls and drifts right with no input.
        Assert.True(lander.position.y < 3f && lander.position.x > 0f);
        float turned = lander.rotation.eulerAngles.z;
        Assert.NotEqual(0f, turned);
        Input.Press("A");
        Input.SetAxis("Horizontal", -1f);
        Vector3 before = lander.position;
        Host.Run(0.1f);
        // A 9 to 11 degree change over 0.1 s requires a turn rate of about 100 degrees per second
        // while A is held.
        Assert.InRange(Mathf.Abs(lander.rotation.eulerAngles.z - turned), 9f, 11f);
        // Moving more than 0.4 units in 0.1 s requires a leftward speed above 4 units per second.
        Assert.True(lander.position.x < before.x - 0.4f);
    }

    [Theory]
    [InlineData(0f, "Successful", "Level2", 4f)]
    [InlineData(50f, "Failure", "Level1", 3f)]
    [InlineData(20f, null, null, 0f)]
    public void LandingLevelSucceedsTiltedPast40FailsAndInBetweenNothing(float tilt, string panel, string next, float wait)
    {
        PlayerController lander = Lander(tilt);
        Host.Run(1.5f);
        // Every tilt case must rest at the same height, y = -3.17 within 0.1, after 1.5 s; only
        // the outcome differs.
        Assert.Equal(-3.17f, lander.transform.position.y, 0.1f);
        Assert.Equal(panel == "Failure", lander.collisionSound.isPlaying);
        Assert.Equal(panel == "Successful", lander.successful.activeSelf);
        Assert.Equal(panel == "Failure", lander.failure.activeSelf);
        // The 0.5 s margin on top of each case's wait (4 s to Level2, 3 s back to Level1) lets the
        // load happen before Loads is read. The 20-degree case waits only 0.5 s and expects no
        // load.
        Host.Run(wait + 0.5f);
        Assert.Equal(next == null ? new string[0] : new[] { next }, Game.Loads);
    }

    [Fact]
    public void HittingARockPlaysTheSound()
    {
        PlayerController lander = Lander(20f);
        // Placing the lander at x = 4 makes it strike a rock. It has a 20-degree tilt, so the
        // sound must play without the failure panel.
        lander.transform.position = new Vector3(4f, 0f, 0f);
        Host.Run(0.7f);
        Assert.True(lander.collisionSound.isPlaying);
        Assert.False(lander.failure.activeSelf);
    }

    [Fact]
    public void MeteorIsDestroyedAtTheBorder()
    {
        Game.Start("Level1");
        // The meteor must still exist at 1.4 s and be gone by 1.6 s, which puts its removal at the
        // border inside that window.
        Host.Run(1.4f);
        Assert.NotNull(Game.Find("Meteor"));
        Host.Run(0.2f);
        Assert.Null(Game.Find("Meteor"));
    }

    [Fact]
    public void MeteorOnTheLanderFailsAndReloadsLevel1()
    {
        Game.Start("Level1");
        // This spot, (0.5, 6), puts the meteor over the lander's path. Within 2 s the failure
        // panel is up and the meteor is gone, yet the reload of Level1 comes only during the next
        // 2 s.
        Game.Find("Meteor").transform.position = new Vector3(0.5f, 6f, 0f);
        Host.Run(2f);
        Assert.True(Game.Find("Failure").activeSelf);
        Assert.Null(Game.Find("Meteor"));
        Assert.Empty(Game.Loads);
        Host.Run(2f);
        Assert.Equal(new[] { "Level1" }, Game.Loads);
    }

    [Fact]
    public void RestartGameReloadsTheSceneAtFullSpeed()
    {
        Game.Start("Level1");
        // Setting the time scale to 0 first is what lets the next assertion show that RestartGame
        // puts it back to 1.
        Time.timeScale = 0f;
        Game.Find("Meteor").GetComponent<Obstacle>().RestartGame();
        Host.Frame();
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(new[] { "Level1" }, Game.Loads);
    }

    [Fact]
    public void CameraKeepsItsFirstOffset()
    {
        Game.Start("Level1");
        Transform camera = Game.Find("Main Camera").transform;
        Transform lander = Game.Find("Lander").transform;
        Host.Run(1f);
        Assert.True(camera.position - lander.position == new Vector3(0f, -4f, -10f));
    }
}
