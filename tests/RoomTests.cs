/*
 * Walks the player through doors between rooms and checks what each room does. The camera moves
 * one room at a time, and enemies show only in the room the player is in. The trap room stays
 * closed until its enemies die, a pushed block opens a door, and the old man's text freezes the
 * player while it types.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoomTests
{
    /// <summary>
    /// Holds up for 75 frames, waits up to 100 frames for the transition flag to clear, then runs
    /// two more frames so the new room settles.
    /// </summary>
    private static void WalkUpThroughADoor()
    {
        Play.Hold(75, KeyCode.UpArrow);
        Play.Until(() => !Door.roomTransition, 100);
        Play.Hold(2);
    }

    [Fact]
    public void DoorsMoveTheCameraAndWakeOrHideEachRoomsEnemies()
    {
        Play.Scene(GameScene.Entrance, GameScene.TrapRoom, GameScene.GoriyaRoom);
        Play.Press(KeyCode.Alpha1);
        Assert.Null(Play.Find("Stalfos"));
        WalkUpThroughADoor();
        Assert.Equal(new Vector3(39.5f, 18.13f, -13.81f), Camera.main.transform.position);
        Assert.Equal(13.5f, Play.Player.transform.position.y);
        Assert.NotNull(Play.Find("Stalfos"));
        Play.Put(Play.Player, 39.5f, 17);
        WalkUpThroughADoor();
        // Each room up moves the camera 11 units: y 7.13 at the entrance, then 18.13, then 29.13.
        Assert.Equal(29.13f, Camera.main.transform.position.y, 3);
        Assert.Null(Play.Find("Stalfos"));
        GameObject goriya = Play.Find("Goriya");
        Play.Hold(30);
        Assert.Equal(goriya.transform.position, Play.At("Key"));
    }

    [Fact]
    public void TheTrapRoomShutsItsDoorUntilCleared()
    {
        Play.Scene(GameScene.Entrance, GameScene.TrapRoom);
        Play.Press(KeyCode.Alpha1);
        WalkUpThroughADoor();
        Assert.Equal(new Vector3(39.5f, 11.5f), Play.At("Trapped Door"));
        Play.Hold(40, KeyCode.DownArrow);
        // The shut door at y 11.5 stops the player walking down at 12.9.
        Assert.Equal(12.9f, Play.Player.transform.position.y, 3);
        foreach (string name in new[] { "Stalfos", "Gel", "Keese" })
        {
            Play.Find(name).GetComponent<HasHealth>().SetHealth(0);
        }
        Play.Hold(2);
        Assert.Null(Play.Find("Trapped Door"));
    }

    [Fact]
    public void PushingTheBlockUpOpensTheSpecialDoor()
    {
        Play.Scene(GameScene.BlockRoom);
        Play.Enter(58, 3);
        Play.Hold(30, KeyCode.UpArrow);
        Assert.Equal(new Vector3(58, 5), Play.At("Movable Block"));
        Assert.NotNull(Play.Find("Special Door"));
        Play.Hold(60, KeyCode.UpArrow);
        Assert.Equal(new Vector3(58, 6), Play.At("Movable Block"));
        Assert.Null(Play.Find("Special Door"));
    }

    [Fact]
    public void TheOldManTypesHisTextWhileThePlayerWaits()
    {
        Play.Scene(GameScene.BlockRoom, GameScene.OldManRoom);
        Play.Enter(58, 3);
        Play.Hold(90, KeyCode.UpArrow);
        Play.Hold(31, KeyCode.LeftArrow);
        WalkUpThroughADoor();
        Text text = Play.Find("Old Man Text").GetComponent<Text>();
        ArrowKeyMovement movement = Play.Player.GetComponent<ArrowKeyMovement>();
        Vector3 at = Play.Player.transform.position;
        Play.Hold(10, KeyCode.RightArrow);
        Play.Hold(10, KeyCode.UpArrow);
        Assert.Equal(at, Play.Player.transform.position);
        // After 20 frames the text is still being typed: 1 to 31 characters, short of the final
        // 33.
        Assert.InRange(text.text.Length, 1, 31);
        Assert.False(movement.enabled);
        Assert.True(Play.Until(() => movement.enabled, 400));
        Assert.Equal("THE BLOCK WAS THE KEY. WELL DONE.", text.text);
        Play.Hold(10, KeyCode.RightArrow);
        Assert.True(Play.Player.transform.position.x > at.x);
    }
}
