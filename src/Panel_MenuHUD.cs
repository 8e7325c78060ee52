/*
 * Runs the menu heads-up display: coin and heart counters, an optional star counter, the localized
 * title, and the options, play, backstage, back and in-app buttons. Other panels call SetMenuHud
 * to choose which parts show. That call also refreshes the coin label and replays the opening
 * tweens when the title text changes. Coins earned in a run are animated onto the label.
 * UpdateCoinLabel or StartCounting set oldCoinValue, counter and countUp, and then Update calls
 * CountCoins each frame until FinishCounting snaps the label to the total and notifies the waiting
 * Score or GameOver panel. The coin label is parsed back with int.Parse, so its text must always
 * be a plain integer.
 */
using UnityEngine;
using galrerel;
using System;


public class Panel_MenuHUD : Panel
{
	#region Variables

	/// <summary>
	/// Label showing the coin total. Its text is read back as the previous value when the count
	/// changes.
	/// </summary>
	public UILabel coinCounterLabel;
	/// <summary>
	/// When this isn't assigned, GetReferences finds it and both labels by child name. Its
	/// normalSprite also marks which of the two layouts SwitchCoinLabel last applied.
	/// </summary>
	public UIButton coinCounterSprite;

	public UILabel heartCounterLabel;

	[SerializeField]
    private RenderTexture texture;

	[SerializeField]
	private GameObject Optionsbutton;
	[SerializeField]
	private GameObject Title;
	[SerializeField]
	private GameObject Line;
	[SerializeField]
	private GameObject Playbutton;
	[SerializeField]
	private GameObject BackstageButton;
	[SerializeField]
	private GameObject Backbutton;
	[SerializeField]
	private GameObject StarCounter;
	/// <summary>
	/// SetMenuHud disables this while the in-app panel is the last entry on the panel stack.
	/// </summary>
	[SerializeField]
	private UIButton InappButton;
	[SerializeField]
	private UILabel TitleText;



	/// <summary>
	/// SetWholeScreenButton shows this button, and pressing it hides it again before starting play.
	/// </summary>
	[SerializeField]
	public UIButton WholeScreenButton;



	/// <summary>
	/// UpdateCoinLabel plays the Add pair when the shown total rises and the Substract pair when it
	/// falls. The Count pair runs during a count-up, and FinishCounting disables it.
	/// </summary>
	[SerializeField]
	private UITweener CoinsAdd_Color;
	[SerializeField]
	private UITweener CoinsSubstract_Color;
	[SerializeField]
	private UITweener CoinsCount_Color;

	[SerializeField]
	private UITweener CoinsAdd_Scale;
	[SerializeField]
	private UITweener CoinsSubstract_Scale;
	[SerializeField]
	private UITweener CoinsCount_Scale;

	[SerializeField]
	private UITweener Backstage_CanBuy;

	/// <summary>
	/// UpdateBuyableCounter passes a coin value to this counter: the animated value while counting,
	/// otherwise -1.
	/// </summary>
	[SerializeField]
	private ShowBuyableCount backstageCounter;

	[SerializeField]
	private UITweener HeartAdd_Scale;

	/// <summary>
	/// Set once the coin change after a run has been handled, so no second count-up starts. Awake
	/// and ResetLastRunCheck clear it.
	/// </summary>
	public bool checkedForMoneyChangeAfterRun;

	/// <summary>
	/// Duration of the count-up in seconds. StartCounting overwrites it with 0.85.
	/// </summary>
	public float time = 2.0f;
	public bool countUp;
	/// <summary>
	/// Seconds elapsed in the count-up. UpdateCoinLabel starts it at 0.5, which skips the first
	/// part of the interpolation.
	/// </summary>
	private float counter;

	/// <summary>
	/// Start value of the count-up. CountCoins interpolates from it to the player's current coin
	/// total.
	/// </summary>
	public float oldCoinValue;
	public float countUpDuration;

	#endregion

	#region UnityMethodOverrides

	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void Awake()
	{
		this.InitFontSwitcher();
		this.GetReferences();

        // Shows the total minus the coins earned in the current run, so those coins can later be
        // counted up onto the label. Example: a total of 500 with 40 earned in the run shows 460.
        this.coinCounterLabel.text = ( GameController.Instance.GetPlayerCoins() - GameController.Instance.GetPlayerGameCoins()).ToString();
		this.heartCounterLabel.text = GameController.Instance.GetHearts().ToString();
		  
		this.checkedForMoneyChangeAfterRun = false;

		// Only in the menu scene is the pending run total counted up right away.
		if ( GameController.Instance.sceneLoaded == GameController.Scenes.Menu )
		{
			this.CheckForMoneyChangeAfterRun();
		}
	}

