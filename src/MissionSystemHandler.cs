/*
 * On enable, this stores its own object in the static me and passes the current level to the video
 * player as its clip number. It then shows the video player and deactivates itself, so it acts as
 * a one-shot trigger each time it is enabled.
 */
using UnityEngine;

public class MissionSystemHandler : MonoBehaviour {

	public static int currentlevel;
	public GameObject VideoPlayer;
	public GameObject Player;
	public static int HackingCounter;
	public static int HackingRightAnswers;
	public static int RemainingChances;

	public static GameObject me;
	public static bool levelsystem;
	public static bool levelrestarted;
	void OnEnable()
	{
		me = this.gameObject;

		VideoPlayer.GetComponent<VideoPlayerHandler>().clipnumber = currentlevel;

		VideoPlayer.SetActive(true);
		this.gameObject.SetActive(false);
	}
}
