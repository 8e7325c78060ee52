/*
 * Runs a timed guitar mini-game. Spawn times from the pattern manager are moved earlier by the
 * coin travel time, so coins reach the neon target on the beat. Coins are kept in a first-in,
 * first-out queue, so only the oldest coin is tested. A jump press while that coin is inside the
 * neon window collects it and fills the gauge; a press outside the window breaks a string. The
 * gauge level sets the shield layers, the power-up spawns and the coin multiplier. GameOver
 * follows once every coin is spent or every string is broken.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MiniGameController : MonoBehaviour {
		#region Variables

		//Constants
		private const float defaultRotationTime = 0.35f;
		/// <summary>
		/// Each GuitarRotation call adds this to the target angle, so eight calls reach the clamp
		/// of maxRotation.
		/// </summary>
		private const float guitarRotationIntensity = 1.5f;
		private const float maxRotation = 12f;
		/// <summary>
		/// Each shaking frame adds a random offset of up to guitarShakeIntensity in x and y. The
		/// offsets pile up until the timer ends, then GuitarShake eases the guitar back.
		/// </summary>
		private const float guitarShakeTime = 0.5f;
		private const float guitarShakeIntensity = 0.125f;
		/// <summary>
		/// The guitar grows from 0.25 to full scale over this time. Update ignores input until the
		/// growth ends, and GameOver reuses this value as the delay for the crowd sound.
		/// </summary>
		private const float scaleTime = 0.75f;
		private const float scaledFrom = 0.25f;

		//states
		public enum GameState
		{
				Introduction,
				Menu,
				Game,
				GameOver,
		}

		/// <summary>
		/// Set by Init, Update, PauseGame, ContinueGame and GameOver.
		/// </summary>
		public GameState gameState;

		//Inspector
		[SerializeField]private GameObject[]strings = new GameObject[6];
		[SerializeField]private Sprite counterFull;
		[SerializeField]private Sprite coinGold;
		[SerializeField]private Sprite coinSilver;

		//Prefabs
		public MiniGamePatternManager patternManager;
		private GameObject coinObj;
		private GameObject magnetObj;
		private GameObject doubleCoinObj;
		private GameObject brokenStringObj;

		//Scene Specific
		public static  MiniGameController Instance = null;
		private GameObject guitar;
		private GameObject neon;
		private GameObject guitarNeckBegin;
		private MiniGameHand hand;
		private MiniGameGauge gauge;

		//Info Panel
		[SerializeField]private GameObject infoPanel;
		/// <summary>
		/// Update skips all game logic while this is true.
		/// </summary>
		public bool blockInput{ get; private set; }

		//GuitarStrings
		private int brokenStringIndex;

		//Coins
		private Queue<MiniGameCoin>coinQueue = new Queue<MiniGameCoin>();
		/// <summary>
		/// Stays true until the first jump press starts the lead guitar.
		/// </summary>
		private bool waitForInput = true;
		/// <summary>
		/// Local to the guitar, because spawned coins are parented to it.
		/// </summary>
		private Vector3 defaultCoinPosition = new Vector3 (7.6f, 2.15f, 0);
		private float defaultTravelTime = 1f;
		private float timer;
		/// <summary>
		/// Recomputed in Init as defaultTravelTime divided by movementSpeed, so a speed of 0.5
		/// gives 2 seconds.
		/// </summary>
		private float coinTravelTime = 1.2f;

		//Neon
		private float neonRange;
		/// <summary>
		/// Holds the right edge of the window in x and the left edge in y. Both come from the
		/// neon's x, so the window is 1.3 units wide.
		/// </summary>
		private Vector2 targetPosition;

		//StringBending
		private float stringBendCounter;
		/// <summary>
		/// Bending starts once this much time minus stringBendYield has passed. The remaining time
		/// is split into six equal steps, one for each string.
		/// </summary>
		private float stringBendTime;
		private float stringBendYield;
		private int stringIndex;

		//Spawn patterns
		private int maxCoins;
		/// <summary>
		/// Number of spawn times; spawning stops once coinCounter reaches it.
		/// </summary>
		private int coinCounter;
		/// <summary>
		/// Index into spawnTimes of the next coin to spawn.
		/// </summary>
		private int usedCoinCounter;
		/// <summary>
		/// Counts coins that have been collected or have exploded.
		/// </summary>
		private int index;

		private GameObject latestCoin;
		private bool gameOver;
		/// <summary>
		/// Reference clock for the spawn timers. A spawn fires once Time.time minus this exceeds
		/// the timer.
		/// </summary>
		private float substractionTime;
		private bool gameStarted;

		//Powerups
		public bool magnetCollected;
		public bool doubleCoinCollected;
		/// <summary>
		/// Each power-up can spawn at most once per run.
		/// </summary>
		private bool magnetSpawned;
		private bool doubleCoindSpawned;

		//Sheeld
		public int layers;

		//Guitar Movement
		private float guitarRotation;
		[SerializeField]private TweenRotation rotationTween;
		private float guitarShake;
		private Vector3 guitarDefaultPosition;
		/// <summary>
		/// Counts down from scaleTime while the guitar grows.
		/// </summary>
		private float scaleCounter;

		//Lightning
		private Animator animatorLightning;

		//spawntimes
		private List<float>spawnTimes = new List<float>();
		//misc
		private float delay;
		private bool soundActive;
		/// <summary>
		/// Minimum gap in seconds between two string breaks.
		/// </summary>
		private float inputOffset = 0.3f;

		//HUD
		private UILabel coinHUDLabel;
		//Sheild GUI prefab
		[SerializeField]
		private MeshRenderer layerLabel_1; //Empty string number indicator.
		[SerializeField]
		private MeshRenderer layerLabel_2; //Empty string number indicator.
		private SpriteRenderer layerCounter1; //Sheld Level indicator.
		private SpriteRenderer layerCounter2; //Sheld Level indicator.


		//DEBUG
		private SpriteRenderer glow1;
		private SpriteRenderer glow2;
		[SerializeField]private Animator guitarAnimator;
		private float lastFailTime;


		#endregion

		#region MusicVariables
		/// <summary>
		/// Song data
		/// </summary>
		public SoundGroupVariation song;
		#endregion

		#region Startup

		/// <summary>
		/// The first controller becomes Instance; a later one does not replace it.
		/// </summary>
		void Awake(){
		if (Instance == null) {
			Instance = this;
		}
	}

		/// <summary>
		/// With no current level, the level with code 5001 is picked from the mini-game category,
		/// then Init runs.
		/// </summary>
		void Start() {		
				int lastPlayedLevel = 0;
				if(GameController.Instance.CurrentLevel == null)
				{
				lastPlayedLevel = GameController.Instance.GetSaveDataContainer().playerSaveData.lastPlayedLevel;
				GameController.Instance.CurrentLevel = DB.instance.GetCategory((int)Categories.MINIGAME).getItemsFromSubCategory(index).Find(x => x.code == 5001); 
				if( lastPlayedLevel == 0 ) { 
					lastPlayedLevel = 5001;	
				}
			 }			
			 Init();
		}
		private float movementSpeed = 1.0f;
			/// <summary>
			/// Sets the speed from the level. A scrollSpeed of 12 gives 0.5 + 4 × 0.125 = 1.0, a
			/// scrollSpeed of 8 gives 0.5, and endless levels always get 1. The neon must be found
			/// before UpdateCoinSpawnTime runs, because that method places early coins relative to
			/// it.
			/// </summary>
			public void Init() {
					if (GameController.Instance.CurrentLevel != null) {
							if (GameController.Instance.CurrentLevel.levelType.endlessLevel)
									movementSpeed = 1f;
							else
									movementSpeed = 0.5f + ((GameController.Instance.CurrentLevel.levelType.scrollSpeed - 8f) * 0.125f);
					} else {
							movementSpeed = 1f;
					}
					// Faster speeds give shorter travel: a speed of 1 gives 1 second, and a speed
					// of 0.5 gives 2 seconds.
					coinTravelTime = this.defaultTravelTime * ( 1f / this.movementSpeed );
					if (Debug.isDebugBuild) {
							Debug.Log("Speed: " + this.movementSpeed);
					}
					if (PanelsController.Instance.MiniGameUI.gameObject.activeInHierarchy)
					{
							PanelsController.Instance.AddToStack(PanelsController.Instance.MiniGameUI);
					}
					GameController.Instance.TrackView("MINI_GAME");
					GameController.Instance.miniGameCompleted = false;
					//Strings
					strings[0] = GameObject.Find("String E Low");
					strings[1] = GameObject.Find("String A");
					strings[2] = GameObject.Find("String D");
					strings[3] = GameObject.Find("String G");
					strings[4] = GameObject.Find("String B");
					strings[5] = GameObject.Find("String E High");
		
					//StringState
					brokenStringIndex = 0;
					lastFailTime = 0;
					//Prefabs
					coinObj = Resources.Load<GameObject>("MiniGame/Coin");
					magnetObj = Resources.Load<GameObject>("MiniGame/Magnet");
					doubleCoinObj = Resources.Load<GameObject>("MiniGame/DoubleCoin");
					brokenStringObj =Resources.Load<GameObject>("MiniGame/BrokenString");
			
					//Scene Specific
					guitar = GameObject.Find("Guitar").gameObject;
					guitarDefaultPosition = guitar.transform.localPosition;
					neon = guitar.transform.Find("Neon").gameObject;
					guitarNeckBegin = guitar.transform.Find("GuitarNeckBegin").gameObject;
					hand = guitar.transform.Find("Hand").GetComponent<MiniGameHand>();
					gauge = guitar.transform.Find("Gauge/Radial Bar").GetComponent<MiniGameGauge>();
			
					//Guitar Strings
					stringBendTime = 0.2f;
					stringBendCounter = 0.0f;
					stringBendYield = 0.05f;
					scaleCounter = scaleTime;
			
					//Neon
					neonRange = 0.65f;
					if(neon != null){
							// The same window is recomputed each frame in Update.
							targetPosition = new Vector2(neon.transform.position.x + neonRange , neon.transform.position.x - neonRange); 
					}
			
					//Lightning
					animatorLightning = GameObject.Find("Lightning").GetComponent<Animator>(); 
			
					//Stroke Setup
					SetSpawnTimes();		
					// SetSpawnTimes must run first, because UpdateCoinSpawnTime shifts the loaded
					// list in place.
					UpdateCoinSpawnTime();
					ScaleGuitar();

					if(GameController.Instance.AudioController != null){
							GameController.Instance.AudioController.Init();
					}	
					// The guitar bus stays silent until StartPatternMusic raises it.
					AudioController.Instance.SetBusVolume(AudioBus.MINIGAME_GUITAR, 0);
					AudioController.Instance.PlayMusic(MusicPlaylist.MiniGame);
					AudioController.Instance.FadeMusic (1, 0.05f); // Force the minigame music to play

					// On a first run, input stays blocked until Button_InfoOK clears it.
					blockInput = GameController.Instance.GetSaveDataContainer().playerSaveData.miniGameFirstRun;
					
					layerLabel_1.sortingLayerName = "MiniGame";
					layerLabel_2.sortingLayerName = "MiniGame";
					layerLabel_1.sortingOrder = 4;
					layerLabel_2.sortingOrder = 4;
					layerCounter1 = GameObject.Find("LayerCounter_1").GetComponent<SpriteRenderer>();
					layerCounter2 = GameObject.Find("LayerCounter_2").GetComponent<SpriteRenderer>();
		
					//DEBUG
					glow1 = GameObject.Find("Glow1").GetComponent<SpriteRenderer>();
					glow2 = GameObject.Find("Glow2").GetComponent<SpriteRenderer>();
					glow1.enabled = false;
					glow2.enabled = false;

		HOFController.instance.SendInfo(new HOFInfo.HOFMiniGameInfo(HOFInfo.HOFMiniGameInfo.Target.Plays));

		GameController.Instance.AudioController.ResumeMusic();
        PanelsController.Instance.MiniGameUI.RefreshHUDButton(true);

					if (GameController.Instance.GetSaveDataContainer().playerSaveData.miniGameFirstRun) {
							gameState = GameState.Introduction;
							// The info panel sits on the stack over the interface until its OK.
							PanelsController.Instance.OpenPanel(infoPanel.GetComponent<Panel>(), true);
							GPHighlightDefault();
					} else {
							gameState = GameState.Menu;
					}
			
					// The song lookup is delayed by one frame's duration. Update reads song only
					// after the first press.
					Invoke("InitActiveSong", Time.deltaTime);
			}
			
			
			/// <summary>
			/// Maps the remaining time to scale. With 0.375 seconds left, t is 0.5 and the scale is
			/// 0.625.
			/// </summary>
			void ScaleGuitar() {
					if (scaleCounter > 0) {
							scaleCounter -= Time.deltaTime;
							if (scaleCounter < 0) {
									scaleCounter = 0.0f;
							}
							guitar.transform.localScale = Vector3.Lerp(Vector3.one * scaledFrom, Vector3.one, 1f - (scaleCounter / scaleTime));
					}
			}
			
			#endregion

			#region Update

			void Update() {

					//if game is not blocked
					if (!blockInput && scaleCounter <= 0) {

							targetPosition = new Vector2(neon.transform.position.x + neonRange, neon.transform.position.x - neonRange);

				if(waitForInput){
									// The press counts only with fewer than two panels on the
									// stack, so an open panel above the mini-game UI blocks the
									// start.
									if(InputController.JumpButtonDown() && PanelsController.Instance.PanelStack.Count < 2){

										//Waiting for the player to press play to start the game
											StartPatternMusic();
											delay = Time.time;
											waitForInput = false;
											PanelsController.Instance.MiniGameUI.RefreshHUDButton(true);
											PanelsController.Instance.MiniGameUI.SetCoinCounter(false);
											PanelsController.Instance.MiniGameUI.DisableInfo();
											// Puts the spawn clock 10 seconds ahead so no timer
											// fires before the song is detected and the clock is
											// reset.
											substractionTime = Time.time + 10f;
									}
							else{
									return;
								}
							}



							if(!waitForInput && !GetGameStarted()){
									//For consecutive level starts once song has started
									if(song.GetTimeSamples() > 0 || song.GetVolume() <= 0.005f){
											delay = Mathf.Abs(delay - Time.time);
											substractionTime = Time.time;
									// Coins placed early by UpdateCoinSpawnTime wait until now to
									// move, so they stay in step with the song.
									foreach(MiniGameCoin coin in coinQueue){
											coin.StartMoving();
									}
									gameState = GameState.Game;
									gameStarted = true;
								}

				}



				CheckCoins();
			BendStrings();

				//Spawn after timer change, or first time
				if (((Time.time - substractionTime) > timer) && coinCounter < maxCoins && (!gameOver)) {
						coinCounter ++;

						// On the last coin, coinCounter reaches maxCoins and there is no next
						// entry to read.
						if(coinCounter < maxCoins){
								timer = spawnTimes[coinCounter];
						}

				SpawnCoin(defaultCoinPosition, true);
			}

			}


	}



			/// <summary>
			/// Runs after Update, so scale and shake override other position changes made this
			/// frame.
			/// </summary>
			void LateUpdate() {
					ScaleGuitar ();
					GuitarShake();
			}

			#endregion

			#region Neon

			//This sets up info for how to space coins from the start.
			void UpdateCoinSpawnTime(){

					//Substract coinTravelTime to tweak fade in
					for (int i = 0; i < spawnTimes.Count; i++) {
							// With a travel time of 1.2, a time of 0.5 becomes -0.7, meaning that
							// coin should already be on its way.
							spawnTimes[i] -= coinTravelTime;
					}

					coinCounter = -1;
					index = 0;
					// Places each coin with a negative shifted time part way along its path. At
					// -0.6 with a travel time of 1.2, the coin sits halfway between the spawn x
					// and the neon. The loop ends at the first non-negative entry, so at least one
					// entry must stay non-negative after the shift.
					while(coinCounter == -1){
							if(spawnTimes[index] >= 0){
									coinCounter = index;
									break;
							}

							float newX = (defaultCoinPosition.x - neon.transform.localPosition.x) * (Mathf.Abs(spawnTimes[index])/coinTravelTime);
							SpawnCoin(defaultCoinPosition - Vector3.right * newX, false);
							index++;
					}

					//Set Timer and data
					substractionTime = Time.time;
					// Spawning by timer resumes from the first coin not placed early.
					timer = spawnTimes [coinCounter];
					maxCoins = spawnTimes.Count;
					//Setup to fade in to value
					usedCoinCounter = coinCounter;
			}

			#endregion

			#region Strings

		//Bends the strings one after another after a stroke
		void BendStrings() {
				// The counter runs from 0.2 down to 0. After a 0.05 pause, string 0 bends below
				// 0.15, string 1 below 0.125, and so on to string 5 below 0.025. At most one
				// string starts per frame.
				if (stringBendCounter > 0) {
						stringBendCounter -= Time.deltaTime;
						if (stringBendCounter < 0) {
								stringBendCounter = 0.0f;
						}
				} else {
						return;
				}

				if (stringBendCounter < stringBendTime - stringBendYield && stringIndex < strings.Length) {
						float bendStep = (stringBendTime - stringBendYield) / 6f;
						if (stringBendCounter < stringBendTime - stringBendYield - bendStep * stringIndex) {
								if (strings[stringIndex] != null) {
										strings[stringIndex].GetComponent<MiniGameString>().StartBend();
								}
								stringIndex++;
						}
				}
		}

	/// <summary>
	/// Only the front coin is checked. A coin that passes the left edge explodes, a press inside
	/// the window collects it, and a press at any other time breaks a string, including when the
	/// queue is empty. Once every coin is spawned and resolved, input is blocked, so Update stops
	/// calling this and GameOver is scheduled only once.
	/// </summary>
	private void CheckCoins() {
		if (coinCounter < maxCoins || coinQueue.Count > 0) {
			MiniGameCoin coin = null;
			if (coinQueue.Count > 0) {
				coin = coinQueue.Peek();
				//Coin passed the target without being collected
				if (coin != null && coin.transform.position.x < targetPosition.y) {
					coin.ExplodeCoin();
					coinQueue.Dequeue();
					usedCoinCounter++;
				}
			}

			// No press counts during the resume countdown.
			if (InputController.JumpButtonDown() && !PanelsController.Instance.CountingDown)
			{
				if (coin != null && coin.transform.position.x < targetPosition.x && coin.transform.position.x > targetPosition.y) {
					neon.GetComponent<MiniGameNeon>().StartPulse();
					// Each hit adds 100 divided by the coin count. With 40 coins that is 2.5, so
					// 20 hits reach the first layer.
					gauge.SetPercentage(gauge.GetPercentage() + 100f / spawnTimes.Count);

					// The first layer turns the queued coins silver. SpawnCoin does the same for
					// new gold coins.
					if (gauge.GetPercentage() >= 50f && layers == 0) {
						layerCounter1.sprite = counterFull;
						glow1.enabled = true;
						layers = 1;
						foreach (MiniGameCoin queuedCoin in coinQueue) {
							queuedCoin.gameObject.GetComponent<SpriteRenderer>().sprite = coinSilver;
						}
					}
					// The threshold sits just under 100 so that summed float steps still reach it.
					if (gauge.GetPercentage() > 99.8f) {
						layerCounter2.sprite = counterFull;
						glow2.enabled = true;
						layers = 2;
					}

					HandStroke();

					// The coin's tag decides which power-up is recorded.
					if(coin.tag == "DoubleCoin"){
						doubleCoinCollected = true;
						PanelsController.Instance.MiniGameUI.Collected(StateSwitcher.PowerUps.DoubleCoin);
					} else if(coin.tag == "Magnet"){
						magnetCollected = true;
						PanelsController.Instance.MiniGameUI.Collected(StateSwitcher.PowerUps.Magnet);
					}

					coin.AbsorbCoin();
					coinQueue.Dequeue();
					usedCoinCounter++;
					IncrementCoins();
				}
				else{
					// A miss breaks a string unless the game has already ended.
					if (gameState != GameState.GameOver) {
						AudioController.Instance.PlaySound(SoundClip.StringBreak);
						AudioController.Instance.PlaySound(SoundClip.CrowdDeath);
						HandStroke();
						BreakString();
					}
				}
			}
		} else if (!gameOver) {
			BlockInput(true);
			Invoke("GameOver", 0.7f);
		}
	}

	/// <summary>
	/// Each hit pays 2 coins once any shield layer is reached, otherwise 1.
	/// </summary>
	public void IncrementCoins() {
		int modifier = 1;
			if (layers > 0) {
				modifier = 2;
			}
			GameController.Instance.IncrementPlayerCoins(modifier);
			PanelsController.Instance.MiniGameUI.coinsLabel.text = GameController.Instance.GetPlayerCoins().ToString();
	}

		//Feedback on player success
		void HandStroke() {
				// Restarts the string-bend sequence from the first string.
				if(!gameOver){
						hand.Stroke();
						stringBendCounter = stringBendTime;
						stringIndex = 0;
				}
		}
		
		//Feedback on players failure: break a string
		private void BreakString() {
				// Each miss removes one coin's share of the gauge. Once the first glow is on, the
				// gauge never drops to 50 or below, so the layer is kept: with 40 coins, 52 would
				// become 49.5, so the cut is skipped.
				float reducedPercentage = gauge.GetPercentage() - (100.0f / maxCoins);
				if((glow1.enabled && reducedPercentage > 50.0f) || !glow1.enabled ){
						gauge.SetPercentage(reducedPercentage);
				}
				// The gauge cut above applies on every miss, but a string breaks at most once per
				// inputOffset.
				if(brokenStringIndex < strings.Length && Time.time > lastFailTime + inputOffset){
						lastFailTime = Time.time;
						animatorLightning.SetTrigger("LightningTrigger");
				GameObject brokenString = Instantiate(brokenStringObj, guitarNeckBegin.transform.position, Quaternion.identity) as GameObject;
						
						Transform currentString = strings[brokenStringIndex].transform;
						// Strings with an index above 2 keep their ending under a pivot, which is
						// flipped below.
						Transform stringEnding = brokenStringIndex > 2 ? currentString.Find("StringEndingPivot/StringEnding") : currentString.Find("StringEnding");
						// The piece is parented to the string first to align it, then moved under
						// the ending's attach point so it follows the ending's animation.
						brokenString.transform.parent = currentString;
						brokenString.transform.localPosition = new Vector3(brokenString.transform.localPosition.x, 0, 0);
						brokenString.transform.localEulerAngles = Vector3.zero;
						stringEnding.GetComponent<Animator>().enabled = true;
						brokenString.transform.parent = stringEnding.GetComponent<MiniGameStringAttachPoint>().attach;
						
						
						if(brokenStringIndex > 2){
							stringEnding.parent.Rotate(new Vector3(0, 180f, 180f)); 
						}
						
						Destroy(currentString.Find("String").gameObject);
						brokenStringIndex ++;
						guitarShake = guitarShakeTime;

					HOFController.instance.SendInfo(new HOFInfo.HOFMiniGameInfo(HOFInfo.HOFMiniGameInfo.Target.StringBreak));
					//All strings broken
					if(brokenStringIndex == strings.Length){
							BlockInput(true);

							//Destroy all coins upon gameover
							var coins = FindObjectsOfType(typeof(MiniGameCoin));

							foreach(MiniGameCoin coin in coins){
									Destroy(coin.gameObject);
							}
							Invoke("GameOver", 0.7f);
					}
			}
		}
	
		#endregion
		#region Spawning

		//Create the falling coins 
		void SpawnCoin(Vector3 pos, bool startMoving) {

		GameObject coin;
					// The integer Random.Range excludes its maximum. At a gauge of 25, the double
					// coin has about a half chance on each spawn. The magnet needs the gauge above
					// a draw from 50 to 99, so it can appear only above 50.
					if(!doubleCoindSpawned && (gauge.GetPercentage() > Random.Range(0,50))){
            coin = Instantiate(doubleCoinObj, Vector3.zero, Quaternion.identity) as GameObject;
            doubleCoindSpawned = true;
					} else if(!magnetSpawned && gauge.GetPercentage() > Random.Range(50,100)){
            coin = Instantiate(magnetObj, Vector3.zero, Quaternion.identity) as GameObject;
            magnetSpawned = true;
					} else{
            coin = Instantiate(coinObj, Vector3.zero, Quaternion.identity) as GameObject;
          }
		
			MiniGameCoin coinScript = coin.GetComponent<MiniGameCoin>();
			coinScript.SetSpeed(movementSpeed);

		//Once a shield layer is reached, coins become silver
		if(layers > 0 && coin.transform.GetComponent<SpriteRenderer>().sprite == coinGold){
			coin.GetComponent<SpriteRenderer>().sprite = coinSilver;
		}

		// Queue order is spawn order, which CheckCoins relies on when it tests only the front
		// coin.
		coinQueue.Enqueue(coinScript);

		coin.transform.parent = guitar.transform;
		coin.transform.localPosition = pos;
		if(startMoving){
			coinScript.StartMoving();
		}


		latestCoin = coin;
	}

		#endregion
		#region Guitar

		/// <summary>
		/// After the timer ends, the guitar eases back toward its rest position. Once it is within
		/// 0.1, the counter is set to -1 to stop the easing until the next break.
		/// </summary>
		void GuitarShake() {

				if (guitarShake > 0) {
						guitarShake -= Time.deltaTime;
						guitar.transform.localPosition += new Vector3(Random.value * guitarShakeIntensity, Random.value * guitarShakeIntensity, 0);
						if (guitarShake < 0) {
								guitarShake = 0;
						}
				} else if (guitarShake != -1) {
						guitar.transform.localPosition = Vector3.Lerp(guitar.transform.localPosition, guitarDefaultPosition, Time.deltaTime);
						
						if (Vector3.Distance(guitar.transform.localPosition, guitarDefaultPosition) < 0.1f) {
								guitarShake = -1;
						}
				}


		}

		/// <summary>
		/// Each call raises the tween's target angle by guitarRotationIntensity, clamped to 0 to
		/// 12, and gives it a randomised duration.
		/// </summary>
		void GuitarRotation() {
				rotationTween.enabled = true;
				float newRot = rotationTween.to.z + guitarRotationIntensity;
				newRot = Mathf.Clamp(newRot, 0f, maxRotation);
				rotationTween.to = new Vector3(0, 0, newRot);
				rotationTween.duration = Random.Range(0.8f, 1.2f) * defaultRotationTime;

				rotationTween.PlayForward();
		}

		public void StopRotation() {
				rotationTween.PlayReverse();
		}
	
		#endregion

		#region MinigameLogic	
	/// <summary>
	/// Background music is paused only when the sound volume is above the near-silent threshold,
	/// mirroring StopPatternMusic.
	/// </summary>
	public void StartPatternMusic(){
		AudioController.Instance.SetBusVolume(AudioBus.MINIGAME_GUITAR, 1.0f);
		AudioController.Instance.SetBusVolume(AudioBus.ATMO, 0f);
		if(AudioController.Instance.GetSoundVolume() > 0.005f){
			AudioController.Instance.PauseMusic();
		}
		AudioController.Instance.PlaySound(patternManager.GetLeadGuitar(), null, 0f, 1f);
	}
	
	public void StopPatternMusic() {
		AudioController.Instance.FadeBusToVolume(AudioBus.MINIGAME_GUITAR, 0.0f, 1.0f, 1.0f);
		AudioController.Instance.SetBusVolume(AudioBus.ATMO, 1.0f);
		if(AudioController.Instance.GetSoundVolume() > 0.005f){
			AudioController.Instance.ResumeMusic();
		}
	}
	
	public void PausePatternMusic() {
		AudioController.Instance.PauseSound(patternManager.GetLeadGuitar());
		MasterAudio.PauseBus(AudioBus.MINIGAME_GUITAR.ToString());
	}
	
	public void ResumePatternMusic() {
		AudioController.Instance.FadeBusToVolume(AudioBus.MINIGAME_GUITAR, AudioController.Instance.GetSoundVolume(), 0.5f, 0f);
		MasterAudio.UnpauseBus(AudioBus.MINIGAME_GUITAR.ToString());
	}
	
	//Reloads the MiniGame scene
	public void StartMiniGame() {
		Application.LoadLevel("MiniGame");
	}
	

	/// <summary>
	/// Time stops only between the song start and game over. Input is blocked in every case.
	/// </summary>
	public void PauseGame() {
			if(GetGameStarted() && !gameOver){ 
				PausePatternMusic();
				Time.timeScale = 0;
			}

			BlockInput(true);
			gameState = GameState.Menu;
	}
	
	/// <summary>
	/// Mid-game resumes go through a three-step countdown, and other cases restore time at once.
	/// The state then follows whether the game started and whether it ended.
	/// </summary>
	public void ContinueGame() {

			if (GetGameStarted() && gameState != GameState.GameOver && !PanelsController.Instance.MiniGameUI.Result.activeInHierarchy) {
					UIEffectsController.Instance.Countdown(3, 0.45f);
			} else {
					Time.timeScale = 1.0f;
			}

			BlockInput(false);
			if(GetGameStarted()){
				if(gameOver){
					gameState = GameState.GameOver;
				}
				else{
					gameState = GameState.Game;
				}
			}
			else{
					gameState = GameState.Menu;
			}
	}
	
	/// <summary>
	/// Cancels any other pending GameOver call, since both the end of the coins and the last broken
	/// string schedule one. The crowd sounds and tracked shield event depend on the number of
	/// layers reached.
	/// </summary>
	public void GameOver() {


			CancelInvoke ("GameOver");
			gameState = GameState.GameOver;

			float cheerDelay = gauge.GetPercentage();

			StopPatternMusic(); 
			StartCoroutine(GameController.Instance.AudioController.PlaySoundDelayed(SoundClip.CrowdAtmo, 0, MiniGameController.scaleTime));

			if (this.layers == 1) {
					StartCoroutine(GameController.Instance.AudioController.PlaySoundDelayed(SoundClip.CrowdCheer, 0, cheerDelay));
					GameController.Instance.TrackEvent ("MINIGAME", "SHIELD", "1");
					
			} else if (this.layers == 2) {
					StartCoroutine(GameController.Instance.AudioController.PlaySoundDelayed(SoundClip.CrowdCheer, 0, cheerDelay));
					GameController.Instance.TrackEvent ("MINIGAME", "SHIELD", "2");
			} else {
				GameController.Instance.TrackEvent ("MINIGAME", "SHIELD", "0");
			}

			// Hands the shield layers and collected power-ups to GameController before the result
			// panel shows.
			GameController.Instance.SetMiniGamePowerUps(layers, magnetCollected, doubleCoinCollected);

			PanelsController.Instance.MiniGameUI.ShowResult(this.layers);
			gameOver = true;
	}

	/// <summary>
	/// Time is restored before loading the game room.
	/// </summary>
	public void QuitMiniGame() {
			GameController.Instance.miniGameCompleted = true;
			GameController.Instance.lastScene = GameController.Scenes.MiniGame;
			GameController.Instance.PopTrackedView();
			// Quitting from the pause sets the stopped clock running again.
			Time.timeScale = 1.0f;

			GameController.Instance.LoadGameRoom();
	}
	
	public bool IsGameOver() {
		return gameOver;
	}
	
		#endregion

		#region Buttons
	//Info panel OK button
	public void Button_InfoOK() {
			// Acts only while input is blocked, so repeated clicks do nothing.
			if (blockInput) {
		    // play a sound, this does not fit into the standard on-clicked
				GameController.Instance.AudioController.PlaySound(SoundClip.ButtonClick);
				blockInput = false; //NOTE must be set prior to PanelsController call
				GameController.Instance.GetSaveDataContainer().playerSaveData.miniGameFirstRun = false;
				PanelsController.Instance.ClosePanel(infoPanel.GetComponent<Panel>());
			}
		}

		public void Button_Quit() {
	    // play a sound, this does not fit into the standard on-clicked
			GameController.Instance.AudioController.PlaySound(SoundClip.ButtonClick);
			QuitMiniGame();
		}

		#endregion

	//NGUI will not highlight elements on initialization, so we have to do it this way
	public void GPHighlightDefault() {
			// Selects the info panel's default element only during the first-run introduction.
			if(blockInput){
			infoPanel.GetComponent<Panel_Infotext>().GPSelectDefaultElement();
			}
		}

		#region Utility
	/// <summary>
	/// The list is replaced by the pattern manager's list, which UpdateCoinSpawnTime then shifts.
	/// </summary>
	void SetSpawnTimes(){
		spawnTimes.Clear();
		spawnTimes = patternManager.GetSpawnTimes();
	}

	public void BlockInput(bool state) {
		blockInput = state;
	}

	public bool GetGameStarted() {
			return gameStarted;
	}

	public float GetPercentage() {
			return this.gauge.GetPercentage();
	}

	/// <summary>
	/// Finds the MasterAudio child named after the lead guitar sound. Update checks its sample
	/// position to detect the start of the song.
	/// </summary>
	private void InitActiveSong() {
		CancelInvoke("InitActiveSong");
				song = MasterAudio.Instance.transform.FindChild(AudioHelper.GetSound(patternManager.GetLeadGuitar()))
								.GetComponentInChildren<SoundGroupVariation>();
			}
			#endregion
}
