/*
 * Looks up character sprites by kind and by character name. Start registers seven inspector-filled
 * arrays of eight sprites in a dictionary keyed by CharacterSpriteType, and GetCharacterSprite
 * scans the chosen array. The object survives scene loads, so one instance serves later scenes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ResourceManager : MonoBehaviour
{
    public Sprite[] portraits = new Sprite[8];
    public Sprite[] names = new Sprite[8];
    public Sprite[] fullNames = new Sprite[8];
    public Sprite[] nextUpNames = new Sprite[8];
    public Sprite[] nakedImage = new Sprite[8];
    public Sprite[] icon = new Sprite[8];
    public Sprite[] photos = new Sprite[8];

    public enum CharacterSpriteType { PORTRAIT, NAME, FULL_NAME, NEXT_UP_NAME, NAKED_IMAGE, ICON, PHOTO };

    Dictionary<CharacterSpriteType, Sprite[]> characterSprites;

    private void Start()
    {
        // The dictionary is built in Start, so GetCharacterSprite must not be called before Start
        // has run.
        characterSprites = new Dictionary<CharacterSpriteType, Sprite[]>();
        characterSprites.Add(CharacterSpriteType.PORTRAIT, portraits);
        characterSprites.Add(CharacterSpriteType.NAME, names);
        characterSprites.Add(CharacterSpriteType.FULL_NAME, fullNames);
        characterSprites.Add(CharacterSpriteType.NEXT_UP_NAME, nextUpNames);
        characterSprites.Add(CharacterSpriteType.NAKED_IMAGE, nakedImage);
        characterSprites.Add(CharacterSpriteType.ICON, icon);
        characterSprites.Add(CharacterSpriteType.PHOTO, photos);

        DontDestroyOnLoad(this);
    }

    public Sprite GetCharacterSprite(CharacterSpriteType type, string characterName)
    {
        Sprite characterSprite = null;
        Sprite[] sprites = characterSprites[type];
        foreach (Sprite sprite in sprites)
        {
            // The match is a case-sensitive substring test, and the first hit in array order wins.
            // For example, "Al" returns a sprite named "Alice_portrait" if it comes before
            // "Al_portrait".
            if (sprite.name.Contains(characterName))
            {
                characterSprite = sprite;
                break;
            }
        }

        // When nothing matches, the error is logged and null is returned, so callers must handle
        // null.
        if (characterSprite == null)
            Debug.LogError("ResourceManager.GetCharacterSprite - sprite not found");

        return characterSprite;
    }
}
