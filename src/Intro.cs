/*
 * Plays the title intro: the player sprite runs across the screen under a bobbing speech bubble.
 * The game scene loads when the run ends, on a tap, or on the back button. DoIntro drives the run,
 * and the startingGame flag lets only the first of the three triggers start the StartGame
 * coroutine. StartGame fades out, loads the Main scene and pops the back handler pushed in Start.
 */
using UnityEngine;
using System.Collections;
using Com.LuisPedroFonseca.ProCamera2D;

public class Intro : MonoBehaviour
{
    public tk2dSprite player;
    public tk2dSprite king;

    public GameObject bubble;
	public float bobSpeed = 1;
	public float exaggerateMovement = 1f;

    /// <summary>
    /// The run goes from x = -350 to x = +350 in local space.
    /// </summary>
    float offscreen = 350;

    bool tapPressed = false;
    bool startingGame = false;

    private float smoothTime = 0;
    private Vector3 velocity = Vector3.zero;
    public tk2dSpriteAnimator playerAnimator;
    public tk2dSpriteAnimator kingAnimator;

	private Vector3 basePosition = new Vector3(20, 48, 0);
    void Start()
    {
        StopCoroutine("DoIntro");
        StartCoroutine("DoIntro");

        NoodleBackHandler.backHandlerInstance.PushToBackStack(backStart);
    }

    void backStart()
    {
        if (startingGame)
        {
            return;
        }

        startingGame = true;

        StopCoroutine("StartGame");
        StartCoroutine("StartGame");
    }

    void Update()
    {
        playerAnimator.Play("intro_player");
        kingAnimator.Play("intro_king");

        HandleBubble();
        HandleTapToStart();
    }

    public void HandleBubble()
    {
        // The bubble bobs around (20, 48) by up to exaggerateMovement units, with a period of 2π /
        // bobSpeed seconds.
        Vector3 finalPosition = basePosition + new Vector3(0, Mathf.Sin(Time.time * bobSpeed) * exaggerateMovement, 0);
        bubble.transform.localPosition = Vector3.SmoothDamp(bubble.transform.localPosition, finalPosition, ref velocity, smoothTime);
    }

    public void HandleTapToStart()
    {
        if (startingGame)
        {
            return;
        }

        // A start needs a press and then a release, so a touch held in from before is ignored
        // until it is released.
        if (Input.GetMouseButton(0) && !tapPressed)
        {
            tapPressed = true;
        }

        if (Input.GetMouseButtonUp(0) && tapPressed)
        {
            tapPressed = false;

            startingGame = true;

            StopCoroutine("StartGame");
            StartCoroutine("StartGame");
        }
    }

    IEnumerator DoIntro()
    {
        AudioManager.Instance.PlayMusic("menu");

        playerAnimator.PlayFrom("intro_player", 0);
        kingAnimator.PlayFrom("intro_king", 0);

        //Move player to the side of the screen
        player.transform.localPosition = new Vector3(-offscreen, player.transform.localPosition.y, 0f);

        yield return null;

        TransitionScript.Instance.FadeIn();
        yield return new WaitForSeconds(TransitionScript.Instance.FadeTime);

        //tween player running offscreen
        float runTime = 7f;

        yield return new WaitForSeconds(0.25f);
        // The tween starts 0.25 seconds after the fade-in and lasts runTime. DoIntro then waits
        // the same 7 seconds before starting the game automatically.
        LeanTween.moveLocalX(player.gameObject, offscreen, runTime);

        yield return new WaitForSeconds(runTime);

        if (!startingGame)
        {
            startingGame = true;

            StopCoroutine("StartGame");
            StartCoroutine("StartGame");
        }

        yield return null;
    }

    IEnumerator StartGame()
    {
        TransitionScript.Instance.FadeOut();
        yield return new WaitForSeconds(TransitionScript.Instance.FadeTime);

        Application.LoadLevel("Main");
        NoodleBackHandler.backHandlerInstance.PopStack();

        yield return null;
    }

}
