/*
 * On start, shows a random sprite from images at native size.
 */
using UnityEngine;
using UnityEngine.UI;
public class MianMenuRandomImage : MonoBehaviour {
	public Sprite[] images;
	void Start() {
		GetComponent<Image>().sprite = images[Random.Range(0, images.Length)];
		GetComponent<Image>().SetNativeSize();
	}
}