	/// <summary>
	/// Gets the references.
	/// </summary>
	private void GetReferences()
	{
		// The lookup runs only when the button wasn't set in the inspector. It then also
		// overwrites both label references, and it expects these child names to exist.
		if ( !this.coinCounterSprite )
		{
			this.coinCounterSprite = this.transform.Find( "HUD_Coin Counter" ).GetComponent<UIButton>();
			this.heartCounterLabel = this.coinCounterSprite.transform.Find( "Label_Heart" ).GetComponent<UILabel>();

			this.coinCounterLabel = this.coinCounterSprite.transform.Find( "Label" ).GetComponent<UILabel>();
		}
	}
	private void Update()
	{
		// Nothing runs per frame unless a count-up is in progress.
		if ( !this.countUp )
		{
			return;
		}

		this.CountCoins();
	}

	#endregion

	#region Gamepad Support

	/// <summary>
	/// Called when gamepad navigation leaves the HUD. It unblocks Hall of Fame scrolling if that
	/// panel is on top, then moves the selection to the top panel's last child.
	/// </summary>
	public void GPLeaveMenuHUDPanel()
	{
		if ( PanelsController.Instance.getTopPanel() == PanelsController.Instance.HallOfFame )
		{
			( (Panel_HallOfFame)PanelsController.Instance.HallOfFame ).BlockScrolling( false );
		}

		// Go to last child
		PanelsController.Instance.getTopPanel().SelectLastChildElement();
	}

	/// <summary>
	/// These handlers let the top panel pick which of its buttons gains gamepad focus when leaving
	/// the play or back button in a given direction.
	/// </summary>
	public void GPLeaveMenuHudPlayViaUp()
	{
		PanelsController.Instance.getTopPanel().GPSelectButtonFromPlayUp();
	}

	public void GPLeaveMenuHudPlayViaLeft()
	{
		PanelsController.Instance.getTopPanel().GPSelectButtonFromPlayLeft();
	}

	public void GPLeaveMenuHudBackViaUp()
	{
		// Skip when the Hall of Fame is the top panel
		if ( PanelsController.Instance.getTopPanel() == PanelsController.Instance.HallOfFame )
		{
			return;
		}

		PanelsController.Instance.getTopPanel().GPSelectButtonFromBackUp();
	}

	public void GPLeaveMenuHudBackViaRight()
	{
		PanelsController.Instance.getTopPanel().GPSelectButtonFromBackRight();
	}

	#endregion


	#region Panel Implementation

	/// <summary>
	/// Counts the coins.
	/// </summary>
	private void CountCoins()
	{
		// Runs only while elapsed time is below the duration. FinishCounting sets counter equal to
		// time, so later frames do nothing here.
		if ( this.counter < this.time )
		{
			this.counter += Time.deltaTime;

			if ( this.counter < 0.0f )
			{
				return;
			}
			int newValue = GameController.Instance.GetPlayerCoins();

			// When the duration is reached this frame, the count ends on the exact total instead
			// of an interpolated value.
			if ( this.counter >= this.time )
			{
				this.FinishCounting();
				return;
			}

			// Linear interpolation by the elapsed fraction. Example: old 460, new 500, time 0.85,
			// counter 0.425 gives fraction 0.5 and shows 480.
			int shownCoins = Mathf.RoundToInt( Mathf.Lerp( this.oldCoinValue, newValue, this.counter / this.time ) );

			// The coin sound plays only on frames where the shown number actually changes.
			if ( int.Parse( this.coinCounterLabel.text ) != shownCoins )
			{
				AudioController.Instance.PlaySound( SoundClip.CoinCollect );
			}

			this.coinCounterLabel.text = shownCoins.ToString();

			// In the menu the backstage counter follows the animated value, so it ticks along with
			// the label.
			if ( GameController.Instance.sceneLoaded == GameController.Scenes.Menu )
			{
				this.UpdateBuyableCounter( shownCoins );
			}
		}
	}

	/// <summary>
	/// Ends a count-up. It snaps the label to the current total, stops the count tweens and resets
	/// the label colour. In the game scene it marks the post-run check done and tells whichever
	/// results panel is waiting on coins.
	/// </summary>
	public void FinishCounting()
	{
		this.coinCounterLabel.text = GameController.Instance.GetPlayerCoins().ToString();

		// Setting counter to time and clearing countUp together keep CountCoins from running on
		// later frames.
		this.counter = this.time;
		this.countUp = false;

		if ( this.CoinsCount_Color )
		{
			this.CoinsCount_Color.enabled = false;
		}
		if ( this.CoinsCount_Scale )
		{
			this.CoinsCount_Scale.enabled = false;
		}

		if ( GameController.Instance.sceneLoaded == GameController.Scenes.Menu )
		{
			this.UpdateBuyableCounter();
		}

		this.coinCounterLabel.color = Color.white;

		if ( GameController.Instance.sceneLoaded == GameController.Scenes.Game )
		{

			if ( PanelsController.Instance.Score.gameObject.activeInHierarchy && PanelsController.Instance.Score.scoreState == Panel_Score.ScoreState.CountCoins )
			{
				this.checkedForMoneyChangeAfterRun = true;
				PanelsController.Instance.Score.FinishedCountingCoins();
			}
			else if ( PanelsController.Instance.GameOver.gameObject.activeInHierarchy )
			{
				if ( PanelsController.Instance.GameOver.state == Panel_GameOver.states.Coins || PanelsController.Instance.GameOver.state == Panel_GameOver.states.Skip )
				{
					this.checkedForMoneyChangeAfterRun = true;
					PanelsController.Instance.GameOver.FinishedCounting();
				}
			}
		}
	}

