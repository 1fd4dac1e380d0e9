using UnityEngine;
using UnityEngine.UI;

public class MenuCanvasController : MonoBehaviour
{
    public static MenuCanvasController Instance;

    [SerializeField] private GameObject menuCanvas;
    [SerializeField] private Text topScoreText;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Shows the menu at scene start, and again from GameManager when a run has ended.
    /// </summary>
    public void Start()
    {
        menuCanvas.SetActive(true);
        // HasNewRecord saves the new record, so it is read before Record.
        bool hasNewRecord = ScoreManager.instance.HasNewRecord;
        topScoreText.text = (hasNewRecord ? "New top " : "Top ") + ScoreManager.instance.Record;
        CharacterSellectController.Instance.EnableMenu();
    }

    public void StartGame()
    {
        menuCanvas.SetActive(false);
        if (GameManager.instance.CurrentWindowName == "GUI")
        {
            GameManager.instance.GUIWindow.SetActive(false);
            GameManager.instance.GUICamera.gameObject.SetActive(false);
            MainEnvironment.instance.OnRestart();
        }
        GameManager.instance.TouchGUI.SetActive(true);
    }
}
