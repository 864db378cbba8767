using UnityEngine;
using UnityEngine.UI;

using GoogleMobileAds.Api;

/// <summary>
/// Scene-wide singleton for ammo, score and difficulty; other scripts reach it through Instance,
/// which is null before Awake and after destruction.
/// </summary>
public class GameController : MonoBehaviour {

	public static GameController Instance = null;

	// ammo counters
	public int Ammo_W2 = 100;
	public int Ammo_W3 = 10;

	public int Ammo_SW1 = 2;
	public int Ammo_SW2 = 2;
	public int Ammo_SW3 = 2;
	public int Ammo_SW4 = 2;

	// UI Elements
	public int Score;
	private int HiScore;
	
	public Text Text_W2;
	public Text Text_W3;
	public Text Text_SW1;
	public Text Text_SW2;
	public Text Text_SW3;
	public Text Text_SW4;
	
	public GameObject Btn_W1;
	public GameObject Btn_W2;
	public GameObject Btn_W3;
	public GameObject Btn_SW1;
	public GameObject Btn_SW2;
	public GameObject Btn_SW3;
	public GameObject Btn_SW4;
	
	public GameObject UIGameAction;
	
	public Text ScoreText;
	public Text HiScoreText;

	/// <summary>
	/// Static flags outlive scene reloads, so ResetStatics clears the game-state ones on Start.
	/// </summary>
	public static bool SOUND = true;
	public static bool MUSIC = true;

	public static bool PAUSE = false;
	public static bool DIALOG = false;
	public static bool GAMEOVER = false;
	
	private float Level = 3;
	private float IncDiffIn = 8.5f;

	public static InterstitialAd interstitial;

	/// <summary>
	/// Runs every IncDiffIn seconds; Level shrinks 5% each time, e.g. 3, 2.85, 2.71, and once below
	/// 0.5 all repeating invokes on this object stop.
	/// </summary>
	public void IncDiff () {

		Level *= 0.95f;
		
		if ( Level < 0.5f ) {	// por debajo de esto, ya no incrementa
			CancelInvoke();
		} else {
			// The same Level drives both generators, so enemies and pickups speed up together.
			GetComponent<PickupGenerator>().NewRate( Level );
			GetComponent<EnemyGenerator>().NewRate( Level );
		}
	}

	public static void ResetStatics() {
		
		PAUSE = false;
		DIALOG = false;
		GAMEOVER = false;
		
	}

	// invocado desde objetos de ataque
	public void PlayExplosion(int n ) {

		// The index picks one of several AudioSource components on this object; callers pass 0 to
		// 4, so at least five are needed.
		GetComponents<AudioSource>()[n].Play();  // Objetos de ataque ( disparos, choques, bombas, .. )

	}

	// Use this for initialization
	void Awake () {

		Instance = this;

	}
	
	// Use this for initialization
	void Start () {
		
		ResetStatics();
		// Reset restores timeScale to 1, undoing a pause left from a previous game.
		Reset ();
		UpdateUI ();
		
		InvokeRepeating ( "IncDiff",0, IncDiffIn );
	}
	
	void OnDestroy ( ) {
		Instance = null;
	}
	
	public void Reset() {

		Score = 0;
		Level = 3;
		
		Ammo_W2 = 100;
		Ammo_W3 = 10;

		Ammo_SW1 = 2;
		Ammo_SW2 = 2;
		Ammo_SW3 = 2;
		Ammo_SW4 = 2;

		Time.timeScale = 1;
	
		// Returns 0 when no high score has been saved yet.
		HiScore = PlayerPrefs.GetInt ( "highscore");
	}
	
	public void UpdateUI() {
		
		Text_W2.text = Ammo_W2.ToString();
		Text_W3.text = Ammo_W3.ToString();

		Text_SW1.text = Ammo_SW1.ToString();
		Text_SW2.text = Ammo_SW2.ToString();	
		Text_SW3.text = Ammo_SW3.ToString();	
		Text_SW4.text = Ammo_SW4.ToString();	

		ScoreText.text = Score.ToString("00000000");
		HiScoreText.text = HiScore.ToString("00000000");
	}

