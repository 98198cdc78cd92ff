/*
 * Checks each enemy's rules frame by frame in scenes built from chosen rooms. A hit costs one
 * health, stuns and knocks back, and then a pause without damage follows. Knocked-back and roaming
 * enemies stay inside the walls, and the Strong Stalfos needs the held LeftAlt attack until its
 * helmet is gone. The blade trap, Aquamentus and Wallmaster follow set patterns. Enemies are
 * placed directly with Play.Put after Play.Enter wakes the room.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests
{
    [Fact]
    public void AWeaponHitCostsOneStunsAndKnocksBackThenDeathRemoves()
    {
        Play.Scene(GameScene.TrapRoom);
        Play.Enter(36, 14);
        Play.Player.GetComponent<HasHealth>().SetHealth(2.5f);
        Play.Press(KeyCode.RightArrow, KeyCode.Alpha1);
        GameObject stalfos = Play.Find("Stalfos");
        HasHealth health = stalfos.GetComponent<HasHealth>();
        // This is 1.4 units right of the player at x 36, and the hit pushes it one unit further,
        // to about 38.4.
        Play.Put(stalfos, 37.4f, 14);
        Play.Press(KeyCode.LeftControl);
        Assert.Equal(1f, health.GetHealth());
        Assert.True(stalfos.GetComponent<Animator>().GetBool("stunned"));
        Assert.Equal(38.4f, stalfos.transform.position.x, 1);
        Play.Hold(20);
        Play.Put(stalfos, 37.4f, 14);
        Play.Press(KeyCode.LeftControl);
        // Twenty frames, 0.4 s, after the first hit, a second strike changes nothing.
        Assert.Equal(1f, health.GetHealth());
        Play.Hold(40);
        Play.Put(stalfos, 37.4f, 14);
        Play.Press(KeyCode.LeftControl);
        // Sixty frames after the first hit, the third strike kills it. The enemy is deactivated,
        // and GameObject.Find skips inactive objects.
        Assert.False(stalfos.activeSelf);
        Assert.Null(Play.Find("Stalfos"));
    }

    [Fact]
    public void AnEnemyHitTowardAWallStaysInTheRoom()
    {
        Play.Scene(GameScene.TrapRoom);
        Play.Enter(43.5f, 16);
        Play.Player.GetComponent<HasHealth>().SetHealth(2.5f);
        Play.Press(KeyCode.RightArrow, KeyCode.Alpha1);
        GameObject stalfos = Play.Find("Stalfos");
        Play.Put(stalfos, 45, 16);
        Play.Press(KeyCode.LeftControl);
        Assert.Equal(1f, stalfos.GetComponent<HasHealth>().GetHealth());
        Assert.True(stalfos.GetComponent<Animator>().GetBool("stunned"));
        // Knocked toward the wall, x stays at 45 instead of moving the one unit to 46.
        Assert.Equal(45f, stalfos.transform.position.x, 1);
        for (int frame = 0; frame < 500; frame++)
        {
            Play.Hold(1);
            Assert.InRange(stalfos.transform.position.x, 33f, 46f);
        }
    }

    [Fact]
    public void StrongStalfosTakesOnlyTheLaserUntilItsHelmetIsGone()
    {
        Play.Scene(GameScene.Entrance, GameScene.GoriyaRoom);
        Play.Hold(40, KeyCode.UpArrow);
        Play.Hold(110, KeyCode.RightArrow);
        Play.Press(KeyCode.Space, KeyCode.Alpha1);
        Play.Enter(36, 25);
        Play.Find("Goriya").GetComponent<HasHealth>().SetHealth(0);
        Play.Player.GetComponent<HasHealth>().SetHealth(2.5f);
        GameObject strong = Play.Find("Strong Stalfos");
        HasHealth health = strong.GetComponent<HasHealth>();
        Play.Put(strong, 37.2f, 25);
        Play.Press(KeyCode.LeftControl);
        Assert.Equal(4f, health.GetHealth());
        for (int hit = 1; hit <= 2; hit++)
        {
            // Each round waits 80 frames, holds LeftAlt for 20, then leaves the Stalfos at x 38.5
            // for 20 more. Health drops one per round, 4 to 3 to 2, where LeftControl alone left
            // it at 4.
            Play.Hold(80);
            Play.Hold(20, KeyCode.LeftAlt);
            Play.Put(strong, 38.5f, 25);
            Play.Hold(20);
            Assert.Equal(4f - hit, health.GetHealth());
        }
        Play.Hold(60);
        Assert.False(strong.GetComponent<Animator>().GetBool("hasHelmet"));
        Assert.NotNull(strong.GetComponent<enemyDamage>());
        Play.Put(strong, 37.2f, 25);
        Play.Press(KeyCode.LeftControl);
        Assert.Equal(1f, health.GetHealth());
    }

    [Fact]
    public void EnemiesRoamTheFloorTurningOnTheGrid()
    {
        Play.Scene(GameScene.TrapRoom, GameScene.GoriyaRoom);
        Play.Press(KeyCode.Alpha1);
        Play.Enter(39.5f, 13.5f);
        Rigidbody stalfos = Play.Find("Stalfos").GetComponent<Rigidbody>();
        Rigidbody keese = Play.Find("Keese").GetComponent<Rigidbody>();
        Vector3 heading = stalfos.velocity;
        int turns = 0;
        for (int frame = 0; frame < 1000; frame++)
        {
            Play.Hold(1);
            foreach (HasHealth enemy in Object.FindObjectsOfType<HasHealth>().Where(h => h.CompareTag("enemy")))
            {
                // Keeping x less 32 in 1.4 to 13.6 and y less 11 in 1.4 to 8.6 bounds the room
                // interior: x 33.4 to 45.6, y 12.4 to 19.6.
                Assert.InRange(enemy.transform.position.x - 32, 1.4f, 13.6f);
                Assert.InRange(enemy.transform.position.y - 11, 1.4f, 8.6f);
            }
            Assert.True(keese.velocity.x == 0 || keese.velocity.y == 0 || Mathf.Abs(keese.velocity.x) == Mathf.Abs(keese.velocity.y));
            if (stalfos.velocity != heading && stalfos.velocity != Vector3.zero)
            {
                Vector3 p = stalfos.transform.position;
                // A Stalfos turn must happen on a whole-number grid point: the summed distance of
                // x and y to their nearest integers is at most 0.05, so (37.02, 15.01) passes with
                // 0.03.
                Assert.InRange(Mathf.Abs(p.x - Mathf.Round(p.x)) + Mathf.Abs(p.y - Mathf.Round(p.y)), 0f, 0.05f);
                heading = stalfos.velocity;
                turns++;
            }
        }
        Assert.True(turns > 3);
        Play.Enter(39.5f, 24.5f);
        goriyaMovement goriya = Play.Find("Goriya").GetComponent<goriyaMovement>();
        Play.Hold(100);
        Vector3 v = goriya.GetComponent<Rigidbody>().velocity;
        // Horizontal speed decides first, LEFT or RIGHT, then vertical speed, DOWN or UP, and zero
        // velocity expects UP.
        Assert.Equal(v.x < 0 ? Direction.LEFT : v.x > 0 ? Direction.RIGHT : v.y < 0 ? Direction.DOWN : Direction.UP, goriya.facingDirection);
    }

    [Fact]
    public void AKeeseDrivenIntoACornerBouncesBackIntoTheRoom()
    {
        Play.Scene(GameScene.TrapRoom);
        Play.Press(KeyCode.Alpha1);
        Play.Enter(39.5f, 13.5f);
        GameObject keese = Play.Find("Keese");
        for (int run = 0; run < 20; run++)
        {
            // The start x alternates between 34.6 and 34.9 (run % 2 × 0.3), near the lower-left
            // corner, and the Keese is driven diagonally into it.
            Play.Put(keese, 34.6f + run % 2 * 0.3f, 13.6f);
            keese.GetComponent<Movement>().setVelocity(new Vector2(-1, -1), 3);
            for (int frame = 0; frame < 60; frame++)
            {
                Play.Hold(1);
                Assert.InRange(keese.transform.position.x, 33f, 46f);
                Assert.InRange(keese.transform.position.y, 12f, 21f);
            }
        }
    }

    [Fact]
    public void BladeTrapChargesAlongItsRowThenRetracts()
    {
        Play.Scene(GameScene.GoriyaRoom);
        Play.Press(KeyCode.Alpha1);
        Play.Enter(40, 24);
        Rigidbody trap = Play.Find("Blade Trap").GetComponent<Rigidbody>();
        // The trap charges at 6 within 10 frames, turns back at -2 with x between 38.5 and 39.5,
        // then stops at 34. About 5 units at 2 per second is 2.5 s, or 125 frames, inside the 200
        // allowed.
        Assert.True(Play.Until(() => trap.velocity.x == 6, 10));
        Assert.True(Play.Until(() => trap.velocity.x == -2, 60));
        Assert.InRange(trap.transform.position.x, 38.5f, 39.5f);
        Assert.True(Play.Until(() => trap.velocity.x == 0, 200));
        Assert.Equal(34f, trap.transform.position.x, 0);
    }

    [Fact]
    public void AquamentusPacesItsBandAndShootsThreeAtATime()
    {
        Play.Scene(GameScene.BossRoom);
        Play.Enter(36, 36);
        GameObject boss = Play.Find("Aquamentus");
        Assert.True(Play.Until(() => Play.Count("Projectile") == 3, 110));
        Assert.True(Play.Until(() => Play.Count("Projectile") < 3, 100));
        for (int frame = 0; frame < 300; frame++)
        {
            Play.Hold(1);
            // The boss keeps x % 16 within 7.5 to 13.5; at x 41 the remainder is 9.
            Assert.InRange(boss.transform.position.x % 16, 7.5f, 13.5f);
        }
        Assert.True(Play.Until(() => Play.Count("Projectile") == 3, 100));
        boss.GetComponent<HasHealth>().SetHealth(0);
        Play.Hold(2);
        Assert.Equal(0, Play.Count("Projectile"));
    }

    [Fact]
    public void AWallmasterGrabsThePlayerBackToTheEntranceAndRefillsClearedRooms()
    {
        Play.Scene(GameScene.Entrance, GameScene.WallmasterRoom, GameScene.TrapRoom);
        roomEnemies trapRoom = Object.FindObjectsOfType<roomEnemies>()[0];
        Play.Hold(1);
        foreach (string name in new[] { "Stalfos", "Gel", "Keese" })
        {
            trapRoom.transform.Find(name).GetComponent<HasHealth>().SetHealth(0);
        }
        Assert.Equal(0, trapRoom.getNumEnemiesAlive());
        Play.Enter(24, 8);
        Assert.True(Play.Until(() => Play.Find("Wallmaster") != null, 10));
        Assert.True(Play.Until(() => Play.Player.transform.position == new Vector3(39.49f, 3.8f), 600));
        Assert.Equal(2f, Play.Player.GetComponent<HasHealth>().GetHealth());
        Assert.Equal(new Vector3(39.5f, 7.13f, -13.81f), Camera.main.transform.position);
        // After the grab the player stands at (39.49, 3.8) with health 2, the camera shows the
        // entrance, and the cleared trap room has its three enemies back.
        Assert.Equal(3, trapRoom.getNumEnemiesAlive());
    }
}
