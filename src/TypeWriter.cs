using UnityEngine;
using System.Collections;
/// <summary>
/// Types the challenge text one letter at a time, then loads the Levels scene with an advert. A
/// skip does the same at once.
/// </summary>
public class TypeWriter : MonoBehaviour
{
    public UnityEngine.AudioClip typeSound1;
    public string message;
    public UnityEngine.UI.Text textComp;
    public bool oneb;
    public UnityEngine.GameObject loadingbgg;
    public float letterPause = 0.2f;
    /// <summary>
    /// Static, so it survives scene loads. It starts even, so the first advert is the StartApp
    /// kind, and each call flips the choice.
    /// </summary>
    public static int onetimee = 2;

    // Use this for initialization
    void Start()
    {
        oneb = false;
        message = string.Empty + PlayerPrefs.GetString("name1") + " is now accepting level number of " + GUIManager.levelnum + " challenge.Use your best driving skills, park your car at right parking place and then press the Parking Button on left. Parking place is yellow glowish. Dont touch any hurdles or any other vehicles on your path. Otherwise level will be failed.\nSTART NOW.. ";
        textComp.text = string.Empty;
        StartCoroutine(TypeText());
        StartCoroutine(ttt());
    }
    public void skipbtnn()
    {
        // Once set, TypeText stops adding letters and skips its own load and advert, so Levels is
        // not loaded twice.
        if (oneb)
        {
            return;
        }
        oneb = true;
        loadingbgg.SetActive(true);
        StartCoroutine("loadingSc");
        if (onetimee % 2 == 0)
        {
            onetimee++;
            AdsManager.Instance.ShowStartApp();
        }
        else
        {
            onetimee++;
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
        int aa = 0;
        // aa runs 0 to 100, about 101 frame waits before loading.
        while (aa <= 100)
        {
            yield return new WaitForSeconds(0);
            aa++;
        }
        Application.LoadLevelAsync("Levels");
        AdsManager.Instance.HideBanner();
    }
    IEnumerator TypeText()
    {
        foreach (char letter in message.ToCharArray())
        {
            if (oneb == false)
            {
                textComp.text += letter;
                if (typeSound1)
                {
                    AudioSource.PlayClipAtPoint(typeSound1, new Vector3(0, 0, 0));
                }
                // At 0.2 s a letter, a 100-character message takes about 20 s.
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
            if (onetimee % 2 == 0)
            {
                onetimee++;
                AdsManager.Instance.ShowStartappSplash();
            }
            else
            {
                onetimee++;
                AdsManager.Instance.ShowInterstitial();
            }
        }
    }
}
