using UnityEngine;
using UnityEngine.UI;

// Game: laid out with only what its scripts look up.
public static partial class Scenes
{
    static void Game()
    {
    }
}
