/*
 * Runs a character picker and the menu previews, and keeps the chosen, unlocked and high-score
 * characters in PlayerPrefs. Start restores the saved choice, builds one instance per character,
 * lays them out around the current index and builds the previews. While the picker canvas is
 * active, Update turns horizontal drags into index steps and redraws the row. Each redraw rebuilds
 * the action button, which either confirms an unlocked character and starts the game or offers a
 * rewarded ad for a locked one.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Common.Waterfall;
using Fyber;
/// <summary>
/// Pairs a prefab with a name. The name is also the PlayerPrefs key for the unlock flag, so entries
/// with the same name share one flag. A character counts as locked until 1 is stored under its
/// name.
/// </summary>
[System.Serializable]
public class Character
{
    public GameObject character;
    public string Name;
    public bool Unlocked
    {
        set
        {
            PlayerPrefs.SetInt(Name, value ? 1 : 0);
            PlayerPrefs.Save();
        }
        get
        {
            return PlayerPrefs.GetInt(Name, 0) == 1;
        }
    }
}

public class CharacterSellectController : MonoBehaviour
{

    public static CharacterSellectController Instance;

    [Header("Active stuff")]
    [SerializeField] private GameObject sellectCanvas;
    [SerializeField] private GameObject sellectGameObject;
    [SerializeField] private GameObject currentCharacterGameObject;
    [SerializeField] private GameObject buttonCharacterGameObject;
    [SerializeField] private GameObject buttonCharacterGameObject2;
    [Header("UI stuffs")]
    [SerializeField] private Character[] characters;
    [SerializeField] private Text nameText;
    [SerializeField] private Text unlockedText;
    [SerializeField] private string unlockedStringButton = "Play";
    [SerializeField] private string lockedStringButton = "Watch ad";
    [SerializeField] private Transform selectedParent;
    [SerializeField] private Transform charactersParent;
    [SerializeField] private Button selsectButton;
    [SerializeField] private Image selsectButtonImage;
    [SerializeField] private Text selsectButtonText;
    [SerializeField] private Sprite playSprite;
    [SerializeField] private Sprite watchAdSprite;
    [SerializeField] private Camera characterCamera;
    private int characterIndex;
    /// <summary>
    /// Holds the index from when the current drag began. Steps are added to this and not to the
    /// live index, so one drag never adds up steps across frames.
    /// </summary>
    private int swipeIndex;
    private GameObject[] initedCharacters;
    private Vector3 localScale;
    private GameObject sellectedCharacter;
    private GameObject buttonPlayer;
    private GameObject buttonPlayer2;
    private Vector3 mouseStart;
    private bool mouseDown;
    [Header("Settings stuffs")]
    [SerializeField] private string unlockedString = "Unlocked";
    [SerializeField] private string lockedString = "Locked";
    [SerializeField] private bool flipZ = true;
    [SerializeField][Range(0.1f, 2f)] private float space = 0.8f;
    [SerializeField] private int layer = 8;
    [SerializeField] private int fullSwipeChange = 10;
    [SerializeField] private float BulkSize = 2f;
    [SerializeField] private float menuCharaceterScale = 30f;
    [SerializeField] private float buttonCharacterScale = 15f;
    [SerializeField] private Vector3 selectingRotation = new Vector3(-30f, 30f, -10f);
    [SerializeField] private Vector3 menuRotation = new Vector3(-30f, 30f, -10f);
    [SerializeField] private float charactersScale = 0.5f;
    private static OnShowRewardedAdCompleted dm;

    private void Awake()
    {
        Instance = this;
    }

 

    /// <summary>
    /// Order matters here. InitIndex sets characterIndex, which ShowCharacters and ShowMenu read,
    /// and InitCharacters must fill initedCharacters before ShowCharacters positions them.
    /// </summary>
    void Start()
    {
        InitIndex();
        Debug.Log("Char Staret");

        InitCharacters();
        ShowCharacters();
        ShowMenu();
    }

    private void Update()
    {

        // Swipes are ignored while the picker canvas is hidden, so taps in the menu never move the
        // selection.
        if (!sellectCanvas.gameObject.activeSelf) { return; }

        if (Input.GetMouseButtonDown(0))
        {
            mouseStart = Input.mousePosition;
            mouseDown = true;
            swipeIndex = characterIndex;
        }
        else if (Input.GetMouseButtonUp(0))
        {
            mouseDown = false;
        }

        if (mouseDown)
        {
            // The offset is start minus current, so dragging left gives a positive x and moves to
            // higher indices. Example: a width of 1080 and fullSwipeChange of 10 give 108 pixels
            // per step. A 250 pixel drag to the left gives 2 steps, so from swipeIndex 1 the index
            // becomes 3, clamped to the last character.
            Vector2 pos = mouseStart - Input.mousePosition;
            int pixelsPerStep = Screen.width / fullSwipeChange;
            int steps = (int)(Mathf.Abs(pos.x) / pixelsPerStep);
            int sign = pos.x < 0 ? -1 : 1;
            steps *= sign;
            characterIndex = Mathf.Clamp(swipeIndex + steps, 0, initedCharacters.Length - 1);

            ShowCharacters();
        }
    }

    /// <summary>
    /// Turns the saved character name back into an index. It falls back to 0 when nothing is stored
    /// or when the name matches no entry. Each path saves the name again and passes that prefab to
    /// CharacterStart, so the game character matches the picker.
    /// </summary>
    private void InitIndex()
    {
        string str = PlayerPrefs.GetString("CurrentCharacter", string.Empty);
        if (str.Equals(string.Empty))
        {
            characterIndex = 0;
            PlayerPrefs.SetString("CurrentCharacter", characters[characterIndex].Name);
            PlayerPrefs.Save();
            CharacterStart.instance.SetCharacter(characters[characterIndex].character);
            return;
        }
        for (int i = 0; i < characters.Length; i++)
        {
            if (str.Equals(characters[i].Name))
            {
                characterIndex = i;
                PlayerPrefs.SetString("CurrentCharacter", characters[characterIndex].Name);
                PlayerPrefs.Save();
                CharacterStart.instance.SetCharacter(characters[characterIndex].character);
                return;
            }
        }
        characterIndex = 0;
        PlayerPrefs.SetString("CurrentCharacter", characters[characterIndex].Name);
        PlayerPrefs.Save();
        CharacterStart.instance.SetCharacter(characters[characterIndex].character);
    }

    private void InitCharacters()
    {
        // The first character is always marked unlocked, so there is at least one playable choice.
        characters[0].Unlocked = true;
        initedCharacters = new GameObject[characters.Length];
        // When flipZ is set, a negative z scale mirrors the models along z. The same vector is
        // reused for every side slot.
        localScale = new Vector3(charactersScale, charactersScale, flipZ ? -charactersScale : charactersScale);
        for (int i = 0; i < characters.Length; i++)
        {
            initedCharacters[i] = Instantiate(characters[i].character, Vector3.zero, Quaternion.identity, charactersParent);
            initedCharacters[i].transform.localScale = localScale;
            initedCharacters[i].layer = layer;
        }
        // Setting the layer on the root alone would leave the child objects on their own layers,
        // so the whole hierarchy under charactersParent is walked.
        SetLayer();
    }

    private void SetLayer()
    {
        // Passing true includes inactive children, so hidden parts of a model also get the layer.
        Transform[] children = charactersParent.gameObject.GetComponentsInChildren<Transform>(true);

        foreach (Transform tr in children)
        {
            if (tr == null) { continue; }
            if (tr.gameObject == null) { continue; }
            tr.gameObject.layer = layer;
        }
    }

    /// <summary>
    /// Does the same layer walk for one preview object that sits outside charactersParent; the menu
    /// and button previews use it.
    /// </summary>
    private void SetLayer(GameObject character)
    {
        character.layer = layer;
        Transform[] children = character.gameObject.GetComponentsInChildren<Transform>(true);
        foreach (Transform tr in children)
        {
            if (tr == null) { continue; }
            if (tr.gameObject == null) { continue; }
            tr.gameObject.layer = layer;
        }
    }

    public void ShowCharacters()
    {
        SetCharacters();
    }

    /// <summary>
    /// Puts the focused character at the origin (placed by SetSelected), the ones before it at
    /// growing negative x and the ones after it at growing positive x. Example with space 0.8 and
    /// index 2 of 5: index 1 goes to -0.8, index 0 to -1.6, index 3 to 0.8 and index 4 to 1.6.
    /// </summary>
    private void SetCharacters()
    {
        int i = characterIndex - 1;
        float k = 0;
        for (; i >= 0; i--)
        {
            k += space * -1;
            initedCharacters[i].transform.parent = charactersParent;
            Vector3 pos = new Vector3(k, 0, 0);
            initedCharacters[i].transform.localPosition = pos;
            initedCharacters[i].transform.localScale = localScale;
            initedCharacters[i].transform.localRotation = Quaternion.Euler(selectingRotation);

        }
        SetSelected();

        i = characterIndex + 1;
        k = 0;

        for (; i < initedCharacters.Length; i++)
        {
            k += space;
            initedCharacters[i].transform.parent = charactersParent;
            Vector3 pos = new Vector3(k, 0, 0);

            initedCharacters[i].transform.localPosition = pos;
            initedCharacters[i].transform.localScale = localScale;
            initedCharacters[i].transform.localRotation = Quaternion.Euler(selectingRotation);

        }
    }



    private void SetSelected()
    {
        nameText.text = characters[characterIndex].Name;
        unlockedText.text = characters[characterIndex].Unlocked ? unlockedString : lockedString;

        initedCharacters[characterIndex].transform.localPosition = Vector3.zero;
        initedCharacters[characterIndex].transform.localScale = localScale * BulkSize;
        initedCharacters[characterIndex].transform.localRotation = Quaternion.Euler(selectingRotation);

        SetButton();
    }

    /// <summary>
    /// Runs on every redraw, including each frame of a drag. RemoveAllListeners keeps handlers from
    /// piling up and stops a locked character's ad handler from staying once focus moves on.
    /// </summary>
    private void SetButton()
    {
        selsectButtonImage.sprite = characters[characterIndex].Unlocked ? playSprite : watchAdSprite;
        selsectButtonText.text = characters[characterIndex].Unlocked ? unlockedStringButton : lockedStringButton;

        selsectButton.onClick.RemoveAllListeners();
        if (characters[characterIndex].Unlocked)
        {
            // Listeners run in the order they were added: store the name, hide the picker, clear
            // the previews, pass the prefab to CharacterStart, start the game, then rebuild the
            // menu previews. The lambda reads characterIndex when clicked, not when it was added.
            selsectButton.onClick.AddListener(()=>{
                PlayerPrefs.SetString("CurrentCharacter",characters[characterIndex].Name);
                PlayerPrefs.Save();
                DisableSelect();
                DisableMenu();
                CharacterStart.instance.SetCharacter(characters[characterIndex].character);
            });
            selsectButton.onClick.AddListener(MenuCanvasController.Instance.StartGame);
            selsectButton.onClick.AddListener(ShowMenu);
        }
        else
        {
            selsectButton.onClick.AddListener(ShowAd);
        }
    }

    /// <summary>
    /// Requests a rewarded ad with a completion callback that only returns. It then unlocks the
    /// focused character when the device reports any network reachability, and rebuilds the button
    /// so it now offers Play.
    /// </summary>
    private void ShowAd()
    {
        AdWaterfall.@get.ShowRewardedAd("Rewarded", new OnShowRewardedAdCompleted(delegate (bool isAvailable) { return; }));
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            unlockedText.text = unlockedString;
            characters[characterIndex].Unlocked = true;
            SetButton();
        }
    }

    /// <summary>
    /// Destroys the old previews first, so repeated calls never stack copies. It then builds the
    /// high-score character at menu scale in currentCharacterGameObject and the current pick at
    /// button scale in buttonCharacterGameObject, both at local z -5 with menuRotation.
    /// </summary>
    private void ShowMenu()
    {
        CleanMenu();
        Vector3 localCharacterScale = new Vector3(menuCharaceterScale, menuCharaceterScale, flipZ ? -menuCharaceterScale : menuCharaceterScale);
        Vector3 localPosition = new Vector3(0f, 0f, -5f);

        sellectedCharacter = Instantiate(characters[FindHighScoreCharacter()].character, Vector3.zero, Quaternion.identity, currentCharacterGameObject.transform);
        sellectedCharacter.transform.localScale = localCharacterScale;
        sellectedCharacter.transform.localPosition = localPosition;
        sellectedCharacter.transform.localRotation = Quaternion.Euler(menuRotation);
        SetLayer(sellectedCharacter);

        buttonPlayer = Instantiate(characters[characterIndex].character, Vector3.zero, Quaternion.identity, buttonCharacterGameObject.transform);
        localCharacterScale = new Vector3(buttonCharacterScale, buttonCharacterScale, flipZ ? -buttonCharacterScale : buttonCharacterScale);
        buttonPlayer.transform.localScale = localCharacterScale;
        buttonPlayer.transform.localPosition = localPosition;
        buttonPlayer.transform.localRotation = Quaternion.Euler(menuRotation);
        SetLayer(buttonPlayer);
    }

    /// <summary>
    /// Looks up the name stored by SetHightScoreCharacter. An empty or unknown name returns 0, the
    /// character InitCharacters always unlocks.
    /// </summary>
    private int FindHighScoreCharacter()
    {
        string str = PlayerPrefs.GetString("HighCharacter", string.Empty);
        if (str.Equals(string.Empty))
        {
            return 0;
        }

        for (int i = 0; i < characters.Length; i++)
        {
            if (characters[i].Name.Equals(str))
            {
                return i;
            }
        }

        return 0;
    }

    /// <summary>
    /// Destroys the earlier previews and builds a new preview of the current pick under
    /// buttonCharacterGameObject2. It then shows the picker, which turns on swipe handling in
    /// Update, and lays out the row.
    /// </summary>
    public void EnableSellect()
    {
        Destroy(buttonPlayer2);
        DisableMenu();
        Vector3 localCharacterScale = new Vector3(menuCharaceterScale, menuCharaceterScale, flipZ ? -menuCharaceterScale : menuCharaceterScale);
        Vector3 localPosition = new Vector3(0f, 0f, -5f);
        localCharacterScale = new Vector3(buttonCharacterScale, buttonCharacterScale, flipZ ? -buttonCharacterScale : buttonCharacterScale);
        buttonPlayer2 = Instantiate(characters[characterIndex].character, Vector3.zero, Quaternion.identity, buttonCharacterGameObject2.transform);
        localCharacterScale = new Vector3(buttonCharacterScale, buttonCharacterScale, flipZ ? -buttonCharacterScale : buttonCharacterScale);
        buttonPlayer2.transform.localScale = localCharacterScale;
        buttonPlayer2.transform.localPosition = localPosition;
        buttonPlayer2.transform.localRotation = Quaternion.Euler(menuRotation);
        SetLayer(buttonPlayer2);

        sellectCanvas.gameObject.SetActive(true);
        sellectGameObject.SetActive(true);
        ShowCharacters();
    }

    public void EnableMenu()
    {
        characterCamera.gameObject.SetActive(true);
        ShowMenu();

    }

    public void DisableSelect()
    {
        sellectGameObject.SetActive(false);
        sellectCanvas.gameObject.SetActive(false);
    }

    public void DisableMenu()
    {
        CleanMenu();
    }

    private void CleanMenu()
    {
        Destroy(sellectedCharacter);
        Destroy(buttonPlayer);
        Destroy(buttonPlayer2);
    }

    /// <summary>
    /// Records the focused character's name as the high-score character; ShowMenu later shows it
    /// through FindHighScoreCharacter.
    /// </summary>
    public void SetHightScoreCharacter()
    {
        PlayerPrefs.SetString("HighCharacter", characters[characterIndex].Name);
        PlayerPrefs.Save();
    }
}
