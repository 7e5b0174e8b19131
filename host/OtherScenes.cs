using UnityEngine;

// Scenes still to be laid out by their issues.
public static partial class Scenes
{
    static void Attract() { }
    static void Menus() { }
    static void Game() { }
    static void Adjustables() { }
}
