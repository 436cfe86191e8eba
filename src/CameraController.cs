/*
 * Toggles a pause menu with Escape and keeps the camera following the player along x. Opening the
 * menu sets Time.timeScale to 0; a second Escape or ButtonManager.Continue sets it back to 1.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    public GameObject PlayerCharacter;

    public bool RightWalk;
    public bool LeftWalk;

    public float RightMargin;
    public float LeftMargin;

    public float deceleraionTime;
    public float SpeedNormal;
    public Vector3 Speed;
    public float distRightMargin;

    [Header("Menu")]
    public bool MenuOpen;
    public GameObject Menu;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            if (MenuOpen) {
                Menu.SetActive(false);
                MenuOpen = false;
                    Time.timeScale = 1f;
            }
            else {
                Menu.SetActive(true);
                MenuOpen = true;
                Time.timeScale = 0f;

            }
        }
        // The camera follows only while the player's x lies between LeftMargin + 5 and RightMargin
        // - 3, and stops moving outside that band. Example: LeftMargin 0 and RightMargin 50 give a
        // band from 5 to 47, with the camera at player x + 1.
        if (PlayerCharacter.transform.position.x <= RightMargin - 3.0f && PlayerCharacter.transform.position.x >= LeftMargin + 5.0f) {
            transform.position = new Vector3(PlayerCharacter.transform.position.x + 1.0f  , transform.position.y, transform.position.z);
        }
        
    }
}
