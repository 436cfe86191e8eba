using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Video;

public class VideoPlayerScript : MonoBehaviour
{

    private VideoPlayer videoPlayer;

    // Start is called before the first frame update
    void Start()
    {
        videoPlayer = GetComponent<VideoPlayer>();
    }

    // Update is called once per frame
    void Update()
    {

		// Loads scene index 1 once the last frame of the video is reached; frameCount is 0 until
		// the video is prepared.
		if (videoPlayer.frameCount > 0 && videoPlayer.frame == (long)(videoPlayer.frameCount - 1))
		{
            SceneManager.LoadScene(1);
		}  
    }
}
