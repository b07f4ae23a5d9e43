/*
 * Splash screen controller: Init starts a coroutine that waits two seconds and then asks
 * GameManager to switch to the menu scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SplashController : BaseController
{

    public static BaseController Instance;

    private void Awake()
    {
        Instance = this;
    }

    IEnumerator NextScene()
    {
        yield return new WaitForSeconds(2);
        GameManager.Instance.LayoutTransition(GameManager.Scenes.Menu);
    }

    public override void Init()
    {
        StartCoroutine(NextScene());
    }

}
