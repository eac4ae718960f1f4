using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The purchase error panel: shows the message the store code left in msgstr when it opens.
/// </summary>
public class errorHandler : MonoBehaviour {
	public static string msgstr = "";
	public Text errorText;

	void OnEnable () {
		errorText.text = msgstr;
	}
}
