/*
 * Counts the GUI text up every tenth of a second, zero-padded.
 */
using UnityEngine;
using System.Collections;

public class CountUp : MonoBehaviour {

	private int counter = 0;

	IEnumerator Start ()
	{
		while (counter < 9999) {
			// Displayed before incrementing, so 9998 is the last value shown.
			guiText.text = counter.ToString ("0000");
			counter++;
			yield return new WaitForSeconds (.1f);
		}
	}
}