	/// <summary>
	/// Acts only in the menu scene, and only before the post-run change has been handled.
	/// </summary>
	public void CheckForMoneyChangeAfterRun()
	{
		if ( GameController.Instance.sceneLoaded == GameController.Scenes.Menu && !this.checkedForMoneyChangeAfterRun )
		{
			this.UpdateCoinLabel();
		}
	}

	/// <summary>
	/// Turns off every collider that LoadCollider gathers into colliders, so the HUD ignores input.
	/// EnableHud reverses this the same way.
	/// </summary>
	public void DisableHud()
	{
		this.LoadCollider();

		foreach ( Collider c in this.colliders )
		{
			c.enabled = false;
		}
	}

	public void EnableHud()
	{
		this.LoadCollider();

		foreach ( Collider c in this.colliders )
		{
			c.enabled = true;
		}
	}

	/// <summary>
	/// Compares the localized text for the key with the text the title label shows now.
	/// </summary>
	public bool HasTitleChanged( string currentTitle )
	{
		return this.TitleText.text != Language.Get( currentTitle );
	}

	public void SetTitle(string title)
	{
		this.TitleText.text = Language.Get( title );
	}

	/// <summary>
	/// Sets the menu_ HUD.
	/// </summary>
	/// <param name="active">If set to <c>true</c> active.</param>
	/// <param name="title">Title key.</param>
	/// <param name="Options">If set to <c>true</c> options.</param>
	/// <param name="Play">If set to <c>true</c> play.</param>
	/// <param name="backstage">If set to <c>true</c> backstage.</param>
	/// <param name="backbutton">If set to <c>true</c> backbutton.</param>
	public void SetMenuHud( bool active, string title, bool Options, bool Play, bool backstage, bool backbutton, bool disable, bool disableCounter , bool useMissionsButton = false)
	{
		// With an empty panel stack the method returns before changing anything, including
		// activation.
		if ( PanelsController.Instance.PanelStack.Count == 0 )
		{
			return;
		}

		// The last stack entry is treated as the top panel.
		if ( PanelsController.Instance.PanelStack[ PanelsController.Instance.PanelStack.Count - 1 ] == PanelsController.Instance.InApp )
		{
			this.InappButton.enabled = false;
		}
		else
		{
			this.InappButton.enabled = true;
		}

		// In the game scene the options button shows pause sprites when useMissionsButton is set
		// and settings sprites otherwise. SetState reapplies the normal state so the new sprite is
		// used.
		if ( GameController.Instance.sceneLoaded == GameController.Scenes.Game )
		{
			UIButton optionsButtonSprite = this.Optionsbutton.GetComponent<UIButton>();

			if ( useMissionsButton )
			{
				optionsButtonSprite.normalSprite = "spr_ButtonPause01";
				optionsButtonSprite.pressedSprite = "spr_ButtonPausePressed01";

			}
			else
			{
				optionsButtonSprite.normalSprite = "spr_ButtonSettings01";
				optionsButtonSprite.pressedSprite = "spr_ButtonSettingsPressed01";
			}
			optionsButtonSprite.SetState( UIButtonColor.State.Normal , true);
		}

		// Ensure Star Counter is only shown on World Map
		if ( this.StarCounter && GameController.Instance.sceneLoaded != GameController.Scenes.WorldMap )
		{
			this.StarCounter.gameObject.SetActive( false );
		}


		// EnableHud re-enables any colliders that an earlier DisableHud turned off.
		this.gameObject.SetActive( active );

		this.EnableHud();


		// Captured before the title label is rewritten below. The play, backstage and back entry
		// tweens therefore replay only when the title really changes.
		bool changed = HasTitleChanged( title );

		if ( active && GameController.Instance.sceneLoaded == GameController.Scenes.Menu )
		{
			this.UpdateCoinLabel();
		}

		// An empty title key hides both the title and its line.
		this.Line.SetActive( title != string.Empty );
		this.Title.SetActive( title != string.Empty );

		if ( disableCounter )
		{
			if ( this.coinCounterSprite )
			{
				this.coinCounterSprite.gameObject.SetActive( false );
			}
		}
		else
		{

			if ( this.coinCounterSprite )
			{
				this.coinCounterSprite.gameObject.SetActive( true );
			}
		}

		// In the game scene the title and opening tweens are also refreshed when the revive panel
		// is up or the score panel is in its Universal state, even if the text is the same.
		if ( GameController.Instance.sceneLoaded == GameController.Scenes.Game )
		{
			if ( PanelsController.Instance.Revive.gameObject.activeInHierarchy ||
				this.TitleText.text != Language.Get( title ) ||
				( PanelsController.Instance.Score.gameObject.activeInHierarchy && PanelsController.Instance.Score.scoreState == Panel_Score.ScoreState.Universal ) )
			{
				this.TitleText.text = Language.Get( title );
				this.PlayTweens( this.PanelOpeningTweens, true );
			}
		}
		else
		{
			if ( this.TitleText.text != Language.Get( title ) )
			{
				this.TitleText.text = Language.Get( title );
				this.PlayTweens( this.PanelOpeningTweens, true );
			}
		}

		if ( this.Optionsbutton != null )
		{
			// On the world map with this panel on top, the counter layout follows the input type.
			// Remote input hides the options button and uses the shop layout; other input uses the
			// standard layout. SwitchCoinLabel toggles, so it is called only when the current
			// sprite doesn't match.
			if ( GameController.Instance.sceneLoaded == GameController.Scenes.WorldMap && PanelsController.Instance.getTopPanel() == this )
			{
				this.GetReferences();

				if ( InputController.currentInput == InputController.InputType.Remote )
				{
					this.Optionsbutton.SetActive( false );

					if ( this.coinCounterSprite.normalSprite != "spr_CounterVinylTotalShop03" )
					{
						this.SwitchCoinLabel();
					}
				}
				else
				{
					this.Optionsbutton.SetActive( Options );

					if ( this.coinCounterSprite.normalSprite != "spr_CounterVinylTotalShopStandard02" )
					{
						this.SwitchCoinLabel();
					}
				}
			}
			else
			{
				this.Optionsbutton.SetActive( Options );
			}
		}

		if ( this.Playbutton != null )
		{
			this.Playbutton.SetActive( Play );

			if ( Play && changed )
			{
				this.Playbutton.GetComponent<UITweener>().ResetToBeginning();
				this.Playbutton.GetComponent<UITweener>().PlayForward();
			}
		}

		if ( this.BackstageButton != null )
		{
			this.BackstageButton.SetActive( backstage );

			if ( backstage && changed )
			{
				this.BackstageButton.GetComponent<UITweener>().ResetToBeginning();
				this.BackstageButton.GetComponent<UITweener>().PlayForward();
			}
		}

		this.Backbutton.SetActive( backbutton );

		if ( backbutton && changed )
		{
			this.Backbutton.GetComponent<UITweener>().ResetToBeginning();
			this.Backbutton.GetComponent<UITweener>().PlayForward();
		}

		if ( this.WholeScreenButton != null )
		{
			if ( GameController.Instance.sceneLoaded == GameController.Scenes.Game || GameController.Instance.sceneLoaded == GameController.Scenes.MiniGame )
			{
				this.WholeScreenButton.gameObject.SetActive( false );
			}
			else
			{
				this.WholeScreenButton.gameObject.SetActive( false );
			}
		}
		// Runs on every call. AdjustMenu returns at once unless GameController asks for the
		// adjusted menu.
		AdjustMenu();
	}

