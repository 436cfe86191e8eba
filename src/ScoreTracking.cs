using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// No behaviour; it only holds a place for a component.
/// </summary>
public class ScoreTracking : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

}
