/*
 * Each enable shows one randomly chosen entry of tips in the attached Text.
 */
using UnityEngine;
using UnityEngine.UI;
public class LoadingRandomTextTip : MonoBehaviour {
	public string[] tips;

	void OnEnable()
	{
		int randTip = Random.Range(0, tips.Length);
		GetComponent<Text>().text = tips[randTip];
	}
}
