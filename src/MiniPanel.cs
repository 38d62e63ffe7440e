using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the message text; CoinsOffersPanel writes the countdown into ref_message.
/// </summary>
public class MiniPanel : MonoBehaviour {

	public Text ref_message;
}
