/*
 * Checks the player through key input: grid-locked walking, the animator parameters it feeds,
 * pickups, the HUD texts, hearts and sliding panel, and damage from an enemy, with death reloading
 * the scene.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PlayerTests
{
    [Fact]
    public void ArrowKeysWalkOnTheHalfGridUntilAWall()
    {
        Play.Scene(GameScene.Entrance);
        Play.Hold(10, KeyCode.RightArrow, KeyCode.UpArrow);
        Assert.Equal(4.0f, Play.Player.transform.position.y);
        // With right and up held together, y stays 4.0 and x gains 0.08 per frame on nine of the
        // ten frames: 39.49 + 0.72 = 40.21.
        Assert.Equal(39.49f + 9 * 0.08f, Play.Player.transform.position.x, 3);
        Assert.Equal(Direction.RIGHT, GameController.instance.facingDirection);
        Play.Hold(60, KeyCode.DownArrow);
        // Turning down first sets x to the half-grid value 40.5, and the walk stops at the wall at
        // y 1.9.
        Assert.Equal(40.5f, Play.Player.transform.position.x);
        Assert.Equal(1.9f, Play.Player.transform.position.y, 3);
        Assert.Equal(Direction.DOWN, GameController.instance.facingDirection);
    }

    [Fact]
    public void InputDrivesThePlayerAnimator()
    {
        Play.Scene(GameScene.Entrance);
        Animator animator = Play.Player.GetComponent<Animator>();
        Play.Hold(2, KeyCode.LeftArrow);
        Assert.Equal(-1f, animator.GetFloat("horizontal_input"));
        Assert.True(animator.GetBool("is_moving"));
        Assert.Equal(1f, animator.speed);
        // Idle pauses the animation at speed 0, while the stun flag restores speed 1 and keeps the
        // last direction, -1.
        Play.Hold(1);
        Assert.False(animator.GetBool("is_moving"));
        Assert.Equal(0f, animator.speed);
        animator.SetBool("stunned", true);
        Play.Hold(1);
        Assert.Equal(-1f, animator.GetFloat("horizontal_idle_stun"));
        Assert.Equal(1f, animator.speed);
        animator.SetBool("stunned", false);
        Play.Hold(1);
        Assert.Equal(0f, animator.GetFloat("horizontal_idle_stun"));
    }

    [Fact]
    public void PickupsFillTheInventoryAndHealth()
    {
        Play.Scene(GameScene.Entrance, GameScene.GoriyaRoom);
        Inventory inventory = Play.Player.GetComponent<Inventory>();
        HasHealth health = Play.Player.GetComponent<HasHealth>();
        health.SetHealth(2);
        Play.Hold(60, KeyCode.LeftArrow);
        Assert.Equal(3, inventory.GetRupees());
        Play.Hold(110, KeyCode.RightArrow);
        Assert.Equal(4, inventory.GetBombs());
        Assert.Equal(3f, health.GetHealth());
        Play.Enter(36, 28);
        Assert.Equal(1, inventory.GetKeys());
    }

    [Fact]
    public void HudShowsCountersHealthHeartsAndWeapons()
    {
        Play.Scene(GameScene.Entrance);
        Play.Hold(60, KeyCode.LeftArrow);
        Assert.Equal("X3", Play.Text("Rupees"));
        Assert.Equal("X0", Play.Text("Bombs"));
        Assert.Equal("X0", Play.Text("Keys"));
        Play.Player.GetComponent<HasHealth>().AlterHealth(-1.5f);
        Play.Hold(1);
        Assert.Equal("Health: 1.5", Play.Text("Health"));
        // With 1.5 health, heart 1 is full, heart 2 is half and heart 3 is empty.
        Assert.Equal(new[] { "full", "half", "empty" }, new[] { 1, 2, 3 }.Select(i => Play.Find("Heart " + i).GetComponent<Image>().sprite.name));
        Assert.Equal("sword", Play.Find("Main Weapon").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void SpaceSlidesTheHudPanelAwayAndBack()
    {
        Play.Scene();
        RectTransform panel = (RectTransform)Play.Find("HUD").transform;
        Play.Hold(1, KeyCode.Space);
        // One frame after Space, the panel has moved a tenth of its way: -27.2 of -272.
        Assert.Equal(-27.2f, panel.anchoredPosition.x, 3);
        Play.Hold(100);
        Assert.Equal(-272f, panel.anchoredPosition.x, 1);
        Play.Press(KeyCode.Space);
        Play.Hold(100);
        Assert.Equal(0f, panel.anchoredPosition.x, 1);
    }

    [Fact]
    public void AnEnemyHurtsStunsAndKnocksThePlayerBackThenDeathReloads()
    {
        Play.Scene(GameScene.TrapRoom);
        Play.Enter(36, 14);
        HasHealth health = Play.Player.GetComponent<HasHealth>();
        GameObject gel = Play.Find("Gel");
        Play.Put(gel, 36.5f, 14);
        Play.Hold(1);
        Assert.Equal(2.5f, health.GetHealth());
        Assert.True(Play.Player.GetComponent<Animator>().GetBool("stunned"));
        // Contact with the Gel half a unit to the right takes health to 2.5, stuns the player and
        // knocks it one unit left, from 36 to 35.
        Assert.Equal(35f, Play.Player.transform.position.x, 1);
        Play.Hold(40);
        Play.Put(gel, Play.Player.transform.position.x, 14);
        Play.Hold(1);
        Assert.Equal(2.5f, health.GetHealth());
        Play.Put(gel, 40, 17);
        Play.Hold(30);
        health.SetHealth(0.5f);
        Play.Put(gel, Play.Player.transform.position.x, 14);
        Play.Hold(1);
        // At 0.5 health the next contact kills, and the scene reloads; the new Player object has 3
        // health.
        Assert.NotEqual(health.gameObject, Play.Player);
        Assert.Equal(3f, Play.Player.GetComponent<HasHealth>().GetHealth());
    }
}
