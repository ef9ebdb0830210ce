/*
 * Checks Level 3's health rules and its wandering creature. The player's heart count is read from
 * healthBar.childCount after TakeDamage, Heal and a medikit pickup. A test-built scene covers
 * first aid on a player with no PlayerHealth. One frame runs after each change before anything is
 * read.
 */
using UnityEngine;
using Xunit;

public class Level3Tests
{
    [Fact]
    public void HeartsAreMadeAtStartDamageRemovesHealAddsToMaxAndZeroDestroysThePlayer()
    {
        // The enemy spawner is turned off so that nothing but the test changes the player's
        // health.
        GameObject player = Game.Player("Level 3", false);
        PlayerHealth health = player.GetComponent<PlayerHealth>();
        Host.Frame();
        Assert.Equal(4, health.healthBar.childCount);
        health.TakeDamage(3);
        Host.Frame();
        // Four hearts minus 3 damage leaves one. The medikit then raises this to three, so one
        // pickup is worth two hearts here.
        Assert.Equal(1, health.healthBar.childCount);
        Game.Find("Medikit").transform.position = player.transform.position;
        Host.Frame();
        Assert.Null(Game.Find("Medikit"));
        Assert.Equal(3, health.healthBar.childCount);
        health.Heal(5);
        Host.Frame();
        // Healing 5 from three hearts stops at the maximum of four.
        Assert.Equal(4, health.healthBar.childCount);
        health.TakeDamage(10);
        Host.Frame();
        Assert.Equal(0, health.healthBar.childCount);
        Assert.Null(Game.Find("Player"));
    }

    [Fact]
    public void FirstAidIsUsedUpOnAPlayerWithoutPlayerHealth()
    {
        Game.Build(() =>
        {
            var player = new GameObject("Player") { tag = "Player" };
            player.AddComponent<Rigidbody2D>().gravityScale = 0f;
            player.AddComponent<Collider2D>();
            // The player has only a body and a collider. The first aid sits at the origin with it,
            // as a trigger, so it is touched on the first frame.
            new GameObject("FirstAid").AddComponent<FirstAid>().gameObject.AddComponent<Collider2D>().isTrigger = true;
        });
        Host.Frame();
        Assert.Null(Game.Find("FirstAid"));
    }

    [Fact]
    public void EnemyHealthTakeDamageDestroysItsObjectAtZero()
    {
        Game.Start("Level 3");
        Host.Frame();
        EnemyHealth creature = Game.Find("Creature").GetComponent<EnemyHealth>();
        creature.TakeDamage(2);
        Host.Frame();
        // The creature survives 2 damage and is gone after a third point, so it starts with 3.
        Assert.NotNull(Game.Find("Creature"));
        creature.TakeDamage(1);
        Host.Frame();
        Assert.Null(Game.Find("Creature"));
    }

    [Fact]
    public void WandererMovesInARandomDirectionThatChangesAndFacesWhereItGoes()
    {
        Game.Start("Level 3");
        GameObject creature = Game.Find("Creature");
        Rigidbody2D body = creature.GetComponent<Rigidbody2D>();
        Vector3 start = creature.transform.position;
        Host.Frame();
        Vector2 first = body.velocity;
        // The first velocity must have length 3 whatever direction was picked.
        Assert.Equal(3f, Vector3.Distance(first, Vector2.zero), 0.01f);
        Host.Frame();
        // After one more frame the creature must have moved exactly one fixed step of that
        // velocity.
        Assert.True(creature.transform.position - start == first * Time.fixedDeltaTime);
        bool left = false;
        bool right = false;
        // Up to 1000 frames are run until both a leftward and a rightward velocity have been seen.
        // On every frame the sign of localScale.x must match the direction of motion; a velocity.x
        // of exactly 0 expects -1.
        for (int frame = 0; frame < 1000 && !(left && right); frame++)
        {
            Host.Frame();
            left |= body.velocity.x < 0f;
            right |= body.velocity.x > 0f;
            Assert.Equal(body.velocity.x > 0f ? 1f : -1f, creature.transform.localScale.x);
        }
        Assert.True(left && right);
    }
}
