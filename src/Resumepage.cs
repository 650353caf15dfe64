/*
 * Holds only Causetext, the Text read for why play stopped.
 */
using UnityEngine;
using UnityEngine.UI;

public class Resumepage : MonoBehaviour {

	public Text Causetext;
}
