/*
 * On start, asks the Android example controller to schedule the entry named First, then logs
 * Android.
 */
using UnityEngine;


public class NotificationsTest : MonoBehaviour
{
	Area730.Examples.ExampleSceneController notify_android = new Area730.Examples.ExampleSceneController();
	Area730.Examples.IOSExampleSceneController notify_ios = new Area730.Examples.IOSExampleSceneController();

	void Start()
	{
		notify_android.ScheduleFromList("First");
		Debug.Log("Android");
	}
}
