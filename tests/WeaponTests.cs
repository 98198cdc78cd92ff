/*
 * Checks each weapon by driving the Entrance scene to collect items, often moving on into the
 * TrapRoom with Play.Enter, and then reading objects, animator flags, health and inventory. The
 * cases cover the sword stab and its flying burst, sub-weapon queuing and rotation, the bow's cost
 * and hit, the boomerang freezing an enemy, the bomb's blast range, and the laser's charge and
 * beam growth. PickUpBoomerangAndLaser is a shared walk that collects those two items.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WeaponTests
{
    /// <summary>
    /// The same walk in RuleTests gives boomerang then laser, so one Space press from here selects
    /// the laser.
    /// </summary>
    private static void PickUpBoomerangAndLaser()
    {
        Play.Hold(40, KeyCode.UpArrow);
        Play.Hold(110, KeyCode.RightArrow);
    }

    [Fact]
    public void SwordStabsThenFliesAndBurstsAtFullHealth()
    {
        Play.Scene(GameScene.Entrance);
        Play.Hold(1, KeyCode.RightArrow);
        Play.Press(KeyCode.LeftControl);
        // The sword sits 0.7 to the right of the player, movement is disabled, and the
        // attack_right animation flag is set during the stab.
        Assert.Equal(Play.Player.transform.position.x + 0.7f, Play.At("Sword").x, 2);
        Assert.False(Play.Player.GetComponent<ArrowKeyMovement>().enabled);
        Assert.True(Play.Player.GetComponent<Animator>().GetBool("attack_right"));
        Assert.True(Play.Until(() => Play.Find("Flying Sword") != null, 30));
        Assert.Null(Play.Find("Sword"));
        // At full health the sword flies off and bursts into 4 Sword Blasts, found between x 44
        // and 46.5.
        Assert.True(Play.Until(() => Play.Count("Sword Blast") == 4, 100));
        Assert.InRange(Play.At("Sword Blast").x, 44f, 46.5f);
    }

    [Fact]
    public void WeaponItemsQueueSubWeaponsAndSpaceRotatesThem()
    {
        Play.Scene(GameScene.Entrance);
        Image slot = Play.Find("Sub Weapon").GetComponent<Image>();
        Play.Hold(40, KeyCode.UpArrow);
        Play.Hold(45, KeyCode.LeftArrow);
        // The first weapon picked up takes the slot, and a later pickup does not replace it. Space
        // then cycles in pickup order and wraps from laser back to bow.
        Assert.Equal("bow", slot.sprite.name);
        Play.Hold(110, KeyCode.RightArrow);
        Assert.Equal("bow", slot.sprite.name);
        Play.Press(KeyCode.Space);
        Assert.Equal("boomerang", slot.sprite.name);
        Play.Press(KeyCode.Space);
        Assert.Equal("laser", slot.sprite.name);
        Play.Press(KeyCode.Space);
        Assert.Equal("bow", slot.sprite.name);
    }

    [Fact]
    public void BowShootsAnArrowForARupeeThatStopsAtAnEnemyAndHurtsIt()
    {
        Play.Scene(GameScene.Entrance, GameScene.TrapRoom);
        Play.Hold(60, KeyCode.LeftArrow);
        Play.Hold(40, KeyCode.UpArrow);
        Play.Hold(20, KeyCode.RightArrow);
        Play.Enter(35, 14);
        GameObject stalfos = Play.Find("Stalfos");
        Play.Put(stalfos, 40, 14);
        Play.Press(KeyCode.LeftAlt);
        // The walk leaves 3 rupees, and one arrow costs 1, which gives 2.
        Assert.Equal(2, Play.Player.GetComponent<Inventory>().GetRupees());
        Assert.NotNull(Play.Find("Arrow"));
        // The Stalfos drops from 2 to 1, and the arrow is gone within 3 steps of the hit.
        Assert.True(Play.Until(() => stalfos.GetComponent<HasHealth>().GetHealth() == 1, 30));
        Assert.True(Play.Until(() => Play.Find("Arrow") == null, 3));
    }

    [Fact]
    public void BoomerangStopsAnEnemyAndComesBack()
    {
        Play.Scene(GameScene.Entrance, GameScene.TrapRoom);
        PickUpBoomerangAndLaser();
        Play.Enter(36, 14);
        GameObject stalfos = Play.Find("Stalfos");
        Play.Put(stalfos, 39, 14);
        Play.Press(KeyCode.LeftAlt);
        HitDetector boomerang = Play.Find("Boomerang").GetComponent<HitDetector>();
        Assert.True(Play.Until(() => boomerang.has_hit, 30));
        Rigidbody body = stalfos.GetComponent<Rigidbody>();
        // The hit Stalfos has zero velocity. It stays frozen after the boomerang returns and the
        // attack ends, then moves again within 40 more steps.
        Assert.Equal(Vector3.zero, body.velocity);
        Assert.True(Play.Until(() => Play.Find("Boomerang") == null, 100));
        Assert.False(GameController.instance.isAttacking);
        Play.Hold(40);
        Assert.Equal(Vector3.zero, body.velocity);
        Assert.True(Play.Until(() => body.velocity != Vector3.zero, 40));
    }

    [Fact]
    public void BombBlowsUpNearbyEnemiesButNeverThePlayer()
    {
        Play.Scene(GameScene.Entrance, GameScene.TrapRoom);
        Play.Hold(40, KeyCode.RightArrow);
        Play.Enter(36, 14);
        GameObject stalfos = Play.Find("Stalfos");
        GameObject gel = Play.Find("Gel");
        Play.Put(gel, 41, 18);
        Play.Press(KeyCode.LeftAlt);
        // The walk collected 4 bombs, and one thrown leaves 3.
        Assert.Equal(3, Play.Player.GetComponent<Inventory>().GetBombs());
        // The Stalfos is moved next to the player after the throw. The blast makes 7 Dust and cuts
        // it from 2 to -2, while the Gel at (41, 18) is out of range and the player keeps 3.
        Play.Put(stalfos, 36, 15.3f);
        Assert.True(Play.Until(() => Play.Count("Dust") == 7, 60));
        Assert.True(Vector3.Distance(stalfos.transform.position, new Vector3(36, 14)) < 2);
        Assert.Equal(-2f, stalfos.GetComponent<HasHealth>().GetHealth());
        Assert.Equal(1f, gel.GetComponent<HasHealth>().GetHealth());
        Assert.Equal(3f, Play.Player.GetComponent<HasHealth>().GetHealth());
        Play.Hold(6);
        // The Dust clears within 6 steps.
        Assert.Equal(0, Play.Count("Dust"));
    }

    [Fact]
    public void LaserChargesThenStretchesABeamThatHurts()
    {
        Play.Scene(GameScene.Entrance, GameScene.TrapRoom);
        PickUpBoomerangAndLaser();
        Play.Press(KeyCode.Space);
        Play.Enter(36, 14);
        GameObject stalfos = Play.Find("Stalfos");
        Play.Hold(25, KeyCode.LeftAlt);
        // Holding LeftAlt for 25 steps charges the laser: an Orb appears and movement is disabled.
        Assert.False(Play.Player.GetComponent<ArrowKeyMovement>().enabled);
        Assert.NotNull(Play.Find("Orb"));
        Play.Put(stalfos, 39, 14);
        Play.Hold(1);
        Transform beam = Play.Find("Laser Beam").transform;
        Play.Until(() => beam.localScale.x > 3.9f, 30);
        // The beam's left edge, its centre minus half its x scale, stays on the Orb, so the beam
        // grows rightward to a final length of 4.
        Assert.InRange(beam.position.x - beam.localScale.x / 2 - Play.At("Orb").x, -0.1f, 0.1f);
        Assert.True(Play.Until(() => Play.Find("Laser Beam") == null, 20));
        Assert.Equal(4f, beam.localScale.x, 3);
        Assert.Equal(1f, stalfos.GetComponent<HasHealth>().GetHealth());
        Assert.True(Play.Player.GetComponent<ArrowKeyMovement>().enabled);
    }
}
