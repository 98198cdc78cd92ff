/*
 * Loads game scenes through the Play helper and asserts gameplay rules: input priority and grid
 * snapping, sub-weapons refused without ammo, the player's health cap and heart display, counter
 * text, random drop rates, a key room spawning its key, a block refusing a push, and god mode.
 * Tests drive the game with held or pressed keys and then read components, named objects and UI
 * text. A later Play.Scene call starts over, so drops and inventory from earlier steps do not
 * carry into the next count.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RuleTests
{
    [Fact]
    public void InputPrefersHorizontalAndPositionsSnapToTheNearestHalf()
    {
        Play.Scene();
        Movement movement = Play.Player.GetComponent<Movement>();
        // When both axes are nonzero, horizontal wins: (-1, 1) gives (-1, 0), and the vertical
        // input is dropped.
        Assert.Equal(new Vector2(-1, 0), movement.GetInput(-1, 1));
        Assert.Equal(new Vector2(0, -1), movement.GetInput(0, -1));
        Assert.Equal(Vector2.zero, movement.GetInput(0, 0));
        Play.Put(Play.Player, 2.3f, 4.6f);
        // Moving vertically snaps x to the nearest half, 2.3 to 2.5, and leaves y alone. Moving
        // right then snaps y, 4.6 to 4.5.
        movement.resetGameObjectPosition(Vector2.up);
        Assert.Equal(new Vector3(2.5f, 4.6f), Play.Player.transform.position);
        movement.resetGameObjectPosition(Vector2.right);
        Assert.Equal(new Vector3(2.5f, 4.5f), Play.Player.transform.position);
        Play.Put(Play.Player, 2.2f, 4.6f);
        // A zero direction leaves the position untouched, so 2.2 does not round to 2.0 or 2.5.
        movement.resetGameObjectPosition(Vector2.zero);
        Assert.Equal(new Vector3(2.2f, 4.6f), Play.Player.transform.position);
    }

    [Fact]
    public void SubWeaponsRefuseWithoutAmmoAndShortLaserOrHurtSwordSkipTheirExtras()
    {
        Play.Scene(GameScene.Entrance);
        // This path picks up the bow without money for an arrow, so firing creates no Arrow and
        // never sets the attacking flag.
        Play.Hold(40, KeyCode.UpArrow);
        Play.Hold(45, KeyCode.LeftArrow);
        Play.Press(KeyCode.LeftAlt);
        Assert.Null(Play.Find("Arrow"));
        Assert.False(GameController.instance.isAttacking);

        Play.Scene(GameScene.Entrance);
        Play.Hold(40, KeyCode.RightArrow);
        // The player holds 4 bombs here, so -4 empties them, and the refused throw keeps the count
        // at 0 rather than going negative.
        Play.Player.GetComponent<Inventory>().AddBombs(-4);
        Play.Press(KeyCode.LeftAlt);
        Assert.Null(Play.Find("Bomb"));
        Assert.Equal(0, Play.Player.GetComponent<Inventory>().GetBombs());

        Play.Scene(GameScene.Entrance);
        Play.Hold(40, KeyCode.UpArrow);
        Play.Hold(110, KeyCode.RightArrow);
        Play.Press(KeyCode.Space);
        // Releasing LeftAlt after only 10 steps ends the charge early, so no Orb or beam appears
        // and movement comes back.
        Play.Hold(10, KeyCode.LeftAlt);
        Play.Hold(2);
        Assert.Null(Play.Find("Laser Beam"));
        Assert.Null(Play.Find("Orb"));
        Assert.True(Play.Player.GetComponent<ArrowKeyMovement>().enabled);
        Assert.False(GameController.instance.isAttacking);

        // At 2.5, below the full 3, the stab still ends and movement returns, but no Flying Sword
        // is launched.
        Play.Player.GetComponent<HasHealth>().SetHealth(2.5f);
        Play.Press(KeyCode.LeftControl);
        Assert.True(Play.Until(() => Play.Player.GetComponent<ArrowKeyMovement>().enabled, 30));
        Assert.Null(Play.Find("Flying Sword"));
    }

    [Fact]
    public void OnlyThePlayerIsCappedAndHeartsShowHalfSteps()
    {
        Play.Scene(GameScene.TrapRoom);
        Play.Enter(36, 14);
        HasHealth player = Play.Player.GetComponent<HasHealth>();
        HasHealth stalfos = Play.Find("Stalfos").GetComponent<HasHealth>();
        // The player, already at 3, stays at 3, while the Stalfos rises to 3 with no cap.
        player.AlterHealth(1);
        stalfos.AlterHealth(1);
        Assert.Equal(3f, player.GetHealth());
        Assert.Equal(3f, stalfos.GetHealth());
        Image[] hearts = new[] { 1, 2, 3 }.Select(i => Play.Find("Heart " + i).GetComponent<Image>()).ToArray();
        // Each heart covers one point of health. 2.5 shows two full hearts and a half. 0.25 shows
        // no half heart, so the half sprite needs at least 0.5.
        foreach ((float health, string shown) in new[] { (0.5f, "half empty empty"), (2.5f, "full full half"), (0f, "empty empty empty"), (0.25f, "empty empty empty") })
        {
            player.SetHealth(health);
            Play.Hold(1);
            Assert.Equal(shown, string.Join(" ", hearts.Select(h => h.sprite.name)));
        }
    }

    [Fact]
    public void CountersDropTheXAbove99()
    {
        Play.Scene();
        Inventory inventory = Play.Player.GetComponent<Inventory>();
        // Counters show an "X" prefix up to 99 and drop it from 100 on: 99 gives "X99", and 100
        // gives "100".
        inventory.AddRupees(99);
        inventory.AddKeys(100);
        Play.Hold(1);
        Assert.Equal("X99", Play.Text("Rupees"));
        Assert.Equal("100", Play.Text("Keys"));
        inventory.AddRupees(1);
        Play.Hold(1);
        Assert.Equal("100", Play.Text("Rupees"));
    }

    [Fact]
    public void DropChancesStack()
    {
        Play.Scene(GameScene.TrapRoom);
        Play.Enter(36, 14);
        PickupDropB dropB = Object.FindObjectsOfType<PickupDropB>()[0];
        // With 1000 drops, each of the three item kinds lands near 300, about 30% each.
        // PickupDropC raises hearts and rupees to near 330 and never drops bombs.
        for (int i = 0; i < 1000; i++)
        {
            dropB.dropItem();
        }
        Assert.InRange(Play.Count("Heart"), 250, 350);
        Assert.InRange(Play.Count("Rupee"), 250, 350);
        Assert.InRange(Play.Count("Bomb Item"), 250, 350);
        Play.Scene(GameScene.TrapRoom);
        Play.Enter(36, 14);
        PickupDropC dropC = Object.FindObjectsOfType<PickupDropC>()[0];
        for (int i = 0; i < 1000; i++)
        {
            dropC.dropItem();
        }
        Assert.InRange(Play.Count("Heart"), 280, 380);
        Assert.InRange(Play.Count("Rupee"), 280, 380);
        Assert.Equal(0, Play.Count("Bomb Item"));
    }

    [Fact]
    public void AClearedKeyRoomSpawnsItsKeyOnce()
    {
        Play.Scene(GameScene.TrapRoom);
        // Alpha1 turns on god mode, keeping the player's health steady while the room is cleared.
        Play.Press(KeyCode.Alpha1);
        Play.Enter(36, 14);
        roomEnemies room = Object.FindObjectsOfType<roomEnemies>()[0];
        // Health 0 and health -1 both count as dead, so only the Keese is left and no key exists
        // yet.
        Play.Find("Stalfos").GetComponent<HasHealth>().SetHealth(0);
        Play.Find("Gel").GetComponent<HasHealth>().SetHealth(-1);
        Play.Hold(2);
        Assert.Equal(1, room.getNumEnemiesAlive());
        Assert.Equal(0, Play.Count("Key"));
        Play.Find("Keese").GetComponent<HasHealth>().SetHealth(0);
        Play.Hold(10);
        Assert.Equal(0, room.getNumEnemiesAlive());
        Assert.Equal(1, Play.Count("Key"));
        // The key appears once the last enemy dies, once only, at the fixed spot (39.5, 16).
        Assert.Equal(new Vector3(39.5f, 16), Play.At("Key"));
    }

    [Fact]
    public void TheBlockRefusesAPushInADirectionItDoesNotAllow()
    {
        Play.Scene(GameScene.BlockRoom);
        Play.Enter(56, 5);
        // Console output is captured so the test can check that no "found_secret" message was
        // written.
        System.IO.StringWriter output = new System.IO.StringWriter();
        System.Console.SetOut(output);
        Play.Hold(60, KeyCode.RightArrow);
        // Pushing right leaves the block at x 58, and the Special Door stays in place.
        Assert.Equal(new Vector3(58, 5), Play.At("Movable Block"));
        Assert.NotNull(Play.Find("Special Door"));
        Assert.DoesNotContain("found_secret", output.ToString());
    }

    [Fact]
    public void GodModeIgnoresEnemiesAndWallmasters()
    {
        Play.Scene(GameScene.TrapRoom, GameScene.WallmasterRoom);
        Play.Press(KeyCode.Alpha1);
        Assert.True(Cheat.godMode);
        Play.Enter(36, 14);
        // The Gel is placed overlapping the player, yet health stays 3 and the player is not
        // stunned.
        Play.Put(Play.Find("Gel"), 36.3f, 14);
        Play.Hold(2);
        Assert.Equal(3f, Play.Player.GetComponent<HasHealth>().GetHealth());
        Assert.False(playerDamage.stunned);
        Play.Enter(24, 8);
        // After 300 steps in the Wallmaster room the player is still at (24, 8), unharmed and
        // never carried off. A second Alpha1 turns god mode off.
        Play.Hold(300);
        Assert.Equal(3f, Play.Player.GetComponent<HasHealth>().GetHealth());
        Assert.Equal(new Vector3(24, 8), Play.Player.transform.position);
        Play.Press(KeyCode.Alpha1);
        Assert.False(Cheat.godMode);
    }
}
