using UnityEngine;
using UnityEngine.Video;

/// <summary>
/// Plays the mission briefing clip picked by MissionSystemHandler and hides itself when it ends.
/// </summary>
public class VideoPlayerHandler : MonoBehaviour
{
    public VideoClip[] clips;
    public int clipnumber;

    void Awake()
    {
        GetComponent<VideoPlayer>().loopPointReached += OnClipEnded;
    }

    void OnEnable()
    {
        VideoPlayer player = GetComponent<VideoPlayer>();
        player.clip = clips[clipnumber];
        player.Play();
    }

    void OnClipEnded(VideoPlayer source)
    {
        gameObject.SetActive(false);
    }
}
