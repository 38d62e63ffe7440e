using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the title and message texts; CoinsOffersPanel writes ref_message directly.
/// </summary>
public class CongratsPanel : MonoBehaviour {

	public Text ref_Title;
	public Text ref_message;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
