/*
 * Wires up the options menu's two buttons. The store button activates the store objects, tells the
 * store manager the store was entered, and hides the options menu. The how-to-play button shows or
 * hides a child panel on alternate clicks.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionsMenuManager : MonoBehaviour {

	public GameObject optionsMenu;
	public GameObject storeMenuUI;
	public GameObject StoreManager;
	public StoreManager store;

	public Button storeButton;
	public Button howToPlayButton;
	Text[] ui;
	OptionsButtonPlay options;

	private bool tutorialButtonClicked;

	void Start () {

		options = FindObjectOfType<OptionsButtonPlay> ();
		ui = options.ui;
		howToPlayButton.onClick.AddListener (OnHowToPlayEnter);
		storeButton.onClick.AddListener (EnterStoreMenu);

	}


	void EnterStoreMenu () {
		StoreManager.SetActive (true);
		storeMenuUI.SetActive (true);
		store.OnStoreEnter ();
		optionsMenu.SetActive (false);
	}


	void OnHowToPlayEnter () {

		if (tutorialButtonClicked == true) {
			// The button's child at index 1 is the panel that gets toggled, and the bool records
			// whether it is showing.
			howToPlayButton.transform.GetChild (1).gameObject.SetActive (false);
			tutorialButtonClicked = false;
		} else {
			howToPlayButton.transform.GetChild (1).gameObject.SetActive (true);
			tutorialButtonClicked = true;
		}
	
	}

}
