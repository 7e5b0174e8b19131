/*
 * Creates the VirtualIOController at start, connects the mouse and IO board devices to it, and
 * handles global inputs each frame. Escape quits at any time. In an attract game the start button
 * returns to Menus and the adjustables action opens Adjustables, and nothing else is checked.
 * Otherwise the adjustables action opens that scene from any other scene, through AttractManager
 * when in Attract, and F12 toggles a free camera, turning mouse input off while it runs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class InputManager : MonoBehaviour
{
    public IOMouseDevice ioMouse;
    public IOBoardDevice ioBoard;
    private VirtualIOController virtualController;
    private FreeCam freeCam;

    void Start ()
    {
        DontDestroyOnLoad(this);

        if (!Application.isEditor)
        {
            // The cursor is locked only outside the editor.
            Cursor.lockState = CursorLockMode.Locked;
        }

        virtualController = new VirtualIOController();

        ioMouse.SetController(virtualController);
        ioBoard.SetController(virtualController);
    }

    void Awake()
    {

    }

    void Update ()
    {
        if (Input.GetKeyDown("escape"))
        {
            Application.Quit();
        }
        
        if (Settings.Instance.IsAttractGame())
        {
            // Start is checked before adjustables, so it wins when both are set in the same frame.
            if (virtualController.IsActionSet(VirtualIOController.GameActions.START_BUTTON))
            {
                Settings.Instance.EndAttractBowling();
                SceneManager.LoadScene("Menus");
            }
            else if (virtualController.IsActionSet(VirtualIOController.GameActions.ADJUSTABLES))
            {
                Settings.Instance.EndAttractBowling();
                SceneManager.LoadScene("Adjustables");
            }
            return;
        }

        if (SceneManager.GetActiveScene().name != "Adjustables" &&
            virtualController.IsActionSet(VirtualIOController.GameActions.ADJUSTABLES))
        {
            virtualController.Clear();
            if (SceneManager.GetActiveScene().name == "Attract")
            {
                AttractManager am = GameObject.Find("AttractManager").GetComponent<AttractManager>();
                am.LoadScene("Adjustables");
            }
            else
            {
                SceneManager.LoadScene("Adjustables");
            }
        }

        // Free Cam On/Off
        if (Input.GetKeyDown(KeyCode.F12))
        {
          // The FreeCam is looked up on the first F12 press and cached; if GameCamera is absent,
          // the key does nothing.
          if (freeCam == null)
          {
              GameObject camObject = GameObject.Find("GameCamera");
              if (camObject != null)
              {
                  freeCam = camObject.GetComponent<FreeCam>();
              }
          }
          if (freeCam != null)
          {
            if (freeCam.IsActive())
            {
              freeCam.Activate(false);

              // Enable mouse inputs
              ioMouse.Activate(true);
            }
            else
            {
              freeCam.Activate(true);
        
              // Disable mouse inputs
              ioMouse.Activate(false);
            }
          }
        }
    }

    public VirtualIOController GetController()
    {
        return virtualController;
    }
}
