/*
 * Adds the named background scene on top of the current one as soon as this object wakes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadBackground : MonoBehaviour
{
   public string BackgroundLevel;


    void Awake()
    {
        SceneManager.LoadScene(BackgroundLevel, LoadSceneMode.Additive);
    }
}
