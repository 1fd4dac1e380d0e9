/*
 * Keeps the coin total stored in PlayerPrefs under TotalCoins and copies it into every CoinGUI
 * label. PrizeWindow starts a timed sequence: after 4.5 s a random award is added, saved and
 * announced, and 2.5 s later the finish objects are switched on and off. CoinBoxCollected adds a
 * single coin the same way.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PrizeAndCoinManager : MonoBehaviour 
{

    public int Coin;
    public GUIText EarnedCoinText;

    public static PrizeAndCoinManager instance;

    public int TotalCoins;

    public GameObject[] ObjectsToEnableAfterFinish;
    public GameObject[] ObjectsToDisableAfterFinish;

    public GameObject CoinEffect;

    public GameObject CoinBox;
    public bool CoinBoxFlag;
    public GameObject ObjectPooling;
    public Vector3 InitialDis;

    public GameObject MainPlayer;

    public GUIText[] CoinGUI;

    private float CoinBoxGenerationTime = 15f;
    void Start()
    {
        // Offset of the coin box from the pooling object at start.
        InitialDis = CoinBox.transform.position - ObjectPooling.transform.position;
        instance = this;
        // Reads 0 when no total has been saved yet.
        TotalCoins = PlayerPrefs.GetInt("TotalCoins");
        foreach (GUIText item in CoinGUI)
        {
            item.text = TotalCoins.ToString();
        }

    }

    public void PrizeWindow()
    {
        StartCoroutine(wait());
    }

    IEnumerator wait()
    {
        yield return new WaitForSeconds(4.5f);

        RandomCoin();
    }

    void RandomCoin()
    {
        // The integer Range excludes its upper bound, so the award is 5 to 14 coins.
        Coin = Random.Range(5, 15);
        TotalCoins = TotalCoins + Coin;
        EarnedCoinText.text = "You've earned " + Coin + " Coins";
        PlayerPrefs.SetInt("TotalCoins", TotalCoins);
        EarnedCoinText.gameObject.SetActive(true);

        foreach (GUIText item in CoinGUI)
        {
            item.text = TotalCoins.ToString();
        }
        StartCoroutine(WaitBeforeFinish(2.5f));
    }

    IEnumerator WaitBeforeFinish(float timer)
    {
        yield return new WaitForSeconds(timer);
        foreach (GameObject item in ObjectsToEnableAfterFinish)
        {
            item.SetActive(true);
        }

        foreach (GameObject item in ObjectsToDisableAfterFinish)
        {
            item.SetActive(false);
        }
    }

    public void CoinBoxCollected()
    {
        CoinBox.SetActive(false);
        TotalCoins += 1;
        foreach (GUIText item in CoinGUI)
        {
            item.text = TotalCoins.ToString();
        }
        PlayerPrefs.SetInt("TotalCoins", TotalCoins);
    }

    /// <summary>
    /// Refreshes the labels straight from PlayerPrefs; the TotalCoins field is left unchanged.
    /// </summary>
    public void CoinNumberModified()
    {
        foreach (GUIText item in CoinGUI)
        {
            item.text = PlayerPrefs.GetInt("TotalCoins").ToString();
        }
    }
}
