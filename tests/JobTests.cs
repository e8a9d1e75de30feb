/*
 * Plays the level frame by frame through the engine and checks the bird, enemies, frog, cameras,
 * scene loads and the typed-key program by reading the level's static fields. Each test class
 * inherits LevelTest, whose constructor rebuilds the level, so every test starts on a fresh scene.
 * The engine, Input and Level are static, so tests run one at a time. A frame is 0.02 s, so 50
 * frames make a second in the timings below.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Level;
using static UnityEngine.KeyCode;

// The engine and the level are static, as in Unity: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the level anew, after a frame with no key held.
public abstract class LevelTest
{
    protected Rigidbody2D body => player.GetComponent<Rigidbody2D>();
    protected Animator birdAnimator => player.GetComponent<Animator>();
    protected int batState => bat.GetComponent<Animator>().GetInteger("State");

    protected LevelTest()
    {
        // A frame with nothing held clears Input's held and previous sets left by the last test,
        // so a key still down there is neither a release nor a blocked press here.
        Engine.Frame();
        Load();
        Play(1);
    }

    protected static void Place(Component thing, float x, float y) => thing.transform.position = new Vector3(x, y, 0);
}

public class PlayerTests : LevelTest
{
    [Fact]
    public void SpaceFlapsAndTheBirdFlies()
    {
        Play(1, Space);
        // Equality is exact only if the impulse lands after the frame's physics step, which
        // removes 9.81 × 0.02 from vertical speed.
        Assert.Equal(player.flyImpulse, body.velocity.y);
        Play(5);
        Assert.Equal("birdFly", birdAnimator.playing);
    }

    [Fact]
    public void FlapWaitsForItsDelay()
    {
        Play(1, Space);
        Play(1);
        // This press comes 0.04 s after the first, inside the 0.3 s flyImpulseDelay, so gravity
        // alone acts.
        Play(1, Space);
        Assert.True(body.velocity.y < player.flyImpulse);
        Play(15);
        float before = body.velocity.y;
        // 18 frames, 0.36 s, after the first flap, past the delay; the half-impulse margin leaves
        // room for this frame's gravity.
        Play(1, Space);
        Assert.True(body.velocity.y > before + player.flyImpulse / 2);
    }

    [Fact]
    public void ArrowsWalkAndTurnTheBird()
    {
        Play(5, RightArrow);
        Assert.Equal(player.moveSpeed, body.velocity.x);
        Assert.Equal("birdJump", birdAnimator.playing);
        Assert.Equal(1, player.transform.localScale.x);
        Play(5, LeftArrow);
        Assert.Equal(-1, player.transform.localScale.x);
        Play(5);
        Assert.Equal("birdEat", birdAnimator.playing);
        Assert.Equal(-1, player.transform.localScale.x);
    }

    [Fact]
    public void DeathBreaksOrHidesTheBirdAndEndsInput()
    {
        player.Die(1);
        Assert.Equal("birdDie2", birdAnimator.playing);
        Assert.True(player.GetComponent<SpriteRenderer>().enabled);
        Play(5, RightArrow, Space);
        // The dead bird still stands on the ground, where each step's landing zeroes vertical
        // speed, so 0 here shows Space gave no lift.
        Assert.Equal(0, body.velocity.x);
        Assert.Equal(0, body.velocity.y);
        player.Die(0);
        Assert.False(player.GetComponent<SpriteRenderer>().enabled);
    }
}

public class EnemyTests : LevelTest
{
    [Fact]
    public void BatChasesAndKillsThePlayer()
    {
        Place(player, 24, 3);
        Play(1);
        Assert.Equal(1, batState);
        Assert.True(bat.transform.position.y < 5);
        Play(100);
        Assert.Equal(3, birdAnimator.GetInteger("state"));
    }

    [Fact]
    public void BatFliesHomeAndRests()
    {
        Place(player, 24, 3);
        Play(10);
        Place(player, 0, 0.5f);
        Play(1);
        Assert.Equal(1, batState);
        // At speed 3, 60 frames cover 3.6 units, more than the 0.6 at most the bat could drop in
        // 10 frames.
        Play(60);
        Assert.True((bat.transform.position - new Vector3(24, 5, 0)).magnitude < 0.1f);
        Assert.Equal(0, batState);
    }

    [Fact]
    public void ThornsKill()
    {
        Place(player, 32, 0.5f);
        Play(1);
        Assert.Equal(3, birdAnimator.GetInteger("state"));
    }

    [Fact]
    public void ObstacleKillsWithItsDeadType()
    {
        // At x 11.1 the boxes are 0.9 apart, within their half-widths' sum of 1 plus the 0.01
        // skin, so they touch in the first step.
        Place(player, enemy.transform.position.x - 0.9f, 0.5f);
        Play(1);
        Assert.False(player.GetComponent<SpriteRenderer>().enabled);
    }

    [Fact]
    public void GroundEnemyPatrolsRightThenTurns()
    {
        float start = enemy.transform.position.x;
        Play(5);
        Assert.True(enemy.transform.position.x > start);
        Assert.Equal(enemy.movSpeed, enemy.GetComponent<Rigidbody2D>().velocity.x);
        // With the bird on the ground the enemy runs at chasingSpeed 4 and touches the trigger at
        // 16 once past x 15.24, about 41 frames; at normalSpeed 2 it would not arrive within these
        // 65.
        Play(60);
        Assert.Equal(-1, enemy.direction);
    }

    [Fact]
    public void TurningPointIgnoresThePlayer()
    {
        Place(player, 8, 0.5f);
        Play(2);
        Assert.Equal(1, enemy.direction);
    }

    [Fact]
    public void GroundSpeedsEnemiesWhileThePlayerTouchesIt()
    {
        Assert.Equal(enemy.chasingSpeed, enemy.movSpeed);
        Play(1, Space);
        // The flap lifts the bird 0.1 a frame, past the 0.01 skin, so the ground gets the bird's
        // exit message.
        Play(3);
        Assert.Equal(enemy.normalSpeed, enemy.movSpeed);
    }

    [Fact]
    public void StalactiteHangsUntilTriggeredThenFallsAndKills()
    {
        Play(50);
        Assert.Equal(new Vector3(40, 5, 0), stalactite.transform.position);
        // x 40, y 0.5 lies inside the trigger zone that spans y 0 to 4.5 under the rock.
        Place(player, 40, 0.5f);
        Play(60);
        Assert.True(stalactite.transform.position.y < 2);
        Assert.Equal(State.DEAD, player.state);
    }
}

public class FrogTests : LevelTest
{
    [Fact]
    public void FrogHopsOnEachMoveWithoutOvershoot()
    {
        Assert.True(frog.GetComponent<Animator>().GetBool("Moving"));
        frog.speed = 5;
        Play(49);
        Assert.Equal(1, frog.GetComponent<AudioSource>().plays);
        Play(40);
        Assert.Equal(50 + frog.walkDistance, frog.transform.position.x);
    }

    [Fact]
    public void FrogTurnsBothWaysAndStops()
    {
        frog.InvertDirection();
        Assert.Equal(Animal.Direction.Left, frog.direction);
        Assert.True(frog.GetComponent<SpriteRenderer>().flipX);
        frog.InvertDirection();
        Assert.Equal(Animal.Direction.Right, frog.direction);
        Assert.False(frog.GetComponent<SpriteRenderer>().flipX);
        frog.StopMoveAnimal();
        frog.Move();
        Play(20);
        Assert.False(frog.GetComponent<Animator>().GetBool("Moving"));
        Assert.Equal(50, frog.transform.position.x);
    }
}

public class CameraTests : LevelTest
{
    [Fact]
    public void FollowLerpEasesTowardItsTargetAtZMinusTen()
    {
        float x = camera.transform.position.x;
        Place(player, 5, 0.5f);
        Play(1);
        // One frame closes 0.02 × 2 = 4 % of the gap, e.g. from x 0 to 0.2 toward 5.
        Assert.Equal(x + (5 - x) * Time.deltaTime * camera.speed, camera.transform.position.x, 4);
        Assert.Equal(-10, camera.transform.position.z);
    }

    [Fact]
    public void SimpleFollowerKeepsItsSpeedAndOffset()
    {
        Vector3 before = follower.transform.position;
        Play(1);
        Assert.Equal(follower.speed * Time.deltaTime, (follower.transform.position - before).magnitude, 4);
        follower.SetOffsetY(3);
        Play(100);
        // 100 frames at 0.2 a frame allow 20 units of travel, far more than the offset change
        // needs.
        Assert.Equal(player.transform.position + new Vector3(2, 3, -10), follower.transform.position);
    }
}

public class LevelTests : LevelTest
{
    [Fact]
    public void IntroPlaysOnTheFirstReleaseOfJumpOnly()
    {
        Play(1, Space);
        // The release is seen on the frame after the press, when Space is in Input's previous set
        // but not the held one.
        Play(1);
        Assert.Equal("intro_play", manager.anim.playing);
        manager.anim.Play(null);
        Play(1, Space);
        Play(1);
        Assert.Null(manager.anim.playing);
    }

    [Fact]
    public void DeathLoadsTheManagersSceneAfterOneAndAHalfSeconds()
    {
        string loaded = null;
        SceneManager.build = name => loaded = name;
        manager.name = "Next";
        player.Die(1);
        // 70 frames is 1.4 s and 80 frames 1.6 s, so the 1.5 s wait ends between the two checks.
        Play(70);
        Assert.Null(loaded);
        Play(10);
        Assert.Equal("Next", loaded);
    }

    [Fact]
    public void GameManagerLoadsASceneByName()
    {
        string loaded = null;
        SceneManager.build = name => loaded = name;
        GameObject bird = player.gameObject;
        GameManager.LoadScene("Elsewhere");
        Assert.Equal("Elsewhere", loaded);
        Assert.DoesNotContain(bird, GameObject.scene);
    }

    [Fact]
    public void WinShowsThePanel()
    {
        Place(player, 60, 0.5f);
        Play(1);
        Assert.True(panel.activeSelf);
    }

    [Fact]
    public void TheStartPlaysTypedKeysAndNamesBadLines()
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        Console.SetIn(new StringReader("Right 5\nUp 1\nSpace x\n"));
        Main();
        Console.SetOut(console);
        string shown = output.ToString();
        // x 0.40 after five frames at 5 units a second is four 0.1 moves, not five, because the
        // first frame's physics step runs before its Update.
        Assert.Contains("player (0.40, 0.50, 0.00) v (5.00, 0.00) WALKING birdJump facing 1", shown);
        Assert.Contains("unknown key 'Up'", shown);
        Assert.Contains("bad frame count 'x'", shown);
    }
}
