// Stand-in for ScoreFlash (text flashed on screen, a renderer): it prints the text it would flash.
using System;
using UnityEngine;

public class ScoreFlashManager
{
    readonly string name;

    ScoreFlashManager(string name) => this.name = name;

    public static ScoreFlashManager Get(string name) => new ScoreFlashManager(name);

    public void PushLocal(string text) => Console.WriteLine($"[{name}] {text}");

    public void PushWorld(Vector3 position, Vector2 offset, string text) => Console.WriteLine($"[{name}] {text} at {position}");
}
