/*
 * Exercises the top-down shooter levels, Level2 and Level 3. The checks cover four movement
 * scripts, firing and hit effects, hearts with medikits, enemies closing in and firing, waves, the
 * ends of a level and the player's sounds. Most tests start a level through Game.Player, which can
 * disable the enemy spawner. Game.Touch stands in for a collision by placing a tagged trigger on
 * the target for one frame. Count exists because Game.Find yields a single object, while some
 * checks need how many objects share a name.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ShooterTests
{
    static int Count(string name)
    {
        return Host.Objects().Count(o => o.name == name);
    }

    [Theory]
    [InlineData(typeof(Playmove), 14f)]
    [InlineData(typeof(PlayerMovement2), 5f)]
    [InlineData(typeof(Movement), 5f)]
    [InlineData(typeof(NewMoves), 5f)]
    public void PlayerMovesWithTheAxesAndFacesTheMouse(Type mover, float speed)
    {
        // Playmove and PlayerMovement2 are tested in the levels that hold them. The other two
        // scripts get a built scene with a camera and a zero-gravity body, handed to the script
        // through Scenes.Set as its player and cam.
        if (mover == typeof(Playmove) || mover == typeof(PlayerMovement2))
        {
            Game.Player(mover == typeof(Playmove) ? "Level2" : "Level 3", false);
        }
        else
        {
            Game.Build(() =>
            {
                Camera camera = new GameObject("Main Camera").AddComponent<Camera>();
                Rigidbody2D body = new GameObject("Player").AddComponent<Rigidbody2D>();
                camera.gameObject.AddComponent<CameraFollow>().target = body.transform;
                body.gravityScale = 0f;
                Component script = body.gameObject.AddComponent(mover);
                Scenes.Set(script, "player", body);
                Scenes.Set(script, "cam", camera);
            });
        }
        Transform player = Game.Find("Player").transform;
        Input.SetAxis("Vertical", -1f);
        // The mouse is placed so that the player must turn to 270 degrees about z, which takes its
        // up vector (0, 1) to (1, 0). The 4-degree tolerance allows for the angle changing as the
        // player moves down.
        Input.mousePosition = new Vector3(1920f, 540f, 0f);
        Host.Run(1.02f);
        // Holding Vertical at -1 for about a second must move the player down by its speed: 14
        // units for Playmove and 5 for the others.
        Assert.Equal(-speed, player.position.y, 0.01f);
        Assert.Equal(270f, player.rotation.eulerAngles.z, 4f);
    }

    [Fact]
    public void Fire1ShootsAlongTheFirePointAndABulletOnATriggerLeavesAnEffect()
    {
        Game.Player("Level2", false);
        Input.mousePosition = new Vector3(0f, 540f, 0f);
        Host.Run(0.1f);
        Input.Press("Fire1");
        Host.Frame();
        GameObject bullet = Game.Find("PlayerBullet(Clone)");
        // With the mouse at the left, the new bullet must fly left at 15 units per second.
        Assert.Equal(-15f, bullet.GetComponent<Rigidbody2D>().velocity.x, 0.01f);
        Host.Run(0.1f);
        Assert.Null(Game.Find("PlayerBullet(Clone)"));
        // Within 0.1 s the bullet is gone and has left exactly one hit effect, and that effect is
        // gone 0.4 s later.
        Assert.Equal(1, Count("HitEffect(Clone)"));
        Host.Run(0.4f);
        Assert.Equal(0, Count("HitEffect(Clone)"));
    }

    [Theory]
    [InlineData("Level2", "Enemy")]
    [InlineData("Level 3", "EnemyBullet")]
    public void HitsCostAHeartEveryThirdPointAMedikitPutsOneBackAndZeroFails(string scene, string hit)
    {
        GameObject player = Game.Player(scene);
        Transform hearts = Game.Find("Hearts").transform;
        Vector3 second = hearts.GetChild(1).position;
        // The first hit is by an Enemy in Level2 and by an EnemyBullet in Level 3. Either way it
        // must drop the hearts from four to three.
        Game.Touch(hit, player);
        Assert.Equal(3, hearts.childCount);
        // The loop counters follow the health the test expects: three more hits take it from 9 to
        // 6. Two hearts remain, one heart for every three points.
        for (int health = 9; health > 6; health--)
        {
            Game.Touch("EnemyBullet", player);
        }
        Assert.Equal(2, hearts.childCount);
        // A second medikit: the one touched is used up, the scene's own stays.
        UnityEngine.Object.Instantiate(Game.Find("Medikit"), player.transform.position, Quaternion.identity);
        Host.Frame();
        Assert.Null(Game.Find("Medikit(Clone)"));
        Assert.NotNull(Game.Find("Medikit"));
        Assert.Equal(3, hearts.childCount);
        // The heart the medikit restores must appear where the second heart stood at the start.
        Assert.True(hearts.GetChild(2).position == second);
        // The medikit put back two points, for 8, and eight more hits reach zero, failure and a
        // reload of the same scene after 2 s.
        for (int health = 8; health > 0; health--)
        {
            Game.Touch("EnemyBullet", player);
        }
        Assert.Equal(0, hearts.childCount);
        Assert.True(Game.Find("Failure").activeSelf);
        Host.Run(2f);
        Assert.Equal(new[] { scene }, Game.Loads);
    }

    [Fact]
    public void PlaymoveWithoutItsBodyLogsItsError()
    {
        Game.Player("Level2", false);
        Scenes.Set(Game.Find("Player").GetComponent<Playmove>(), "player", null);
        // The log of one frame must hold the script's error once its player body is cleared.
        Assert.Contains("Error: Player Rigidbody2D is not assigned.", Game.Log(Host.Frame));
    }

    [Fact]
    public void MedikitWithNoHeartPrefabReloadsTheScene()
    {
        GameObject player = Game.Player("Level2", false);
        // Without a heart to add, picking up the medikit must instead reload Level2.
        player.GetComponent<Playmove>().newChildPrefab = null;
        Game.Find("Medikit").transform.position = player.transform.position;
        Host.Frame();
        Assert.Equal(new[] { "Level2" }, Game.Loads);
    }

    [Theory]
    [InlineData("Level2", "Enemy(Clone)")]
    [InlineData("Level 3", "Wolf(Clone)")]
    public void EnemiesCloseInStopInRangeFireEverySecondAndFallToFiveHits(string scene, string enemy)
    {
        Transform player = Game.Player(scene).transform;
        Host.Run(3f);
        Transform chaser = Game.Find(enemy).transform;
        // After 3 s the spawned enemy must stop 2.9 to 3 units from the player.
        Assert.InRange(Vector3.Distance(chaser.position, player.position), 2.9f, 3f);
        string log = Game.Log(() => Host.Run(2f));
        // Four hits in 2 s matches the test's name: a wave holds two enemies, and each fires once
        // a second.
        Assert.Equal(4, log.Split("Collision detected with: EnemyBullet").Length - 1);
        for (int hit = 1; hit <= 5; hit++)
        {
            Assert.Contains(chaser.gameObject, Host.Objects());
            // The enemy must survive each of the first four PlayerBullet touches and be gone after
            // the fifth.
            Game.Touch("PlayerBullet", chaser.gameObject);
        }
        Assert.DoesNotContain(chaser.gameObject, Host.Objects());
    }

    [Theory]
    [InlineData("Level2")]
    [InlineData("Level 3")]
    public void NextWaveComesWhenNoEnemyIsLeftUpToTheCap(string scene)
    {
        Game.Player(scene);
        Host.Frame();
        for (int wave = 0; wave < 5; wave++)
        {
            GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
            Assert.Equal(2, enemies.Length);
            UnityEngine.Object.Destroy(enemies[0]);
            // With one enemy of a wave destroyed, 0.1 s later exactly one is left, so no wave
            // comes while any enemy remains. Destroying the second must bring the next wave of two
            // within 0.04 s.
            Host.Run(0.1f);
            Assert.Single(GameObject.FindGameObjectsWithTag("Enemy"));
            UnityEngine.Object.Destroy(enemies[1]);
            Host.Run(0.04f);
        }
        // After five waves no more come, which is the cap the name refers to.
        Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));
    }

    [Theory]
    [InlineData("Level2", "Level 3")]
    [InlineData("Level 3", "MainMenu")]
    public void LevelEndsInSuccessWithNoEnemyAndInFailureWithNoPlayer(string scene, string next)
    {
        Game.Player(scene, false);
        Host.Frame();
        // Won is won: losing the player during the message changes nothing.
        UnityEngine.Object.Destroy(Game.Find("Player"));
        // With the spawner off there are no enemies, so success shows on the first frame. Both
        // messages are checked after the player is destroyed to show the win stays.
        Assert.True(Game.Find("Commando").activeSelf && Game.Find("Successful").activeSelf);
        Host.Run(2.98f);
        Assert.True(Game.Find("Commando").activeSelf);
        Host.Frame();
        Assert.False(Game.Find("Commando").activeSelf);
        // The Commando message goes after 3 s. The next scene loads about 1 s after that: none by
        // 3.98 s and a load on the following frame.
        Host.Run(0.98f);
        Assert.Empty(Game.Loads);
        Host.Frame();
        Assert.Equal(new[] { next }, Game.Loads);

        // Restarting the same level with the spawner on means enemies exist. Losing the player is
        // then a failure, shown within 0.04 s, with a reload after 2 s.
        Game.Player(scene);
        UnityEngine.Object.Destroy(Game.Find("Player"));
        Host.Run(0.04f);
        Assert.True(Game.Find("Failure").activeSelf);
        Assert.False(Game.Find("Successful").activeSelf);
        Host.Run(2f);
        Assert.Equal(new[] { scene }, Game.Loads);
    }

    [Fact]
    public void MusicLoopsWalkingSoundFollowsMovementAndFire1PlaysTheShot()
    {
        AudioSource[] sources = Game.Player("Level2", false).GetComponents<AudioSource>();
        Host.Frame();
        // Of the player's three sources, the first is looping music that starts at once. The
        // second follows walking and the third plays a shot on Fire1.
        Assert.True(sources[0].isPlaying && sources[0].loop);
        Assert.False(sources[1].isPlaying || sources[2].isPlaying);
        Input.SetAxis("Horizontal", 1f);
        Host.Run(0.1f);
        Assert.True(sources[1].isPlaying);
        Input.SetAxis("Horizontal", 0f);
        Host.Run(0.1f);
        Assert.False(sources[1].isPlaying);
        Input.Press("Fire1");
        Host.Frame();
        Assert.True(sources[2].isPlaying);
    }
}
