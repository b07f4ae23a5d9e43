/*
 * A touch-driven sprite button. Touch callbacks inherited from InputBase track focus and swap
 * between pressed and released sprites. A release inside the collider plays the click sound and
 * dispatches on the type field to audio toggles, scene transitions, pause, restart or rating
 * actions. Radio buttons also show an enabled or disabled look, seeded in Init from
 * AudioController settings and refreshed after each toggle. Awake caches the renderer that every
 * sprite change uses, so it must run before Init.
 */
using UnityEngine;

public class ButtonController : InputBase {
    
    public enum Button {
        Sounds,
        Music,
        Play,
        Settings,
        Pause,
        Resume,
        Menu,
        Restart,
		RestartWin,
        Purchase,
        LangButton,
        RateNow,
        RateLater,
        RestartLevel
    }
    
public Button type;
	/// <summary>
	/// Index 0 is the released look and 1 the pressed look. Radio buttons also use 2 and 3 for
	/// released and pressed while disabled, so they need at least four entries and other buttons at
	/// least two.
	/// </summary>
	public Sprite[] sprites;
	public bool radio = false;
	public AudioClip click_sound;
    
	private SpriteRenderer button_renderer;
	public  bool is_enabled = true;
	
	// Use this for initialization
	void Awake() 
	{
		button_renderer = gameObject.GetComponent<SpriteRenderer>();
	}	
	
	// Use this for initialization
	void Start () 
	{
		Init();
	}
    	
	public void Init() 
	{
		// Only the Music and Sounds types read a stored setting; any other radio button keeps
		// is_enabled as set on the component.
		if( radio )
		{
			if( type == Button.Music )
			{
				SwitchRadio( AudioController.IsMusicEnabled() );
			}
			else if( type == Button.Sounds )
			{
				SwitchRadio( AudioController.IsSoundsEnabled() );
			}
		}
		ButtonUp();
	}
	
	public void SetButtonState( bool enable )
	{
		// Unlike SwitchRadio, this redraws at once, because it is called after a toggle rather
		// than from Init, which redraws itself.
		is_enabled = enable;
		ButtonUp();
	}
	
	private void SwitchRadio( bool enable )
	{
		is_enabled = enable;
	}
	
	public void SoundsButton() 
	{
		AudioController.EnableSounds( !AudioController.IsSoundsEnabled() );
		// The setting is read back after toggling, so the sprite shows what AudioController holds
		// rather than the assumed new value.
		SetButtonState( AudioController.IsSoundsEnabled() );
	}
	
	public void MusicButton() 
	{
		AudioController.EnableMusic( !AudioController.IsMusicEnabled() );
		SetButtonState( AudioController.IsMusicEnabled() );
	}
	
	public void PlayButton() 
	{
		GameManager.Instance.LayoutTransition( GameManager.Scenes.Playground );
	}
	
	public void SettingsButton() 
	{
	}
	public void MenuButton() 
	{
		GameManager.Instance.LayoutTransition( GameManager.Scenes.Menu );
	}
	
	public void PauseButton() 
	{
		// PauseMode flips on each press: pausing hides the extra buttons and shows the fade, and
		// resuming undoes both.
		if( !PlaygroundController.Instance.PauseMode )
		{
			PlaygroundController.Instance.PauseAll(true);
			PlaygroundController.Instance.ShowExtraButtons(false);
			PlaygroundController.Instance.PauseMode = true;
			PlaygroundController.Instance.EnableFadePause(true);
			PlaygroundController.Instance.PauseAllSounds(true);
		}
		else if( PlaygroundController.Instance.PauseMode )
		{
			PlaygroundController.Instance.ShowExtraButtons(true);
			print("pausssssssssseeeeeeeeeeee");
			PlaygroundController.Instance.PauseAll(false);
			PlaygroundController.Instance.PauseAllSounds(false);
			PlaygroundController.Instance.PauseMode = false;
			PlaygroundController.Instance.EnableFadePause(false);
			
		}
	}
	public void LanguageButton() 
	{
        print("LANG");
		GameManager.Instance.LayoutTransition( GameManager.Scenes.LangMenu );
	}
	
