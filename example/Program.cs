/*
 * Registers GameScene.Build as scene 0, loads it and loops until input ends. A valid line holds
 * its keys through Input.SetKeys for that many Engine.Frames, releases them all and prints Status.
 * A malformed line prints the usage and leaves the game untouched. Status reports the player's
 * position, facing and health, the HUD texts and sprites, and each living enemy in the player's
 * room.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host: loads the scene, then reads commands such as "right 25", "up+fire1 1" or "wait 50":
/// the keys to hold, joined by '+', and the number of frames to hold them.
/// </summary>
public static class Program
{
    /// <summary>
    /// wait maps to KeyCode.None, so "wait 50" advances 50 frames with no real key held.
    /// </summary>
    private static readonly Dictionary<string, KeyCode> keys = new Dictionary<string, KeyCode>
    {
        { "left", KeyCode.LeftArrow }, { "right", KeyCode.RightArrow }, { "up", KeyCode.UpArrow }, { "down", KeyCode.DownArrow },
        { "fire1", KeyCode.LeftControl }, { "fire2", KeyCode.LeftAlt }, { "space", KeyCode.Space }, { "1", KeyCode.Alpha1 }, { "wait", KeyCode.None }
    };

    public static void Main()
    {
        SceneManager.Register(0, GameScene.Build);
        SceneManager.LoadScene(0);
        Console.WriteLine(Status());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // A line needs exactly two fields, an int count, and only known key names, so "up+jump
            // 3" and "up 3 4" both get the usage line.
            if (parts.Length != 2 || !int.TryParse(parts[1], out int frames) || parts[0].Split('+').Any(k => !keys.ContainsKey(k)))
            {
                Console.WriteLine("usage: KEY[+KEY...] FRAMES, keys: " + string.Join(", ", keys.Keys));
                continue;
            }
            Input.SetKeys(parts[0].Split('+').Select(k => keys[k]).ToArray());
            Engine.Frames(frames);
            // Releasing the keys after each command keeps them from carrying into the next one.
            Input.SetKeys();
            Console.WriteLine(Status());
        }
    }

    private static string Sprite(string name)
    {
        Image image = GameObject.Find(name).GetComponent<Image>();
        return image.color.a > 0 && image.sprite != null ? image.sprite.name : "-";
    }

    public static string Status()
    {
        GameObject player = GameObject.Find("Player");
        Vector3 p = player.transform.position;
        // Walls begin half a unit before a room's origin, hence the 0.5 shift. The start (39.49,
        // 3.8) gives floor(39.99 / 16) = 2 and floor(4.3 / 11) = 0, which is room (2, 0) with
        // origin (32, 0).
        int roomX = Mathf.FloorToInt((p.x + 0.5f) / 16);
        int roomY = Mathf.FloorToInt((p.y + 0.5f) / 11);
        // Lists only objects with HasHealth that are not tagged Player, have health above 0 and
        // share the player's room.
        IEnumerable<string> enemies = UnityEngine.Object.FindObjectsOfType<HasHealth>()
            .Where(h => !h.CompareTag("Player") && h.GetHealth() > 0)
            .Where(h => Mathf.FloorToInt((h.transform.position.x + 0.5f) / 16) == roomX && Mathf.FloorToInt((h.transform.position.y + 0.5f) / 11) == roomY)
            .Select(h => h.name + "(" + h.GetHealth() + ") at " + (Vector2)h.transform.position);
        return "t=" + Time.time.ToString("0.00") + " player=" + p + " facing=" + GameController.instance.facingDirection
            + " health=" + player.GetComponent<HasHealth>().GetHealth()
            + " | rupees " + GameObject.Find("Rupees").GetComponent<Text>().text + " bombs " + GameObject.Find("Bombs").GetComponent<Text>().text
            + " keys " + GameObject.Find("Keys").GetComponent<Text>().text + " " + GameObject.Find("Health").GetComponent<Text>().text
            + " | hearts " + Sprite("Heart 1") + " " + Sprite("Heart 2") + " " + Sprite("Heart 3")
            + " | weapons " + Sprite("Main Weapon") + " " + Sprite("Sub Weapon")
            + " | enemies: " + string.Join(", ", enemies)
            + (GameObject.Find("Old Man Text") != null ? " | text: " + GameObject.Find("Old Man Text").GetComponent<Text>().text : "");
    }
}
