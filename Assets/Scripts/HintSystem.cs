/*
 * Puts one entry of hints on message_text and clears that text after about three seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class HintSystem : MonoBehaviour 
{
	public Text message_text;

	public string[] hints;

	public void GiveHint(int hint)
	{
		// The running hint is stopped first, so an older timer cannot blank the new hint early.
		StopCoroutine("ShowHint");
		StartCoroutine("ShowHint", hint);
	}

	IEnumerator ShowHint(int hint)
	{
		message_text.text = hints[hint];

		// The hint stays for three seconds.
		float duration = 3f;

		while (duration >= 0)
		{
			duration -= Time.deltaTime;
			yield return null;
		}

		message_text.text = string.Empty;
	}
}
