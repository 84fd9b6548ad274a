/*
 * On enable, this resets the TypeOutScript and loads the mission text indexed by the current
 * level. It starts typing two seconds later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class MissionTextHandler : MonoBehaviour {
	public string[] mission_text;

	void OnEnable()
	{
		GetComponent<TypeOutScript>().reset = true;
		GetComponent<TypeOutScript>().FinalText = mission_text[MissionSystemHandler.currentlevel];
		StartCoroutine(wait());
	}
	IEnumerator wait()
	{
		yield return new WaitForSeconds(2.0f);
		this.GetComponent<TypeOutScript>().On = true;
	}
}