	public void ResumeButton() 
	{
	}
	
	public void RestartButton() 
	{
		PlaygroundController.Instance.RestartLevel();
		// Unlike the RestartLevel type, this also zeroes the score and rewrites the label, giving
		// "SCORE:0".
		PlaygroundController.Instance.Score = 0;
		PlaygroundController.Instance.ScoreT.text = "SCORE:"+PlaygroundController.Instance.Score.ToString();
	}
	public void RestartLevel() 
	{
		PlaygroundController.Instance.RestartLevel();
	}
	public void RestartButtonWin() 
	{
		PlaygroundController.Instance.RestartLevelWin();
	}
	
	public void RateNowButton() 
	{
		RateMeDialog.Instance.RateNow();
	}
	public void RateLaterButton() 
	{
		RateMeDialog.Instance.RateLater();
	}
	
	public void PurchaseButton() 
	{
	}
	
	public void OnButtonPress() 
	{
		if ( click_sound != null )
			AudioController.PlaySound( click_sound );
		else
			print("WARNING: Click sound is not attached to button '"+gameObject.name+"'");
		
		// Settings, Resume and Purchase have empty handlers, so for them a press only plays the
		// click.
		switch( type )
		{
			case Button.Sounds: 
				SoundsButton();
				break;
			case Button.Music: 
				MusicButton();
				break;
			case Button.Play: 
				PlayButton();
				break;
			case Button.Settings: 
				SettingsButton();
				break;
			case Button.Menu: 
				MenuButton();
				break;
			case Button.Pause: 
				PauseButton();
				break;
			case Button.Resume: 
				ResumeButton();
				break;
			case Button.Restart: 
				RestartButton();
				break;
			case Button.RestartWin: 
				RestartButtonWin();
				break;
			case Button.LangButton: 
				LanguageButton();
				break;
			case Button.RateNow: 
				RateNowButton();
				break;
			case Button.RateLater: 
				RateLaterButton();
				break;
			case Button.Purchase: 
				PurchaseButton();
				break;
			case Button.RestartLevel: 
				RestartLevel();
				break;
		}
	}
	
	public void ButtonDown() 
	{
		if( radio )
		{
			// For example, a disabled radio button held down shows sprites[3].
			button_renderer.sprite = is_enabled ? sprites[1] : sprites[3]; 
		}
		else
		{
			button_renderer.sprite = sprites[1];
		}
	}
	
	public void ButtonUp() 
	{
		if( radio )
		{
			button_renderer.sprite = is_enabled ? sprites[0] : sprites[2];
		}
		else
		{
			button_renderer.sprite = sprites[0];
		}
	}
	
	public override bool OnTouchDown( Vector2 point ) 
	{
		// Registering focus with InputManager keeps move and up events coming here even after the
		// finger leaves the collider.
		focus = true;
		InputManager.Instance.SetFocus( GetComponent<InputBase>() );
		ButtonDown();
		return true;
	}
	
	public override bool OnTouchUp( Vector2 point ) 
	{
		if ( focus )
		{
			focus = false;
			InputManager.Instance.RemoveFocus( GetComponent<InputBase>() );
			ButtonUp();
			
			// Dragging off before release cancels the action while still restoring the released
			// look.
			if( this.gameObject.collider2D.OverlapPoint( point ) )
			{
				OnButtonPress();
			}
		}
		
		return true;
	}
	
	public override bool OnTouchMove( Vector2 point ) 
	{
		if ( focus )
		{
			if( this.gameObject.collider2D.OverlapPoint( point ) )
			{
				// While held, sliding out and back in toggles the pressed look without firing
				// anything.
				ButtonDown();
			}
			else
			{
				ButtonUp();
			}
		}
		return true;
	}
	
	public override bool OnTouchExit( Vector2 point ) 
	{	
		// Clearing focus here means a later touch-up neither redraws nor fires the action.
		focus = false;
		ButtonUp();
		return true;
	}
	
}
