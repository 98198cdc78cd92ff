using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Loads the core of the scene with the given rooms, as the example's host does, and feeds keys.
/// </summary>
public static class Play
{
    public static GameObject Player
    {
        get { return GameScene.player; }
    }

    public static void Scene(params Action[] rooms)
    {
        Console.SetOut(TextWriter.Null);
        UnityEngine.Random.InitState(7);
        Cheat.godMode = false;
        Door.roomTransition = false;
        spawnWallmaster.wallmasterReset = false;
        wallmasterMovement.resetting = false;
        SceneManager.Register(0, () =>
        {
            GameScene.Core();
            foreach (Action room in rooms)
            {
                room();
            }
        });
        SceneManager.LoadScene(0);
        Hold(1);
    }

    public static void Hold(int frames, params KeyCode[] keys)
    {
        Input.SetKeys(keys);
        Engine.Frames(frames);
        Input.SetKeys();
    }

    public static void Press(params KeyCode[] keys)
    {
        Hold(1, keys);
        Hold(1);
    }

    /// <summary>
    /// Runs frames until done holds; false if it never did within max frames.
    /// </summary>
    public static bool Until(Func<bool> done, int max = 500)
    {
        for (int i = 0; i < max && !done(); i++)
        {
            Engine.Frame();
        }
        return done();
    }

    public static GameObject Find(string name)
    {
        return GameObject.Find(name);
    }

    public static int Count(string name)
    {
        return UnityEngine.Object.FindObjectsOfType<Transform>().Count(t => t.name == name);
    }

    public static string Text(string name)
    {
        return Find(name).GetComponent<Text>().text;
    }

    public static Vector3 At(string name)
    {
        return Find(name).transform.position;
    }

    public static void Put(GameObject g, float x, float y)
    {
        g.transform.position = new Vector3(x, y, 0);
    }

    /// <summary>
    /// Places the player, lets a room see it and its enemies wake.
    /// </summary>
    public static void Enter(float x, float y)
    {
        Put(Player, x, y);
        Hold(3);
    }
}
