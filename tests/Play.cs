using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Loads the core of the scene with the given rooms and feeds keys, as the example's host does.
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
        Engine.Load(() =>
        {
            GameScene.Core();
            foreach (Action room in rooms)
            {
                room();
            }
        });
        Hold(1);
    }

    public static void Hold(int frames, params KeyCode[] keys)
    {
        Input.SetKeys(keys);
        Engine.Frames(frames);
        Input.SetKeys();
    }
}