	/// <summary>
	/// Sets the scale tweens' end value to 0.875 for the coin counter, title, options and back
	/// button, and sets the title font size and the counter's left anchor. It expects those child
	/// names to exist.
	/// </summary>
	private void AdjustMenu()
	{
		if ( !GameController.Instance.UseAdjustedMenu() )
			return;

		float scale = 0.875f;

		if ( coinCounterSprite )
		{
			coinCounterSprite.GetComponent<TweenScale>().to = Vector3.one * scale;

			coinCounterSprite.GetComponent<UISprite>().leftAnchor.absolute_wrapper = -681;
		}

		transform.Find( "HUD_Title" ).GetComponent<TweenScale>().to = Vector3.one * scale;
		transform.Find( "HUD_Title/Label" ).GetComponent<UILabel>().fontSize = 45;

		transform.Find( "HUD_Button_Options" ).GetComponent<TweenScale>().to = Vector3.one * scale;
		transform.Find("HUD_Button_Back").GetComponent<TweenScale>().to = Vector3.one * scale;
	}

	/// <summary>
	/// Sets the options button.
	/// </summary>
	/// <param name="activate">If set to <c>true</c> activate.</param>
	public void SetOptionsButton( bool activate )
	{
		this.Optionsbutton.SetActive( activate );
	}

	/// <summary>
	/// Only the BoxCollider is toggled, so the button stays visible but stops taking clicks.
	/// SetOptionsButton hides it instead.
	/// </summary>
	public void EnableOptionsButton( bool enable )
	{
		this.Optionsbutton.transform.GetComponent<BoxCollider>().enabled = enable;
	}

	public bool OptionsButtonEnabled()
	{
		return this.Optionsbutton.transform.GetComponent<BoxCollider>().enabled;
	}

	public void SetBackButton( bool activate )
	{
		this.Backbutton.gameObject.SetActive( activate );
	}

	public void EnableBackButton( bool enable )
	{
		this.Backbutton.transform.GetComponent<BoxCollider>().enabled = enable;
	}

	public bool BackButtonEnabled()
	{
		return this.Backbutton.transform.GetComponent<BoxCollider>().enabled;
	}

	private void SetWholeScreenButton()
	{
		this.WholeScreenButton.gameObject.SetActive( true );
	}

	public void Button_WholeScreen()
	{
		this.WholeScreenButton.gameObject.SetActive( false );
		this.Button_Play();
	}

