/*
 * Checks hazards and scenery in the level: the wolf's patrol and kill range, the lion against a
 * spear and against an unarmed player, drowning in the pond, the snake with and without a knife,
 * the flower's pull, grass sway, tree crown fading and the invisible wall. Each scenario starts
 * from a fresh Play.Level. Tests with two cases reload the level in between, so the second case
 * begins with a new character and untouched enemies.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests
{
    [Fact]
    public void WolfKillsAPlayerInItsRangeAndTheLionFallsToAJavelin()
    {
        Play.Level();
        Play.Run("wait 3");
        // After 3 s the wolf must be within 1.5 units of (30, −12); the Vector2 cast ignores z.
        Assert.InRange(((Vector2)Scenes.Find("Wolf").transform.position - new Vector2(30, -12)).magnitude, 0, 1.5f);
        // Three units to the wolf's right counts as inside its attack range.
        Play.StandAt(Scenes.Find("Wolf").transform.position + new Vector3(3, 0, 0));
        Play.Run("wait 2");
        // Deaths by wolf and by lion leave the player's death message null.
        Play.AssertDead(null, "Die");
        // Once the wolf has killed, it is no longer sprinting.
        Assert.NotEqual("Sprint", Play.Of<Animator>("Wolf").currentState);

        Play.Level();
        Play.Stand("Spear");
        Play.Run("press Q");
        var lion = Play.Of<EnemyController>("Lion");
        Play.StandAt(lion.transform.position + new Vector3(3, 0, 0));
        Play.Run("wait 2");
        Assert.True(Play.Controller.IsAlive());
        Assert.False(lion.IsAlive());
        Assert.Equal("Alice killed the lion with a spear", lion.GetDeathMessage());
    }

    [Fact]
    public void UnarmedPlayerDiesToTheLion()
    {
        Play.Level();
        Play.StandAt(Scenes.Find("Lion").transform.position + new Vector3(3, 0, 0));
        Play.Run("wait 2");
        Play.AssertDead(null, "Die");
        Assert.True(Play.Of<EnemyController>("Lion").IsAlive());
    }

    [Fact]
    public void WaterDrownsThePlayerAndASnakeAppearsOnTheBody()
    {
        Play.Level();
        Play.Stand("Pond");
        Play.AssertDead("Drown", "Drown");
        // The spawned snake is parented to the drowned player, so it moves with the body.
        Assert.Same(Play.Player.transform, Scenes.Find("Water Snake(Clone)").transform.parent);
    }

    [Fact]
    public void SnakeBitesTheUnarmedAndDiesToAKnife()
    {
        Play.Level();
        Play.Stand("Knife");
        Play.Run("press Q");
        Play.Stand("Snake");
        Play.Run("press E", "wait 0.02");
        Assert.Null(Scenes.Find("Snake"));
        // The dead snake replaces the live one at a fixed spot, (30, 4, 0).
        Assert.Equal(new Vector3(30, 4, 0), Scenes.Find("Dead Snake(Clone)").transform.position);
        Assert.True(Play.Controller.IsAlive());

        Play.Level();
        Play.Stand("Snake");
        Play.Run("press E");
        Play.AssertDead("Alice was bitten by a snake", "Bitten");
    }

    [Fact]
    public void FlowerPullsThePlayerToItsSpotAndEatsThem()
    {
        Play.Level();
        Play.Stand("Flower");
        Play.Run("press E", "wait 0.5");
        // After 0.5 s input is disabled and the player is partway up, with y between 4.5 and 5.5;
        // by 1.1 s the player sits exactly on the flower's spot.
        Assert.True(Play.Controller.disable_input);
        Assert.InRange(Play.Player.transform.position.y, 4.5f, 5.5f);
        Play.Run("wait 0.6");
        Assert.Equal(new Vector3(33, 6, 0), Play.Player.transform.position);
        Play.AssertDead("Alice was eaten by a flower, haha.", "Die");
        Assert.Equal("EatPlayer", Play.Of<Animator>("Flower").currentState);
    }

    [Fact]
    public void GrassSwaysTreesFadeAndTheWallIsInvisible()
    {
        Play.Level();
        var grass = Scenes.Find("Grass").transform;
        var angles = Enumerable.Range(0, 20).Select(i =>
        {
            Play.Run("wait 0.1");
            // 2·atan2(x, w) is the angle of a rotation about a single axis, and IEEERemainder
            // wraps it into ±180°. For example, x 0.1 and w 0.995 give about 11.5°.
            return Math.IEEERemainder(2 * Math.Atan2(grass.rotation.x, grass.rotation.w) * 180 / Math.PI, 360);
        }).ToList();
        Assert.All(angles, a => Assert.InRange(a, -20, 20));
        // Sway must stay within ±20° but span more than 5° over the 2 s, which shows it moves.
        Assert.True(angles.Max() - angles.Min() > 5);
        Assert.Equal(Time.realtimeSinceStartup, Play.Of<Grass_time>("Grass").materials[0].GetFloat("Time"));

        // The material instance is taken once, so both opacity reads below see the same object.
        var crown = Play.Of<MeshRenderer>("Crown").material;
        Play.Stand("Oak");
        Play.Run("wait 0.5");
        // Standing at the oak fades the crown to 0.25 within 0.5 s, and moving back to the origin
        // restores it to 1.
        Assert.Equal(0.25f, crown.GetFloat("Opacity"));
        Play.StandAt(new Vector3(0, 0, 0));
        Play.Run("wait 0.5");
        Assert.Equal(1, crown.GetFloat("Opacity"));

        Assert.Equal(0, Play.Of<SpriteRenderer>("Invisible Wall").color.a);
    }
}