	// incrementa (o decrementa si es negativo) munición de armas principales y deshabilita la selección
	public void IncAmmo_W2(int n) { 

		Ammo_W2+= n;
		// Every counter is capped at 999, which keeps it within the display width.
		if ( Ammo_W2 > 999 ) {
			Ammo_W2 = 999;
		}

		if (Ammo_W2 <= 0) {
			// If the active weapon runs dry, selection falls back to weapon 1 before its toggle is
			// disabled.
			if ( Btn_W2.GetComponent<Toggle>().isOn ) {
				Btn_W1.GetComponent<Toggle>().isOn = true;
				UIGameAction.GetComponent<UIGameActions>().OnMode1();
			}
			Btn_W2.GetComponent<Toggle>().interactable = false;
		}
		// Checked separately so a pickup re-enables the toggle after it was disabled.
		if ( Ammo_W2 > 0 ) {
			Btn_W2.GetComponent<Toggle>().interactable = true;
		}

		UpdateUI();
	}

	public void IncAmmo_W3(int n) { 
		
		Ammo_W3+= n;
		if ( Ammo_W3 > 999 ) {
			Ammo_W3 = 999;
		}
		if (Ammo_W3 <= 0) {
			if ( Btn_W3.GetComponent<Toggle>().isOn ) {
				Btn_W1.GetComponent<Toggle>().isOn = true;
				UIGameAction.GetComponent<UIGameActions>().OnMode1();
			}			
			Btn_W3.GetComponent<Toggle>().interactable = false;
		}
		if ( Ammo_W3 > 0 ) {
			Btn_W3.GetComponent<Toggle>().interactable = true;			
		}
		
		UpdateUI();
	}
	
	// incrementa (o decrementa si es negativo) munición de armas secundarias y deshabilita la selección
	public void IncAmmo_SW1(int n) { 
		
		Ammo_SW1+= n;
		if ( Ammo_SW1 > 999 ) {
			Ammo_SW1 = 999;
		}
		if (Ammo_SW1 <= 0) {
			Btn_SW1.GetComponent<Button>().interactable = false;
		}
		if ( Ammo_SW1 > 0 ) {
			Btn_SW1.GetComponent<Button>().interactable = true;
		}
		
		UpdateUI();
	}
	
	// incrementa (o decrementa si es negativo) munición de armas secundarias y deshabilita la selección
	public void IncAmmo_SW2(int n) { 
		
		Ammo_SW2+= n;
		if ( Ammo_SW2 > 999 ) {
			Ammo_SW2 = 999;
		}
		if (Ammo_SW2 <= 0) {
			Btn_SW2.GetComponent<Button>().interactable = false;
		}
		if ( Ammo_SW2 > 0 ) {
			Btn_SW2.GetComponent<Button>().interactable = true;
		}
		
		UpdateUI();
	}

	// incrementa (o decrementa si es negativo) munición de armas secundarias y deshabilita la selección
	public void IncAmmo_SW3(int n) { 
		
		Ammo_SW3+= n;
		if ( Ammo_SW3 > 999 ) {
			Ammo_SW3 = 999;
		}
		if (Ammo_SW3 <= 0) {
			Btn_SW3.GetComponent<Button>().interactable = false;
		}
		if ( Ammo_SW3 > 0 ) {
			Btn_SW3.GetComponent<Button>().interactable = true;
		}
		
		UpdateUI();
	}
	
	// incrementa (o decrementa si es negativo) munición de armas secundarias y deshabilita la selección
	public void IncAmmo_SW4(int n) { 
		
		Ammo_SW4+= n;
		if ( Ammo_SW4 > 999 ) {
			Ammo_SW4 = 999;
		}
		if (Ammo_SW4 <= 0) {
			Btn_SW4.GetComponent<Button>().interactable = false;
		}
		if ( Ammo_SW4 > 0 ) {
			Btn_SW4.GetComponent<Button>().interactable = true;
		}
		
		UpdateUI();
	}
	
	public void IncScore(int n) { 
		
		Score+= n;
		UpdateUI();
	}
	
	public void SaveHiScore() {
		// HiScore itself is not updated here, so isNewHiScore keeps answering for this run.
		if ( Score > HiScore ) {
			PlayerPrefs.SetInt ( "highscore", Score);
			PlayerPrefs.Save();
		}
	}

	public bool isNewHiScore() {
		if ( Score > HiScore ) {
			return true;
		}
		return false;
	}


	public static void RequestInterstitial()
	{
		string adUnitId = "YOUR_AD_UNIT_ID";

		// Initialize an InterstitialAd.
		interstitial = new InterstitialAd(adUnitId);
		// Create an empty ad request.
		AdRequest request = new AdRequest.Builder().Build();
		// Load the interstitial with the request.
		interstitial.LoadAd(request);
	}

}