	/// <summary>
	/// The default of -1 is used when there is no animated value to compare. Nothing happens when
	/// no counter is assigned.
	/// </summary>
	public void UpdateBuyableCounter( int comparevalue = -1 )
	{
		if ( this.backstageCounter )
		{
			this.backstageCounter.UpdateCount( comparevalue );
		}
	}

	public void AchievementsButton()
	{
	}

	public void LeaderboardButton()
	{
	}

	/// <summary>
	/// What the panel should do upon opening.
	/// </summary>
	protected override void SDLPanel_OnOpen()
	{
		// Each opening refreshes stars, coins and hearts and re-enables HUD colliders.
		// UpdateCoinLabel may start a post-run count-up here.
		this.UpdateStarLabel();

		this.UpdateCoinLabel();

		this.UpdateHeartLabel();

		this.EnableHud();
	}
	public void PlayOpeningTweens()
	{
		this.PlayTweens( this.PanelOpeningTweens, true );
	}
	/// <summary>
	/// Clearing the flag lets the next UpdateCoinLabel start a count-up for coins from a new run.
	/// </summary>
	public void ResetLastRunCheck()
	{
		this.checkedForMoneyChangeAfterRun = false;
	}

	public void StartCounting(float oldValue)
	{
		// Returns without animating when the label already shows the current total.
		if ( int.Parse(this.coinCounterLabel.text) == GameController.Instance.GetPlayerCoins() )
		{
			return;
		}

		// Restarts the count from oldValue with a fixed 0.85 second duration, starting from zero
		// elapsed.
		this.oldCoinValue = oldValue;
		this.counter = 0.0f;
		this.countUp = true;

		this.time = 0.85f;

		this.CoinsCount_Color.ResetToBeginning();
		this.CoinsCount_Scale.ResetToBeginning();

		this.CoinsCount_Color.PlayForward();
		this.CoinsCount_Scale.PlayForward();
	}

	/// <summary>
	/// The heartbeat sound plays only when silent is false. The heart sound and scale tween both
	/// play only when the number changed.
	/// </summary>
	public void UpdateHeartLabel(bool silent = true)
	{
		if( this.heartCounterLabel )
		{
			string newHeartValue = GameController.Instance.GetHearts().ToString();

			if( this.heartCounterLabel.text != newHeartValue )
			{
				this.heartCounterLabel.text = newHeartValue;

				if( !silent )
				{
					GameController.Instance.AudioController.PlaySound( SoundClip.Heartbeat );
				}
				if( this.HeartAdd_Scale )
				{
					this.HeartAdd_Scale.ResetToBeginning();
					this.HeartAdd_Scale.PlayForward();
				}
			}

			this.heartCounterLabel.text = newHeartValue;
		}		
	}

	private void UpdateStarLabel()
	{
		if ( this.StarCounter == null )
		{
			return;
		}
		// Outside the world map the counter is hidden, but its label is still updated.
		if ( GameController.Instance.sceneLoaded != GameController.Scenes.WorldMap )
		{
			this.StarCounter.gameObject.SetActive( false );
		}
		this.StarCounter.transform.Find( "Label" ).GetComponent<UILabel>().text = GameController.Instance.GetStarCount().ToString();
	}
	public void RefreshCoinLabel()
	{
		this.coinCounterLabel.text = this.coinCounterLabel.text;
		this.heartCounterLabel.text = this.heartCounterLabel.text;
	}

	/// <summary>
	/// Invoke calls UpdateCoinLabel by its name after delayTime seconds, so renaming that method
	/// breaks this call.
	/// </summary>
	public void UpdateCoinLabelDelay( float delayTime )
	{
		Invoke( "UpdateCoinLabel", delayTime );
	}

