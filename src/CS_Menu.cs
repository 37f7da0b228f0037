/*
 * Runs the main menu: buttons load the game-mode, rank and help scenes, open external store or web
 * pages, clear saved preferences and show achievements. A sound toggle keeps the isSound field,
 * the visible sound button, the "isSound" preference and the button AudioSource's mute flag in
 * step. Start applies the saved sound setting, and the Escape key quits the app.
 */
using UnityEngine;
using UnityEngine.UI;

public class CS_Menu : MonoBehaviour
{
	public Button btnSound;
	public Button btnSound_muse;
	public AudioSource audio_btn;
	/// <summary>
	/// Read once when the component is created and used only to choose the store link.
	/// </summary>
	RuntimePlatform platform = Application.platform;
	bool isSound = true;


	// Use this for initialization
	void Start()
	{
		
		// GetInt returns 0 for a missing key, so on a first launch, or after a clear, the menu
		// starts muted.
		if (PlayerPrefs.GetInt ("isSound") == 1) {

			btnSound.gameObject.SetActive (true);
			btnSound_muse.gameObject.SetActive (false);

			this.audio_btn.mute = false;
			isSound = true;

		} else {
			this.audio_btn.mute = true;
			btnSound_muse.gameObject.SetActive (true);
			btnSound.gameObject.SetActive (false);

			isSound = false;

		}
	}

	// Update is called once per frame
	void Update()
	{
		if (Input.GetKeyDown (KeyCode.Escape) == true) {
			Application.Quit ();
		}

	}

	void checkTouch(Vector2 pos)
	{
		Vector3 p = Camera.main.ScreenToWorldPoint(pos);
		Vector2 mousePos2D = new Vector2(p.x, p.y);

		Collider2D c = Physics2D.OverlapPoint (mousePos2D);

		if(c == true)
		{
		}

	}


	//클리어
	public void OnClickClear()
	{
		// This also erases "isSound", so the next Start shows the muted state.
		PlayerPrefs.DeleteAll ();
		print ("clear Prefs");
	}

	//시작
	public void OnClickPlayA()
	{
		Debug.Log("Start");
		Application.LoadLevel("scene_original");
		// "GameType" records which mode was chosen: 1, 2 or 3, matching the three play buttons.
		PlayerPrefs.SetInt ("GameType", 1);
	}
	public void OnClickPlayB()
	{
		Debug.Log("Start");
		Application.LoadLevel("scene_genius");
		PlayerPrefs.SetInt ("GameType", 2);
	}
	public void OnClickPlayC()
	{
		Debug.Log("Start");
		Application.LoadLevel("scene_easy");
		PlayerPrefs.SetInt ("GameType", 3);
	}

	//랭킹
	public void OnClickRank()
	{
		Application.LoadLevel("scene_rank");
	}

	//사운드
	public void OnClickSound()
	{
		// Each click flips every sound-related state together, saving 0 for muted and 1 for sound
		// on.
		if (isSound) {
			isSound = false;
			btnSound_muse.gameObject.SetActive(true);
			btnSound.gameObject.SetActive(false);

			PlayerPrefs.SetInt ("isSound",0);

			this.audio_btn.mute = true;
		} else {
			isSound = true;
			btnSound.gameObject.SetActive(true);
			btnSound_muse.gameObject.SetActive(false);

			PlayerPrefs.SetInt ("isSound",1);
			this.audio_btn.mute = false;
		}
	}

	//도움말
	public void OnClickHelp()
	{
		Application.LoadLevel("scene_Help");
	}

	//홈
	public void OnClickHome()
	{
		Application.OpenURL ("https://www.facebook.com/ralrara");
	}

	//제품구매
	public void OnClickNoAD()
	{


		// Platforms other than Android and iPhone open nothing.
		if (platform == RuntimePlatform.Android) {
			Application.OpenURL ("https://play.google.com/store/apps/details?id=com.ralrara.ThreeFriends");

		} else if (platform == RuntimePlatform.IPhonePlayer) {
			Application.OpenURL ("https://itunes.apple.com/us/app/3-friends-bebe-fofo-rara/id1013786353?l=ko&ls=1&mt=8");
		}
	}

	//업적
	public void OnClickAch()
	{
		GameCenterSingleton.Instance.ShowAchievementUI ();
	}

}
