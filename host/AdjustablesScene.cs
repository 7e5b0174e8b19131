using UnityEngine;
using UnityEngine.UI;

// Adjustables: laid out with only what its scripts look up.
public static partial class Scenes
{
    static void Adjustables()
    {
    }
}