	/// <summary>
	/// Works out what the label should show. Then it either starts a post-run count-up, or sets the
	/// label directly with the add or subtract tweens.
	/// </summary>
	public void UpdateCoinLabel()
	{
		if ( this.coinCounterLabel )
		{
            // The current label is parsed as the old value. A label reading -1 is later set
            // without tweens.
            int oldCount = int.Parse(this.coinCounterLabel.text);
			int newCount;


			int totalCoins = GameController.Instance.GetPlayerCoins();

			// While a results panel is counting coins or the level score is enabled, the run's
			// coins are held back so they can be counted on. Example: a total of 500 with 40 run
			// coins shows 460. If the total is below the run coins, the total itself is shown.
			if ( GameController.Instance.sceneLoaded == GameController.Scenes.Game )
			{
				if ( PanelsController.Instance.Score.scoreState == Panel_Score.ScoreState.CountCoins 
					|| PanelsController.Instance.GameOver.state == Panel_GameOver.states.Coins 
					|| PanelsController.Instance.GameOver.state == Panel_GameOver.states.Time
					|| PanelsController.Instance.LevelScore.IsEnabled)
				{

					// Count where we stopped
					if ( totalCoins < GameController.Instance.GetPlayerGameCoins() )
						newCount = totalCoins;
					else
						newCount = GameController.Instance.GetPlayerCoins() - GameController.Instance.GetPlayerGameCoins();	// Subtract points earned during game.
				}
				else
					newCount = GameController.Instance.GetPlayerCoins();
			}
			else
				newCount = GameController.Instance.GetPlayerCoins();

			// A count-up already running owns the label, so this call changes nothing.
			if ( this.countUp )
			{
				return;
			}

			if ( !this.checkedForMoneyChangeAfterRun )
			{
				int runCoins = GameController.Instance.GetPlayerGameCoins();

				if ( runCoins > 0 )
				{
					// With run coins pending, the count-up starts from the held-back value with
					// 0.5 seconds already elapsed. The run coins are then reset so a later call
					// doesn't count them again.
					this.oldCoinValue = newCount;
					this.counter = 0.5f;
					this.countUp = true;
					this.countUpDuration = 0.0f;
					
					if ( this.CoinsCount_Color )
					{
						this.CoinsCount_Color.ResetToBeginning();
						this.CoinsCount_Color.PlayForward();
					}
					if ( this.CoinsCount_Scale )
                    {
				        this.CoinsCount_Scale.ResetToBeginning();
						this.CoinsCount_Scale.PlayForward();
					}

					GameController.Instance.ResetPlayerGameCoins();

					return;
				}

				// With no run coins, a results panel in the game scene that is still waiting on
				// coins is told that counting is done.
				this.countUpDuration = 0.0f;
				if ( GameController.Instance.sceneLoaded == GameController.Scenes.Game )
				{
					if ( PanelsController.Instance.Score.gameObject.activeInHierarchy && PanelsController.Instance.Score.scoreState == Panel_Score.ScoreState.CountCoins )
					{
						this.checkedForMoneyChangeAfterRun = true;
						PanelsController.Instance.Score.FinishedCountingCoins();
					}
					else if ( PanelsController.Instance.GameOver.gameObject.activeInHierarchy && PanelsController.Instance.GameOver.state == Panel_GameOver.states.Coins )
					{
						this.checkedForMoneyChangeAfterRun = true;
						PanelsController.Instance.GameOver.FinishedCounting();
					}
				}
			}

			if ( oldCount == -1 )
			{
				this.coinCounterLabel.text = newCount.ToString();
				return;
			}

			// UPDATE LABEL.
			if ( oldCount != newCount )
			{
				// Only CoinsAdd_Color is checked, and the other three tweens are used with it. The
				// sign of the difference picks the pair: above zero uses Add, below zero uses
				// Substract.
				int difference = newCount - oldCount;

				if ( this.CoinsAdd_Color )
				{
					UITweener colorTween;
					UITweener scaleTween;

					if ( difference > 0 )
					{
						colorTween = this.CoinsAdd_Color;
						scaleTween = this.CoinsAdd_Scale;
					}
					else
					{
						colorTween = this.CoinsSubstract_Color;
						scaleTween = this.CoinsSubstract_Scale;
					}

					colorTween.ResetToBeginning();
					scaleTween.ResetToBeginning();

					colorTween.PlayForward();
					scaleTween.PlayForward();
				}

				this.coinCounterLabel.text = newCount.ToString();
			}

			// Update Backstage Buyable Counter.
			this.UpdateBuyableCounter( -1 );
		}
	}

	/// <summary>
	/// Toggles the coin counter between the shop and standard layouts, identified by normalSprite.
	/// It moves the label's parent and sets fixed anchor offsets. This object's BoxCollider is
	/// enabled only in the standard layout.
	/// </summary>
	public void SwitchCoinLabel()
	{
		this.GetReferences();

		BoxCollider coinBox = this.gameObject.GetComponent<BoxCollider>();

		// While the in-app or offers panel is shown, a disabled collider marks the shop layout,
		// and the layout is left as it is.
		if ( PanelsController.Instance.InApp.gameObject.activeInHierarchy || ( PanelsController.Instance.Offers != null && PanelsController.Instance.Offers.gameObject.activeInHierarchy ) )
		{
			if ( coinBox != null && !coinBox.enabled )
			{
			 	return;
			}
		}

		// The layout never changes in the mini game scene.
		if ( GameController.Instance.sceneLoaded == GameController.Scenes.MiniGame )
		{
			return;
		}

		if ( this.coinCounterSprite.normalSprite == "spr_CounterVinylTotalShopStandard02" )
		{
			this.coinCounterSprite.normalSprite = "spr_CounterVinylTotalShop03";

			this.coinCounterLabel.parent.transform.position = new Vector3( 668, this.coinCounterLabel.parent.transform.position.y, this.coinCounterLabel.parent.transform.position.z );
			this.coinCounterLabel.parent.rightAnchor.absolute_secondary = 14;
			this.coinCounterLabel.parent.rightAnchor.absolute = 178;

			if ( coinBox != null )
				coinBox.enabled = false;
		}
		else
		{
			if ( coinBox != null )
				coinBox.enabled = true;


			this.coinCounterSprite.normalSprite = "spr_CounterVinylTotalShopStandard02";

			this.coinCounterLabel.parent.transform.position = new Vector3( 456, this.coinCounterLabel.parent.transform.position.y, this.coinCounterLabel.parent.transform.position.z );
			this.coinCounterLabel.parent.rightAnchor.absolute = -13;
			this.coinCounterLabel.parent.rightAnchor.absolute_secondary = -165;
			this.coinCounterLabel.rightAnchor.absolute_wrapper = -205;
			this.coinCounterLabel.leftAnchor.absolute_wrapper = -491;
			this.heartCounterLabel.rightAnchor.absolute_wrapper = 153;
			this.heartCounterLabel.leftAnchor.absolute_wrapper = 36;
		}

		//re-evaluate who's UP/DOWN/LEFT/RIGHT
		this.RefreshGPInAppButton();
	}

