/*
 * Fills a row of icon sprites with a random consecutive run of sprite names and reshuffles them
 * every autoChangeTime seconds while enabled. OpenPage opens homepageUrl.
 */
using UnityEngine;
using System.Collections;
using SA.Common.Models;
using SA.Common.Pattern;
using System;


public class MoreGameManager : MonoBehaviour
{
    public UISprite[] gameIcons;
    public string[] gameIconSpriteNames;

    public string homepageUrl = "https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID";

    bool isWindowOpen;
    bool isStarted;

    public float autoChangeTime = 60.0f;

    void Start()
    {
        isStarted = true;
        // Unity calls OnEnable before Start, so the first OnEnable returns early and Start runs it
        // instead. Later enables restart the cycle directly.
        OnEnable();
    }

    void OnEnable()
    {
        if (!isStarted)
            return;

        RandomChoice();

        StartCoroutine(AutoChange());
    }

    void OnDisable()
    {
        // Stops the AutoChange loop; the next OnEnable starts a new one.
        StopAllCoroutines();
    }

    void RandomChoice()
    {
        int startIndex = UnityEngine.Random.Range(0, gameIconSpriteNames.Length);
        for (int a = 0; a < gameIcons.Length; a++)
        {
            // Names wrap around. With 5 names, 3 icons and a start of 3, the icons get names 3, 4
            // and 0. An empty name array makes the modulo throw.
            gameIcons[a].spriteName = gameIconSpriteNames[(startIndex + a) % gameIconSpriteNames.Length];
        }
    }

    public void OpenPage()
    {
        Application.OpenURL(homepageUrl);
    }

    IEnumerator AutoChange()
    {
        while (true)
        {
            yield return new WaitForSeconds(autoChangeTime);
            RandomChoice();
        }
    }

   
}
