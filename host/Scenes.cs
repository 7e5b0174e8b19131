using System;
using UnityEngine;
using UnityEngine.UI;

// The scenes as the Unity editor would have saved them: each holds only the objects, components and
// inspector fields that the scripts look up. Build indices are the ones the scripts switch on.
public static partial class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene("Boot", 0, Boot);
        Engine.RegisterScene("Attract", 1, Attract);
        Engine.RegisterScene("Menus", 2, Menus);
        Engine.RegisterScene("Game", 3, Game);
        Engine.RegisterScene("Adjustables", 4, Adjustables);
    }

    static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
        }
        go.SetActive(active);
        return go;
    }

    static GameObject Obj(string name, GameObject parent, bool active = true)
    {
        return Obj(name, parent.transform, active);
    }

    static Text Text(string name, GameObject parent, string text = "")
    {
        Text t = Obj(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static Image Image(string name, GameObject parent)
    {
        return Obj(name, parent).AddComponent<Image>();
    }

    // Blank art for an inspector field, named as the artist named it.
    static Sprite Art(string name)
    {
        Sprite sprite = Sprite.Create(null, new Rect(0, 0, 1, 1), Vector2.zero);
        sprite.name = name;
        return sprite;
    }

    static Sprite[] Art(string format, string[] names)
    {
        Sprite[] sprites = new Sprite[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            sprites[i] = Art(string.Format(format, names[i]));
        }
        return sprites;
    }
}