	/// <summary>
	/// Executes after this Panel has closed.
	/// </summary>
	protected override void SDLPanel_OnClose()
	{
		this.gameObject.SetActive( false );
	}

	#endregion

	#region Button Callbacks

	public override void Back()
	{
		// With fewer than two panels on the stack and this panel on top, back opens the quit panel
		// instead of going back.
		if ( PanelsController.Instance.PanelStack.Count < 2 && PanelsController.Instance.getTopPanel() == this )
		{
			PanelsController.Instance.OpenPanel( PanelsController.Instance.QuitPanel, true );
		}
		else
		{
			PanelsController.Instance.TriggerBack();
		}
	}

	public void Button_Back()
	{
		GameController.Instance.AudioController.PlaySound( SoundClip.ButtonClick );
		this.Back();
	}

	public void Button_Play1()
	{
		this.Button_Play();
	}

	public void Button_Play(bool forceGameRoom = false)
	{
		// Presses are ignored during a fade or while the analytics panel is shown.
		if(PanelsController.Instance.IsFading()){
			return;
		}

		if(PanelsController.Instance.Analytics != null && PanelsController.Instance.Analytics.gameObject.activeInHierarchy){
			return;
		}

		GameController.Instance.AudioController.PlaySound( SoundClip.ButtonClick );

		// In the game scene the run starts in place: the menu panels close, the HUD panel opens
		// and the player starts running. In other scenes the game room is loaded.
		if ( GameController.Instance.sceneLoaded == GameController.Scenes.Game )
		{
			PanelsController.Instance.ClosePanel( PanelsController.Instance.MenuHUD );
			PanelsController.Instance.ClosePanel( PanelsController.Instance.MainMenu );

			PanelsController.Instance.OpenPanel( PanelsController.Instance.HudPanel );

			GameController.Instance.Player.GetComponent<PlayerControl_Stage>().StartRunning();
		}
		else
		{
			GameController.Instance.LoadGameRoom();
		}
	}

	public void Button_WorldMap()
	{
		// Records the current scene as lastScene before the world room loads.
		GameController.Instance.lastScene = GameController.Instance.sceneLoaded;

		GameController.Instance.AudioController.PlaySound( SoundClip.ButtonClick );
		
		GameController.Instance.LoadWorldRoom();
	
	}

	public void Button_Options()
	{
		// When the options button is disabled or hidden, the press goes to the HUD panel's own
		// options handler instead.
		if ( !this.Optionsbutton.collider.enabled || !this.Optionsbutton.gameObject.activeInHierarchy )
		{
			if ( PanelsController.Instance.HudPanel != null )
				PanelsController.Instance.HudPanel.Button_Options();

			return;
		}
		
		// Ignore clicks while the introduction or analytics panel is shown.
		if ( PanelsController.Instance.IntroductionPanel && PanelsController.Instance.Analytics )
		{
			if ( PanelsController.Instance.IntroductionPanel.gameObject.activeInHierarchy || PanelsController.Instance.Analytics.gameObject.activeInHierarchy )
			{
				return;
			}
		}

		// Ignore mouse click spam during LevelScore screen.
		if ( PanelsController.Instance.LevelScore && PanelsController.Instance.LevelScore.running )
		{
			return;
		}

		// Ignore mouse click spam during Score screen.
		if ( PanelsController.Instance.Score != null && PanelsController.Instance.Score.isPlaying )
		{
			return;
		}

		if ( PanelsController.Instance.GameOver != null && PanelsController.Instance.GameOver.gameObject.activeInHierarchy && !PanelsController.Instance.GameOver.HasFinished() )
		{
			return;
		}

		if ( PanelsController.Instance.Analytics != null && PanelsController.Instance.Analytics.gameObject.activeInHierarchy )
		{
			return;
		}
		
		// Play sound before opening (or not).
		if ( AudioController.Instance != null )
		{
			GameController.Instance.AudioController.PlaySound( SoundClip.ButtonClick );
		}

		// call screen

		if ( ( PanelsController.Instance.LevelScore && PanelsController.Instance.LevelScore.gameObject.activeInHierarchy && !PanelsController.Instance.InApp.gameObject.activeInHierarchy ) || ( GameController.Instance.sceneLoaded == GameController.Scenes.Game && !GameController.Instance.GetGameStarted() && !PanelsController.Instance.InApp.gameObject.activeInHierarchy ))
		{
			// The pause panel opens on the level score screen, or in the game scene before the run
			// starts, unless the in-app panel is showing. Otherwise the in-menu options open.
			PanelsController.Instance.OpenPanel( PanelsController.Instance.PausePanel );
		}
		else
		{
			PanelsController.Instance.OpenPanel( PanelsController.Instance.OptionsInMenu );
		}

		// In the game scene the main menu is hidden while the newly opened panel is shown.
		if ( GameController.Instance.sceneLoaded == GameController.Scenes.Game && PanelsController.Instance.MainMenu.gameObject.activeInHierarchy )
		{
			PanelsController.Instance.MainMenu.Hide();
		}
	}

