/*
 * UI button handlers that load a scene by name, quit the application, or close the pause menu held
 * by a CameraController and set Time.timeScale back to 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class ButtonManager : MonoBehaviour
{
    public GameObject Camera;
    public CameraController camControl;
    public bool HasCamera;

    public void LoadLevel(string Level)
    {
        SceneManager.LoadScene(Level);
    }
    
    public void QuitGame() {
        Application.Quit();
    }

    public void Continue() {
        print("Close Menu");
        Time.timeScale = 1f;
        camControl.Menu.SetActive(false);
        camControl.MenuOpen = false;
    }
    void Start()
    {
        // camControl is looked up only when HasCamera is set; otherwise Continue uses whatever was
        // assigned in the inspector.
        if (HasCamera) {
            camControl = Camera.GetComponent<CameraController>();
        }
    }

}
