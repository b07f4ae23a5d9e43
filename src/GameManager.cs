/*
 * Switches between the game's screens. Start initialises adverts, hides every screen and opens the
 * splash. LayoutTransition releases and hides the current screen, then shows and inits the new
 * one, asking for a rating when the menu opens after the playground. Update drives the current
 * screen's Process.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
	public static GameManager Instance;

	public enum Scenes
	{
		Splash,
		Menu,
		Playground,
		LangMenu
	}

	public BaseController splash, menu, playground, langMenu;

	public Scenes CurrentScene;

	private BaseController current;

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		ManagerGoogle.Instance.Init();

		splash.self.SetActive(false);
		menu.self.SetActive(false);
		playground.self.SetActive(false);
		langMenu.self.SetActive(false);

		LayoutTransition(Scenes.Splash);
	}

	BaseController GetController(Scenes scene)
	{
		BaseController[] controllers = { splash, menu, playground, langMenu };
		return controllers[(int)scene];
	}

	public void LayoutTransition(Scenes scene)
	{
		BaseController previous = current;
		if (previous != null)
		{
			previous.Release();
			previous.self.SetActive(false);
		}

		current = GetController(scene);
		CurrentScene = scene;
		current.self.SetActive(true);
		current.Init();

		if (scene == Scenes.Menu && previous == playground)
		{
			RateMeDialog.Instance.AskRate();
		}
	}

	void Update()
	{
		current.Process();
	}
}
