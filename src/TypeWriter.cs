/*
 * Shows a briefing before the level. It builds a message from the saved name and
 * GUIManager.levelnum and types it into textComp, one character per letterPause seconds, with an
 * optional click sound, then waits a second and moves on. Moving on, either after typing or
 * through skipbtnn, sets oneb, shows loadingbgg, starts loadingSc to load the Levels scene, and
 * shows an advert. oneb lets that hand-off happen at most once, whichever path reaches it first.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class TypeWriter : MonoBehaviour
{
    public AudioClip typeSound1;
    public string message;
    public Text textComp;
    public bool oneb;
    public GameObject loadingbgg;
    public float letterPause = 0.2f;
    /// <summary>
    /// Static, so it keeps counting across scene loads. Starting at 2 makes the first hand-off take
    /// the even branch, and later ones alternate.
    /// </summary>
    public static int adTurn = 2;

    // Use this for initialization
    void Start()
    {
        oneb = false;
        message = PlayerPrefs.GetString("name1") + " is now accepting level number of " + GUIManager.levelnum + " challenge.Use your best driving skills, park your car at right parking place and then press the Parking Button on left. Parking place is yellow glowish. Dont touch any hurdles or any other vehicles on your path. Otherwise level will be failed.\nSTART NOW.. ";
        textComp.text = string.Empty;
        StartCoroutine(TypeText());
        StartCoroutine(ttt());
    }
    public void skipbtnn()
    {
        if (oneb)
        {
            return;
        }
        oneb = true;
        loadingbgg.SetActive(true);
        StartCoroutine("loadingSc");
        // Even turns show StartApp and odd turns the interstitial, so turn 2 gives StartApp and
        // turn 3 the interstitial.
        if (adTurn % 2 == 0)
        {
            adTurn++;
            AdsManager.Instance.ShowStartApp();
        }
        else
        {
            adTurn++;
            AdsManager.Instance.ShowInterstitial();
        }
    }
    void Update()
    {
    }
    IEnumerator ttt()
    {
        if (oneb == false)
        {
            yield return new WaitForSeconds(6);
        }
    }

    IEnumerator loadingSc()
    {
        int frames = 0;
        // frames runs 0 to 100, about 101 frame waits before loading.
        while (frames <= 100)
        {
            yield return new WaitForSeconds(0);
            frames++;
        }
        // The returned async operation is not awaited; the banner is hidden as soon as the load is
        // requested.
        Application.LoadLevelAsync("Levels");
        AdsManager.Instance.HideBanner();
    }
    IEnumerator TypeText()
    {
        foreach (char letter in message)
        {
            // After a skip the loop keeps iterating but neither appends nor yields, so it finishes
            // within the same frame.
            if (oneb == false)
            {
                textComp.text += letter;
                if (typeSound1)
                {
                    AudioSource.PlayClipAtPoint(typeSound1, Vector3.zero);
                }
                yield return new WaitForSeconds(letterPause);
            }
        }
        if (oneb == false)
        {
            yield return new WaitForSeconds(1);
        }
        if (oneb == false)
        {
            oneb = true;
            loadingbgg.SetActive(true);
            StartCoroutine("loadingSc");
            if (adTurn % 2 == 0)
            {
                adTurn++;
                // Unlike skipbtnn, the even branch here calls ShowStartappSplash.
                AdsManager.Instance.ShowStartappSplash();
            }
            else
            {
                adTurn++;
                AdsManager.Instance.ShowInterstitial();
            }
        }
    }
}
