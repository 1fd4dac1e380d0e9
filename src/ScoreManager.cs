/*
 * Counts the current run's score, tracks its peak in maxScore and compares that with the best
 * score kept in PlayerPrefs under TopScore. ScoreCountPlus raises the count; the first time the
 * peak passes the stored record, it blinks the score text and plays the high score sound. Reading
 * HasNewRecord saves maxScore as the record when it is higher. ShowTopScore saves ScoreCount and
 * enables sharing when it beats the stored value.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ScoreManager : MonoBehaviour
{
    public int ScoreCount;
    public GUIText CurrentScore;
    public GUIText TopScore;

    public static ScoreManager instance;

    public GameObject SaveButton;

    public TextMesh ShowOnRoad;

    public bool Authenticated;

    /// <summary>
    /// Latches the record alert so it fires once; nothing in this class clears it.
    /// </summary>
    public bool flag;

    public bool HasNewRecord
    {
        get
        {
            // The getter has a side effect: once it returns true it has already stored the new
            // record, so reading it again returns false.
            var hasNewRecord = maxScore > Record;
            if (hasNewRecord)
            {
                SetNewRecord();
            }
            return hasNewRecord;
        }
    }

    private int maxScore;

    public int Record
    {
        get
        {
            return PlayerPrefs.GetInt("TopScore", 0); // by zero we sayd what if we dont have this value pass zero(0) instead
        }
    }

    void SetNewRecord()
    {
        CharacterSellectController.Instance.SetHightScoreCharacter();
        PlayerPrefs.SetInt("TopScore", maxScore);
        PlayerPrefs.Save();
    }

    void Awake()
    {
        instance = this;

    }
    public void ShowTopScore()
    {
        if (ScoreCount > PlayerPrefs.GetInt("TopScore"))
        {
            PlayerPrefs.SetInt("TopScore", ScoreCount);
            TopScore.text = "Top Score " + PlayerPrefs.GetInt("TopScore");
            // Enabling Share starts its screenshot coroutine from OnEnable.
            SaveButton.GetComponent<Share>().enabled = true;
        }

        TopScore.text = "Top " + PlayerPrefs.GetInt("TopScore");
        TopScore.gameObject.SetActive(true);
    }
    [Header("New UI"), Space(2)]
    [SerializeField]
    Text scoreText;
    public void ScoreCountPlus()
    {
        ScoreCount++;

        if (maxScore < ScoreCount)
        {
            maxScore = ScoreCount;
        }

        if (maxScore > PlayerPrefs.GetInt("TopScore"))
        {
            if (!flag)
            {
                flag = true;
                scoreText.gameObject.GetComponent<Animator>().SetTrigger("Blink");
               SoundManager.instance.PlayHighScoreSound();
            }
        }

        ShowScore();
    }


    public void ShowScore()
    {
        scoreText.text = ScoreCount.ToString();
    }

    public void ResetMax()
    {
        maxScore = 0;
    }

    IEnumerator DeleteShowOnRoad()
    {
        yield return new WaitForSeconds(15);
        GameObject.Destroy(ShowOnRoad.gameObject);
    }
}
