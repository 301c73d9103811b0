/*
 * Runs the game's menus, round flow and on-screen banners, and other scripts reach it through the
 * static instance. Each start method hides the menu, zooms the camera and starts a coroutine. That
 * coroutine shows a banner, refills the HP and item bars, waits two seconds, then sets isStart and
 * activates the players. In the enemy modes (isbattle false) FixedUpdate keeps queuing delayed
 * enemy spawns. Lose handlers count wins and run LoseIE, which either starts the next battle round
 * or fades out and reloads GameScene; settings, pause, sound and ad checks use
 * EncryptedPlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameUI : MonoBehaviour
{
	public RectTransform MessageBox;
	public RectTransform MessageBox1;
	public RectTransform MessageBox2;
	public Text messagetxt;
	public Image fadeplane;
	public GameObject gameOverUI;
	public GameObject MenuObj;
	public GameObject GameUIObj;
	public GameObject PlayerHP;
	public GameObject PlayerHP1;
	public GameObject Cam;
	/// <summary>
	/// Set true two seconds into a start coroutine; FixedUpdate needs it before it spawns enemies.
	/// </summary>
	public bool isStart;

	/// <summary>
	/// Assigned in Awake so other components can use it from their Start; if more than one exists,
	/// the last to wake wins.
	/// </summary>
	public static GameUI instance;

	/// <summary>
	/// Six stars: indices 0-2 show player one's round wins and 3-5 player two's, as drawn by
	/// SetWinStar.
	/// </summary>
	public Image[]			WinStarImg;

	public Text				menttxt;
	public Text				Player_Leveltxt;
	public Text				Player1_Leveltxt;

	public GameObject[]		PlayerPref;

	public Image[]			ItemGaugebar;
	public Image[]			ImgEffect;

	/// <summary>
	/// Rounds won by each side; reaching three ends the match.
	/// </summary>
	public int				Player_win;
	public int				Player1_win;
	public int				round;
	public 	GameObject[]	Player1sUI;
	public 	GameObject[]	EnemyPref;
	public 	float			enemygentime;
	/// <summary>
	/// True for head-to-head rounds, false in the enemy modes. Start sets it true, the 1- and
	/// 2-player starts clear it, and StartGame leaves it unchanged.
	/// </summary>
	public 	bool			isbattle;
	/// <summary>
	/// Both arrays are indexed by a player's gunindex (0-5); Gun and Gun1 use shotspeed as the
	/// delay in seconds between shots.
	/// </summary>
	public 	float[] 		shotspeed;
	public 	float[] 		shotpower;

	public 	bool			isPause;
	public 	GameObject		PauseObj;
	public 	GameObject		SettingObj;
	public 	Text			Soundtxt;

	public 	int 			score;
	public 	Text			ScoreTxt;

	public	GameObject StormPos;
	public	GameObject StormPref;
	public	GameObject Storm1Pref;

	public	bool			is2play;

	public	GameObject[]		playerbtns;

	/// <summary>
	/// Holds 1 when the stored "ADBUY" value is 1; that hides the buy button and skips the ads at
	/// game start.
	/// </summary>
	public int isnoad;
	public GameObject NoADBuyBtn;

	private void Awake()
	{
		instance = this;
	}

	// Use this for initialization
	void Start ()
	{
		is2play = false;
		isPause = false;
		isbattle = true;
		isStart = false;
		Player_win = 0;
		Player1_win = 0;
		score = 0;
		round = 1;
		enemygentime = 5.0f;
		//6
		shotspeed = new float[6] {0.15f, 0.1f, 0.5f, 0.7f, 0.12f, 1.5f};
		shotpower = new float[6] {0.12f, 0.15f, 0.3f, 1.0f, 0.1f, 2.0f};

		// The keys must be installed before the first EncryptedPlayerPrefs read just below.
		Encrypt ();

		isnoad = EncryptedPlayerPrefs.GetInt ("ADBUY", 0);
		if (isnoad == 1) {
			NoADBuyBtn.SetActive (false);
		}
	}

	/// <summary>
	/// Replaces EncryptedPlayerPrefs.keys with a new five-entry array; it runs from Start before
	/// any stored value is read.
	/// </summary>
	public void Encrypt()
	{
		EncryptedPlayerPrefs.keys = new string[5];
		EncryptedPlayerPrefs.keys [0] = "KEY_PLACEHOLDER_0";
		EncryptedPlayerPrefs.keys [1] = "KEY_PLACEHOLDER_1";
		EncryptedPlayerPrefs.keys [2] = "KEY_PLACEHOLDER_2";
		EncryptedPlayerPrefs.keys [3] = "KEY_PLACEHOLDER_3";
		EncryptedPlayerPrefs.keys [4] = "KEY_PLACEHOLDER_4";
	}

	/// <summary>
	/// Toggles pause. Time.timeScale 0 halts deltaTime-driven motion and scaled WaitForSeconds
	/// delays, and the effects source is paused with it; the next call restores a scale of 1.
	/// </summary>
	public void PauseGame()
	{
		if (!isPause) {
			isPause = true;

			PauseObj.SetActive (true);

			BGMCtrl.instance.sfx.Pause ();

			Time.timeScale = 0;

		} else {
			isPause = false;

			PauseObj.SetActive (false);

			BGMCtrl.instance.sfx.UnPause ();

			Time.timeScale = 1;
		}
	}

	/// <summary>
	/// Flips the stored MUSIC flag (default 1, on) between 1 and 0, updates the label and starts or
	/// stops the music; any other stored value changes nothing.
	/// </summary>
	public void SoundClick()
	{
		int music = EncryptedPlayerPrefs.GetInt ("MUSIC", 1);

		if(music == 0)
		{
			EncryptedPlayerPrefs.SetInt("MUSIC", 1);
			Soundtxt.text = "ON";

			BGMCtrl.instance.PlayBGM ();
		}
		else if(music == 1)
		{
			EncryptedPlayerPrefs.SetInt("MUSIC", 0);
			Soundtxt.text = "OFF";

			BGMCtrl.instance.StopBGM ();
		}
	}

	public void OpenMarket ()
	{
		// On platforms other than iPhone and Android nothing is opened.
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
		
			Application.OpenURL("itms-apps://itunes.apple.com/app/idYOUR_APP_ID");
		
		} else if (Application.platform == RuntimePlatform.Android) {
		
			Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_PACKAGE_ID");
		
		}
	}

	/// <summary>
	/// Syncs the label with the stored flag before the settings panel replaces the menu.
	/// </summary>
	public void OpenSettingObj()
	{
		int music = EncryptedPlayerPrefs.GetInt ("MUSIC", 1);

		if(music == 0)
		{
			Soundtxt.text = "OFF";
		}
		else if(music == 1)
		{
			Soundtxt.text = "ON";
		}

		MenuObj.SetActive (false);

		SettingObj.SetActive (true);
	}

	public void CloseSettingObj()
	{
		MenuObj.SetActive (true);
		
		SettingObj.SetActive (false);
	}

	public void StartGame_2play()
	{
		// The play counter rises on every start; with no ad purchase, even counts show an ad, e.g.
		// 4 shows one and 5 does not.
		int playnum = EncryptedPlayerPrefs.GetInt ("Playnum", 0);

		playnum++;

		EncryptedPlayerPrefs.SetInt ("Playnum", playnum);

		if (playnum % 2 == 0 && isnoad == 0) {
			UnityAdsCtrl.instance.ShowRewardedAd ();				
		}

		is2play = true;

		// Clearing isbattle lets FixedUpdate spawn enemies once isStart turns true.
		isbattle = false;

		MenuObj.SetActive(false);

		GameUIObj.SetActive(true);

		ScoreTxt.text = "0";

		CameraCtrl.instance.ZoomIn ();

		StartCoroutine(StartGame_2playIE());
	}

	IEnumerator StartGame_2playIE()
	{
		// Two-player mode shows the best score stored under "BEST2", then resets both players' HP
		// and item gauges.
		int best2 = EncryptedPlayerPrefs.GetInt ("BEST2", 0);

		ShowAnimateMessage ("KILL ALL ENEMY\nBEST : " + best2, 0);
		
		PlayerPref [0].GetComponent<Player> ().PlayerHPImg.fillAmount = 1;
		
		ItemGaugebar[0].fillAmount = 0;
		
		
		PlayerPref [1].GetComponent<Player1> ().PlayerHPImg.fillAmount = 1;
		
		ItemGaugebar[1].fillAmount = 0;
		
		yield return new WaitForSeconds (2f);
		
		isStart = true;

		PlayerPref[0].GetComponent<Player>().isOver = false;

		PlayerPref[1].GetComponent<Player1>().isOver = false;

		PlayerPref[0].SetActive (true);
		PlayerPref[1].SetActive (true);

		PlayerHP.SetActive (true);
		PlayerHP1.SetActive (true);
		
		yield return new WaitForSeconds (1.5f);
	}

	public void StartGame_1play()
	{
		int playnum = EncryptedPlayerPrefs.GetInt ("Playnum", 0);
		
		playnum++;
		
		EncryptedPlayerPrefs.SetInt ("Playnum", playnum);
		
		if (playnum % 2 == 0 && isnoad == 0) {
			UnityAdsCtrl.instance.ShowRewardedAd ();				
		}
		
		// In single-player the first two buttons are hidden and all later ones shown.
		for(int i = 0; i < playerbtns.Length; i++)
		{
			if(i < 2)
			{
				playerbtns[i].SetActive(false);
			}
			else
			{
				playerbtns[i].SetActive(true);
			}
		}

		is2play = false;
		
		isbattle = false;
		
		MenuObj.SetActive(false);
		
		GameUIObj.SetActive(true);
		
		ScoreTxt.text = "0";
		
		CameraCtrl.instance.ZoomIn ();
		
		StartCoroutine(StartGame_1playIE());
	}

	IEnumerator StartGame_1playIE()
	{
		// Hides every UI object of the second player before the round begins.
		for (int i = 0; i < Player1sUI.Length; i++) {
			Player1sUI [i].SetActive (false);				
		}

		int best = EncryptedPlayerPrefs.GetInt ("BEST", 0);
		
		ShowAnimateMessage ("KILL ALL ENEMY\nBEST : " + best, 0);
		
		PlayerPref [0].GetComponent<Player> ().PlayerHPImg.fillAmount = 1;
		
		ItemGaugebar[0].fillAmount = 0;
		
		yield return new WaitForSeconds (2f);
		
		isStart = true;
		
		PlayerPref[0].GetComponent<Player>().isOver = false;
		
		PlayerPref[0].SetActive (true);
		
		PlayerHP.SetActive (true);

		yield return new WaitForSeconds (1.5f);
	}

	/// <summary>
	/// Waits x seconds, then spawns one enemy at a point three units from a random spawn point.
	/// </summary>
	IEnumerator GenEnemyIE(float x)
	{
		yield return new WaitForSeconds (x);
		float radiusSpawn = 3;

		// The int overload of Random.Range excludes the maximum, so rnd is 0-5 and SpawnPoint
		// needs at least six entries.
		int rnd = Random.Range (0, 6);

		//random position
		var randomNewOrbPosion = new Vector3 (Random.Range(Random.Range(StarSpawnCtrl.instance.SpawnPoint [rnd].transform.position.x - 3, StarSpawnCtrl.instance.SpawnPoint [rnd].transform.position.x - 1), Random.Range(StarSpawnCtrl.instance.SpawnPoint [rnd].transform.position.x + 1, StarSpawnCtrl.instance.SpawnPoint [rnd].transform.position.x + 3)), 4.7f, Random.Range(Random.Range(StarSpawnCtrl.instance.SpawnPoint [rnd].transform.position.z - 3, StarSpawnCtrl.instance.SpawnPoint [rnd].transform.position.z - 1), Random.Range(StarSpawnCtrl.instance.SpawnPoint [rnd].transform.position.z + 1, StarSpawnCtrl.instance.SpawnPoint [rnd].transform.position.z + 3)));

		// get Direction to random position
		var direction = randomNewOrbPosion - StarSpawnCtrl.instance.SpawnPoint [rnd].transform.position;

		//limitation for ub  position
		var finalPosition = StarSpawnCtrl.instance.SpawnPoint [rnd].transform.position + direction.normalized * radiusSpawn;

		// Single-player spawns only EnemyPref[0]; two-player picks index 0 or 1 at random.
		if (!instance.is2play) {
			Instantiate (EnemyPref [0], finalPosition, Quaternion.identity);
		} else 
		{
			int rnd1 = Random.Range(0, 2);
			Instantiate (EnemyPref [rnd1], finalPosition, Quaternion.identity);
		}

		StopCoroutine("GenEnemyIE");
	}

    private void FixedUpdate()
	{
		// Each fixed step while the game runs, player one is not over and no battle is on, another
		// delayed spawn coroutine is queued, so several spawns can be pending at once.
		if (GameUI.instance.isStart && !Player.instance.isOver && !isbattle) {
			GenEnemy ();
		}
	}

	void GenEnemy()
	{
		// It is started by name so that StopGenEnemy can cancel pending spawns with the name-based
		// StopCoroutine.
		StartCoroutine ("GenEnemyIE",enemygentime);
	}

	/// <summary>
	/// Starts a battle round through StartGameIE. It uses the same ad counter, blanks the score
	/// text and does not touch isbattle.
	/// </summary>
	public void StartGame()
	{
		int playnum = EncryptedPlayerPrefs.GetInt ("Playnum", 0);
		
		playnum++;
		
		EncryptedPlayerPrefs.SetInt ("Playnum", playnum);
		
		if (playnum % 2 == 0 && isnoad == 0) {
			UnityAdsCtrl.instance.ShowRewardedAd ();				
		}

		is2play = false;

		MenuObj.SetActive (false);
		
		GameUIObj.SetActive (true);
		
		ScoreTxt.text = string.Empty;
		
		CameraCtrl.instance.ZoomIn ();
		
		StartCoroutine (StartGameIE ());
	}

	public void StopGenEnemy()
	{
		StopCoroutine ("GenEnemyIE");
	}

	IEnumerator StartGameIE()
	{
		// The "ROUND n" banner appears only while neither side has three wins.
		if (Player_win < 3 && Player1_win < 3) {
			
			ShowAnimateMessage ("ROUND " + round, 0);
		}

		PlayerPref [0].GetComponent<Player> ().PlayerHPImg.fillAmount = 1;

		ItemGaugebar[0].fillAmount = 0;


		PlayerPref [1].GetComponent<Player1> ().PlayerHPImg.fillAmount = 1;
		
		ItemGaugebar[1].fillAmount = 0;

		yield return new WaitForSeconds (2f);

		isStart = true;

		PlayerPref[0].GetComponent<Player>().isOver = false;

		PlayerPref[1].GetComponent<Player1>().isOver = false;

		PlayerPref[0].SetActive (true);
		PlayerHP.SetActive (true);

		PlayerPref[1].SetActive (true);
		PlayerHP1.SetActive (true);
	}

	/// <summary>
	/// Called when player one loses a round: player two gains a win and a side banner (direction 2)
	/// plays. The third win shows a centered final banner, and the guard stops the count at three.
	/// </summary>
	public void Lose_Player()
	{
		Player.instance.ItemExplainTxt.text = string.Empty;

		// Player two's text is cleared only when an object tagged "Player1" is found.
		if (GameObject.FindGameObjectWithTag ("Player1") != null) 
		{
			Player1.instance.ItemExplainTxt.text = string.Empty;

		}

		if (Player1_win < 3) {
			Player1_win++;

			if (Player1_win == 3) {

				//Player2 win

				StartCoroutine(LoseIE("PLAYER2 FINAL WIN", 0));

			} else {

				StartCoroutine(LoseIE("PLAYER2 WIN", 2));
			}

		}
	}

	public void Lose_Player_1play()
	{
		Player.instance.ItemExplainTxt.text = string.Empty;
		
		// In the enemy modes isbattle is false, so LoseIE fades out and reloads the scene.
		StartCoroutine(LoseIE("GAME OVER", 0));
	}

	public void Lose_Player_2play()
	{
		Player.instance.ItemExplainTxt.text = string.Empty;
		
		StartCoroutine(LoseIE("GAME OVER", 0));
	}

	public void Lose_Player1()
	{
		Player.instance.ItemExplainTxt.text = string.Empty;

		Player1.instance.ItemExplainTxt.text = string.Empty;

		if (Player_win < 3) {
			Player_win++;

			if (Player_win == 3) {

				//Player win

				StartCoroutine(LoseIE("PLAYER1 FINAL WIN", 0));

			} else {

				StartCoroutine(LoseIE("PLAYER1 WIN", 1));
			}

		}
	}

	/// <summary>
	/// After 0.3 seconds it shows the banner in direction i. In battle mode it redraws the stars
	/// and waits 2.5 seconds. If nobody has three wins, it hides both players and HP bars and
	/// starts the next round; outside battle it reloads the scene.
	/// </summary>
	IEnumerator LoseIE(string ment, int i)
	{
		yield return new WaitForSeconds (0.3f);

		if(i == 1)
		{
			ShowAnimateMessage (ment, i);
		}
		else if(i == 2)
		{
			ShowAnimateMessage (ment, i);
		}
		else
		{
			ShowAnimateMessage (ment, i);
		}



		if (isbattle) {

			SetWinStar ();
		
			yield return new WaitForSeconds (2.5f);

			if (Player_win < 3 && Player1_win < 3) {

				PlayerPref[0].SetActive (false);
				PlayerHP.SetActive (false);

				PlayerPref[1].SetActive (false);
				PlayerHP1.SetActive (false);

				// round stops at 6, so after round 6 no further round is started.
				if (round < 6) {

					round++;
					
					StopCoroutine (StartGameIE ());

					StartCoroutine (StartGameIE ());
				}
			}
		}
		else
		{
			StartCoroutine(LoadGameSceneIE());
		}

	}

	/// <summary>
	/// Hides the game UI, fades to black over one second, and loads GameScene 2.7 seconds after
	/// starting.
	/// </summary>
	IEnumerator LoadGameSceneIE()
	{
		GameUIObj.SetActive(false);

		yield return new WaitForSeconds (0.2f);

		StopCoroutine ("Fade");
		StartCoroutine (Fade(Color.clear, Color.black, 1f));
		
		yield return new WaitForSeconds (2.5f);
		
		Application.LoadLevel ("GameScene");
	}

	/// <summary>
	/// For example, Player_win 2 and Player1_win 1 light stars 0, 1 and 3. A third win by either
	/// side also starts the scene reload.
	/// </summary>
	public void SetWinStar()
	{		
		PlayerPref[0].GetComponent<Player>().ItemBoxObj.SetActive(false);
		PlayerPref[1].GetComponent<Player1>().ItemBoxObj.SetActive(false);

		for(int i = 0; i < 6; i++)
		{
			WinStarImg[i].gameObject.SetActive(false);
		}
		
		for(int i = 0; i < Player_win; i++)
		{
			WinStarImg[i].gameObject.SetActive(true);
		}

		for(int i = 3; i < Player1_win + 3; i++)
		{
			WinStarImg[i].gameObject.SetActive(true);
		}

		if (Player_win == 3 || Player1_win == 3) {

			StartCoroutine(LoadGameSceneIE());
		}
	}

	public void GameOver()
	{
		StopCoroutine ("Fade");
		StartCoroutine (Fade(Color.clear, Color.black, 1f));
	}

	/// <summary>
	/// i picks the animation: 1 runs the Right coroutine, 2 the Left one, and any other value the
	/// vertical slide.
	/// </summary>
	public void ShowAnimateMessage(string ment, int i)
	{
		menttxt.text = ment;

		if (i == 1) {
			Debug.Log ("Right");
			StartCoroutine(AnimateMessageBoxRightIE());
		} else if (i == 2) {
			Debug.Log ("Left");
			StartCoroutine(AnimateMessageBoxLeftIE());
		} else {
			StartCoroutine (AnimateMessageBoxIE ());
		}
		
	}

	/// <summary>
	/// animatePercent climbs at speed 3, reaching 1 after about a third of a second. It holds at 1
	/// until endDelayTime (start + 1/3 + 1.5 s), then falls, and the loop ends once it drops below
	/// 0. The box's y goes from -300 to 0.
	/// </summary>
	IEnumerator AnimateMessageBoxIE()
	{
		float animatePercent = 0;
		float speed = 3;
		float delayTime = 1.5f;
		int dir = 1;
		
		float endDelayTime = Time.time + 1 / speed + delayTime;
		while(animatePercent >= 0)
		{
			animatePercent += Time.deltaTime *speed * dir;
			
			if(animatePercent >= 1)
			{
				animatePercent = 1;
				if(Time.time > endDelayTime)
				{
					dir = -1;
				   
				}                
			}

			MessageBox.anchoredPosition = Vector2.up * Mathf.Lerp (-300, 0, animatePercent);

			yield return null;
		}
	}

	IEnumerator AnimateMessageBoxRightIE()
	{
		float animatePercent = 0;
		float speed = 3;
		float delayTime = 1.5f;
		int dir = 1;
		
		float endDelayTime = Time.time + 1 / speed + delayTime;
		while(animatePercent >= 0)
		{
			animatePercent += Time.deltaTime *speed * dir;
			
			if(animatePercent >= 1)
			{
				animatePercent = 1;
				if(Time.time > endDelayTime)
				{
					dir = -1;
					
				}                
			}
			
			// Multiplying by Vector2.left negates the lerp, so x runs from -805 at percent 0 to 1
			// at percent 1.
			MessageBox.anchoredPosition = Vector2.left * Mathf.Lerp (805f, -1f, animatePercent);
			
			yield return null;
		}
	}

	IEnumerator AnimateMessageBoxLeftIE()
	{
		float animatePercent = 0;
		float speed = 3;
		float delayTime = 1.5f;
		int dir = 1;
		
		float endDelayTime = Time.time + 1 / speed + delayTime;
		while(animatePercent >= 0)
		{
			animatePercent += Time.deltaTime *speed * dir;
			
			if(animatePercent >= 1)
			{
				animatePercent = 1;
				if(Time.time > endDelayTime)
				{
					dir = -1;
					
				}                
			}
			
			// Negated by Vector2.left, x runs from 803 at percent 0 to 2 at percent 1.
			MessageBox.anchoredPosition = Vector2.left * Mathf.Lerp (-803f, -2f, animatePercent);

			yield return null;
		}
	}

	IEnumerator Fade(Color from, Color to, float time)
	{
		// With time 1 the fade takes about one second; Color.Lerp clamps the last step when
		// percent passes 1.
		float speed = 1 / time;
		float percent = 0;
		
		while (percent < 1)
		{
			percent += Time.deltaTime * speed;
			fadeplane.color = Color.Lerp(from, to, percent);
			yield return null;
		}
	}

	void Update()
	{
		// Escape quits while the menu is showing and otherwise reloads GameScene.
		if (Input.GetKeyDown (KeyCode.Escape)) {

			if(MenuObj.active)
			{
				Application.Quit ();
			}
			else
			{
				Application.LoadLevel ("GameScene");
			}
		}
	}
}