	public void Button_Backstage()
	{
		// HUD colliders are turned off before the menu room loads.
		this.DisableHud();
		GameController.Instance.lastScene = GameController.Instance.sceneLoaded;

		
		if ( GameController.Instance.AudioController )
        {
			GameController.Instance.AudioController.PlaySound( SoundClip.ButtonClick );
		}
		
		GameController.Instance.LoadMenuRoom( false );
	}

	public void Button_MiniGame()
	{
		GameController.Instance.lastScene = GameController.Instance.sceneLoaded;
		PanelsController.Instance.FadeToPlayer();
		// Starts a half-second fade to black and fades the ATMO bus to silence over the same time.
		// The room loads one second later, through Invoke by method name.
		PanelsController.Instance.LoadFadeToBlack( 0.5f, true );
		AudioController.Instance.FadeBusToVolume( AudioBus.ATMO, 0f, 0.5f);
		this.Invoke( "LoadMiniGameRoom", 1f );
	}

	private void LoadMiniGameRoom()
	{
		GameController.Instance.LoadMiniGameRoom();
	}

	public void Button_InApp()
	{
		// Return when button is disabled.
		if ( !this.InappButton.collider.enabled || !this.InappButton.gameObject.activeInHierarchy )
		{
			// In the mini game scene a disabled or hidden button doesn't stop the press; the
			// checks below decide.
			if ( GameController.Instance.sceneLoaded != GameController.Scenes.MiniGame )
			{
				return;
			}
		}

        // Return while the mini game is running.
		if ( GameController.Instance.sceneLoaded == GameController.Scenes.MiniGame )
		{
			if ( MiniGameController.Instance.gameState == MiniGameController.GameState.Game )
			{
				return;
			}
				
			PanelsController.Instance.MiniGameUI.RefreshHUDButton( false );
		}

		if ( PanelsController.Instance.LevelScore )
		{
			if (PanelsController.Instance.LevelScore.running)
			{
				return;
			}
            // The level score's time counter is hidden before the shop opens.
            PanelsController.Instance.LevelScore.gameObject.transform.FindChild("Counter_Time").gameObject.SetActive(false);
		}

		// Return while the introduction panel is shown.
		if ( PanelsController.Instance.IntroductionPanel.gameObject.activeInHierarchy )
		{
			return;
		}

		// Return when inapp already is TopPanel.
		if ( PanelsController.Instance.PanelStack[ PanelsController.Instance.PanelStack.Count - 1 ] == PanelsController.Instance.InApp )
		{
			return;
		}

		// Ignore mouse click spam during Score screen.
		if ( PanelsController.Instance.Score != null && PanelsController.Instance.Score.isPlaying )
		{
			return;
		}

		if ( PanelsController.Instance.GameOver != null && PanelsController.Instance.GameOver.gameObject.activeInHierarchy && !PanelsController.Instance.GameOver.HasFinished() )
		{
			return;
		}

		// Disable the HUD.
		this.DisableHud();

		// An open offers panel is closed before the in-app panel opens.
		if ( PanelsController.Instance.Offers && PanelsController.Instance.Offers.gameObject.activeInHierarchy )
		{
			PanelsController.Instance.ClosePanel( PanelsController.Instance.Offers );
		}

		// Play sound before opening (or not).
		if ( GameController.Instance.AudioController )
        {
			GameController.Instance.AudioController.PlaySound( SoundClip.ButtonClick );
		}

		// Open fullscreen.
		PanelsController.Instance.OpenPanel( PanelsController.Instance.InApp );
	}
	#endregion

	#region GamePad
	public GPSelectableElement GetBackButton()
	{
		return Backbutton.GetComponent<GPSelectableElement>();
	}
	/// <summary>
	/// In the standard layout, gamepad RIGHT from the options button leads to the coin counter. In
	/// the shop layout it has no right neighbour.
	/// </summary>
	public void RefreshGPInAppButton()
	{
		//owning button
		if( this.coinCounterSprite.normalSprite == "spr_CounterVinylTotalShopStandard02" )
		{
			this.Optionsbutton.GetComponent<GPSelectableElement>().RIGHT = this.coinCounterSprite.GetComponent<GPSelectableElement>();
		}
		else
		{
			this.Optionsbutton.GetComponent<GPSelectableElement>().RIGHT = null;
		}
	}
	#endregion
}
