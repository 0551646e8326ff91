/*
 * Quality presets for three UI buttons: each sets a Unity quality level (0, 3 or 5), tints its own
 * indicator image green and grays the other two.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingScript : MonoBehaviour {

	public Image fast;
	public Image go;
	public Image fn;

	public void FastestQUA () {
		QualitySettings.SetQualityLevel(0);

		fast.color = Color.green;
		go.color = Color.gray;
		fn.color = Color.gray;
		
	}
	public void GoodQUA () {
		QualitySettings.SetQualityLevel(3);
		fast.color = Color.gray;
		go.color = Color.green;
		fn.color = Color.gray;

	}
	public void FantasticQUA () {
		QualitySettings.SetQualityLevel(5);
		fast.color = Color.gray;
		go.color = Color.gray;
		fn.color = Color.green;

	}
}
