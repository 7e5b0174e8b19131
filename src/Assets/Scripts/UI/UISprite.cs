using UnityEngine;
using UnityEngine.UI;

public class UISprite : MonoBehaviour
{
    Image imageComponent;

    // Use this for initialization
    void Start()
    {
        // Cache the Image component of this object
        if (imageComponent == null)
        {
            imageComponent = GetComponent<Image>();
        }
    }

    /// <summary>
    /// Requires Start to have cached the Image; called earlier, imageComponent is null.
    /// </summary>
    public void Enable(bool enable)
    {
        gameObject.SetActive(enable);
        imageComponent.gameObject.SetActive(enable);
    }

    public void SetImage(Sprite imageToSet)
    {
        imageComponent.sprite = imageToSet;
    }
}
