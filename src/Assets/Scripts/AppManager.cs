/*
 * Keeps one object alive across scene loads and, after each load, sets the global audio volume and
 * frees memory depending on the loaded scene's build index. Volumes come from Adjustables settings
 * divided by 100, so a setting of 80 gives an AudioListener volume of 0.8.
 */
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using UnityEngine;

public class AppManager : MonoBehaviour {
    // Use this for initialization
    void Start () {
        SceneManager.sceneLoaded += OnSceneLoaded;
        // Without this the object would be destroyed on the next scene load, and the sceneLoaded
        // handler would stop firing.
        DontDestroyOnLoad(this);
    }

    void OnSceneLoaded(Scene scene, LoadSceneMode loadSceneMode)
    {
        switch (scene.buildIndex)
        {
            case 0:
                // Do nothing
                break;
            case 1:
                System.GC.Collect();
                Resources.UnloadUnusedAssets();
                Settings.Instance.IsTournament = false;
                AudioListener.volume = Adjustables.attractVolume / 100.0f;
                break;
            case 2:
                System.GC.Collect();
                AudioListener.volume = Adjustables.volume / 100.0f;
                break;
            case 3:
                // Scene 3 takes either the attract volume or the normal volume, depending on the
                // current game mode.
                if (Settings.Instance.IsAttractGame())
                {
                    AudioListener.volume = Adjustables.attractVolume / 100.0f;
                }
                else
                {
                    AudioListener.volume = Adjustables.volume / 100.0f;
                }
                break;
            case 4:
                System.GC.Collect();
                Resources.UnloadUnusedAssets();
                Settings.Instance.IsTournament = false;
                AudioListener.volume = Adjustables.volume / 100.0f;
                break;
        }
    }
}
