/*
 * Builds each scene in code when Host loads it. Register ties each name to a builder, and each
 * builder creates that level's objects and wires its scripts to them, by direct assignment or, for
 * fields that may be private, through Set. The helpers make tagged, positioned objects, inactive
 * panels, bodies, box colliders, bullet templates and a following camera. Templates are pulled out
 * of the scene with Host.Prefab.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// The game's scenes in build order, each with just the objects and fields that its scripts look up
// or bind, set as the scene would set them. Panels, hearts, clips and the hit effect are plain objects.
public static class Scenes
{
    public static void Register()
    {
        // Indexes follow this order, Intro 0 to PauseMenu 6, so Main's LoadScene(0) starts at
        // Intro. "Level 3" has a space, which the load command keeps.
        Host.AddScene("Intro", Intro);
        Host.AddScene("MainMenu", MainMenu);
        Host.AddScene("StoryLoading", StoryLoading);
        Host.AddScene("Level1", Level1);
        Host.AddScene("Level2", () => TopDown(false));
        Host.AddScene("Level 3", () => TopDown(true));
        Host.AddScene("PauseMenu", () => { });
    }

    // Sets a field as the inspector would, private serialized ones too.
    public static void Set(object target, string field, object value)
    {
        // The field must be declared on the object's own type, because GetField does not return
        // private fields of a base class. A name it cannot find gives null, and the SetValue call
        // then throws NullReferenceException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    static void Intro()
    {
        new GameObject("Intro").AddComponent<wait>();
    }

    static void MainMenu()
    {
        var menu = new GameObject("Menu");
        LoadNextScene buttons = menu.AddComponent<LoadNextScene>();
        buttons.credit = Panel("Credits");
        buttons.about = Panel("About");
        menu.AddComponent<DelayedSceneTransition>();
    }

    static void StoryLoading()
    {
        LoadingScreen screen = new GameObject("LoadingScreen").AddComponent<LoadingScreen>();
        screen.loadingSlider = new GameObject("Slider").AddComponent<Slider>();
        screen.loadingText = new GameObject("Text").AddComponent<Text>();
    }

    static void Level1()
    {
        GameObject failure = Panel("Failure");
        // Under gravity alone, the lander starts at y 4 with a 1x1 box and first overlaps the
        // ground, whose top is at -3.5, once its centre drops below -3. That takes 60 steps, about
        // 1.2 s. The ground has no body, so it is the lander's body that lets the pair count.
        GameObject lander = Make("Lander", "Player", 0f, 4f);
        Body(lander, 1f);
        Box(lander, 1f, 1f, false);
        PlayerController controller = lander.AddComponent<PlayerController>();
        controller.successful = Panel("Successful");
        controller.failure = failure;
        controller.smoke = Panel("Smoke");
        controller.collisionSound = lander.AddComponent<AudioSource>();
        controller.collisionSound.clip = new AudioClip { name = "Crash" };
        Box(Make("Ground", "Ground", 0f, -4f), 40f, 1f, false);
        Box(Make("Rock", "Obstacle", 4f, -3f), 1f, 1f, false);
        GameObject meteor = Make("Meteor", "Obstacle", -5f, 6f);
        Body(meteor, 1f);
        // The meteor's box is a trigger, so touching the lander, the ground or the border sends
        // OnTriggerEnter2D, not a collision message.
        Box(meteor, 1f, 1f, true);
        meteor.AddComponent<Obstacle>().failure = failure;
        GameObject border = Make("Border", "Border", 0f, -6f);
        // The border is a 40-wide trigger strip below the ground. It has no body, so it registers
        // only bodies such as the meteor or the lander.
        Box(border, 40f, 1f, true);
        border.AddComponent<ObstacleDestroy>();
        MainCamera(lander);
        new GameObject("GameController").AddComponent<GameController>();
    }

    // Level2, or "Level 3" with its own player, enemy and spawner scripts, first aid and a wanderer.
    static void TopDown(bool third)
    {
        GameObject failure = Panel("Failure");
        // Templates are taken out of the scene, so they get no Awake, Start or updates and are not
        // listed by show.
        GameObject hitEffect = Host.Prefab(new GameObject("HitEffect"));
        GameObject heart = Host.Prefab(new GameObject("Heart"));
        var hearts = new GameObject("Hearts");
        // Four hearts at x -8, -7, -6 and -5, y 4, placed relative to Hearts.
        for (int i = 0; i < 4; i++)
        {
            Make("Heart", "Untagged", -8f + i, 4f, hearts.transform);
        }
        GameObject medikit = Make("Medikit", "Medikit", -3f, 0f);
        Box(medikit, 1f, 1f, true);

        GameObject player = Make("Player", "Player", 0f, 0f);
        // With gravity 0 the player is not pulled down. Its box is a trigger, so its contacts send
        // OnTriggerEnter2D.
        Rigidbody2D body = Body(player, 0f);
        Box(player, 1f, 1f, true);
        // Both mover types must declare every field named below, or Set throws. The same holds for
        // the enemy and spawner types.
        Component mover = player.AddComponent(third ? typeof(PlayerMovement2) : typeof(Playmove));
        Set(mover, "player", body);
        Set(mover, "cam", MainCamera(player));
        Set(mover, "failure", failure);
        Set(mover, "medikit", medikit);
        Set(mover, "newChildPrefab", heart);
        Set(mover, "panel", hearts);
        Shooting shooting = player.AddComponent<Shooting>();
        shooting.firePoint = Make("FirePoint", "Untagged", 0f, 1f, player.transform).transform;
        shooting.bulletPrefab = BulletPrefab("PlayerBullet", hitEffect);
        PlayerAudioManager sounds = player.AddComponent<PlayerAudioManager>();
        foreach (string kind in new[] { "music", "walk", "fire" })
        {
            // Fills musicSource, walkSource and fireSource, each with a separate AudioSource on
            // the player.
            Set(sounds, kind + "Source", player.AddComponent<AudioSource>());
        }
        Set(sounds, "backgroundMusic", new AudioClip { name = "music" });
        Set(sounds, "walkSound", new AudioClip { name = "walk" });
        Set(sounds, "fireSound", new AudioClip { name = "fire" });

        GameObject enemy = Host.Prefab(Make(third ? "Wolf" : "Enemy", "Enemy", 0f, 0f));
        Body(enemy, 0f);
        Box(enemy, 1f, 1f, true);
        Component chaser = enemy.AddComponent(third ? typeof(WolfEnemy) : typeof(Enemy));
        // The enemy bullet is solid: a wave's enemies start at one spawn point and, with no
        // collision response in the stand-in, stay together, so shots fired together would meet.
        GameObject enemyBullet = BulletPrefab("EnemyBullet", hitEffect);
        enemyBullet.GetComponent<Collider2D>().isTrigger = false;
        Set(chaser, "bulletPrefab", enemyBullet);
        Set(chaser, "firePoint", Make("FirePoint", "Untagged", 0f, 1f, enemy.transform).transform);
        Component spawner = new GameObject("EnemySpawner").AddComponent(third ? typeof(EnemySpawner2) : typeof(EnemySpawner));
        Set(spawner, "enemyPrefab", enemy);
        Set(spawner, "spawnPoint", Make("SpawnPoint", "Untagged", 8f, 0f).transform);

        Level2done done = new GameObject("Level2done").AddComponent<Level2done>();
        done.successful = Panel("Successful");
        done.failure = failure;
        done.commando = Panel("Commando");
        new GameObject("GameController").AddComponent<GameController>();
        if (third)
        {
            medikit.AddComponent<FirstAid>();
            PlayerHealth health = player.AddComponent<PlayerHealth>();
            health.heartPrefab = heart;
            health.healthBar = new GameObject("HealthBar").transform;
            // The creature has a body but no collider, so it takes part in no contacts.
            GameObject creature = Make("Creature", "Untagged", -4f, -3f);
            Body(creature, 0f);
            creature.AddComponent<Wander>();
            creature.AddComponent<EnemyHealth>();
        }
    }

    static GameObject BulletPrefab(string tag, GameObject hitEffect)
    {
        GameObject bullet = Host.Prefab(Make(tag, tag, 0f, 0f));
        Body(bullet, 0f);
        // A 0.2 trigger box overlaps a 1x1 target once the centres are within 0.6 on both axes,
        // since |dx| * 2 < 0.2 + 1.
        Box(bullet, 0.2f, 0.2f, true);
        Set(bullet.AddComponent<Bullet>(), "hiteffect", hitEffect);
        return bullet;
    }

    static Camera MainCamera(GameObject target)
    {
        GameObject camera = Make("Main Camera", "MainCamera", 0f, 0f);
        // Make placed it at z 0. Only its x and y feed ScreenToWorldPoint.
        camera.transform.position = new Vector3(0f, 0f, -10f);
        camera.AddComponent<CameraFollow>().target = target.transform;
        return camera.AddComponent<Camera>();
    }

    static GameObject Make(string name, string tag, float x, float y, Transform parent = null)
    {
        var obj = new GameObject(name) { tag = tag };
        if (parent != null)
        {
            // The parent is set before localPosition, so x and y are offsets from the parent.
            obj.transform.parent = parent;
        }
        obj.transform.localPosition = new Vector3(x, y, 0f);
        return obj;
    }

    static GameObject Panel(string name)
    {
        var panel = new GameObject(name);
        // Starting inactive keeps a panel's scripts from waking and keeps it out of show and click
        // until a script turns it on.
        panel.SetActive(false);
        return panel;
    }

    static Rigidbody2D Body(GameObject obj, float gravity)
    {
        Rigidbody2D body = obj.AddComponent<Rigidbody2D>();
        body.gravityScale = gravity;
        return body;
    }

    static void Box(GameObject obj, float width, float height, bool trigger)
    {
        Collider2D box = obj.AddComponent<Collider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
    }
}
