/*
 * Runs one solitaire round on a Unity UI canvas, in which cards are cleared from a 28-card pyramid
 * onto a waste pile, helped by a stock pile. StartHand copies and shuffles the face sprites, then
 * calls CreateDeck to build the card objects and SortPyramid to lay them out. Every later change
 * edits deckList (stock), throwedList (waste) or throwableCards (pyramid slots) and then calls
 * SortPyramid again; this applies to a pyramid tap, a stock tap, Undo and RewardedGift.
 * SortPyramid repositions, rescales, flips and restacks the cards from those lists. Card objects
 * are named Card_<number>, and that number is parsed back to set draw order and to decide where an
 * undone card returns. Sound, settings, the exit and rate prompts, ads and English/Turkish labels
 * are handled by the same component.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.Advertisements;

public class GameManager: MonoBehaviour
{
    public int bx = 1; 

    /// <summary>
    /// Set in Awake to the GameManager that woke last; Update reaches topBar through it, and a
    /// later instance would overwrite it.
    /// </summary>
    public static GameManager instance;
    /// <summary>
    /// Rank of the top waste card, which onCardClick tests against; -1 until CreateDeck reads the
    /// first waste card. The match tests treat 14 and 2 as adjacent ranks.
    /// </summary>
    public int currentNumber = -1;

    /// <summary>
    /// Source sprites copied into _deck for every deal; CreateDeck takes 52 of them and
    /// RewardedGift indexes up to 51, so the list needs at least 52 entries.
    /// </summary>
    public List<Sprite> cardSprites;
    /// <summary>
    /// Working pile of face sprites, consumed from its last element, so the order left by
    /// ShuffleDeck is the order cards receive faces.
    /// </summary>
    public List<Sprite> _deck;
    /// <summary>
    /// The 28 pyramid slots, indexed by layout position. A played card's slot is set to null
    /// instead of being removed, so indexes never shift; SortPyramid uses them for positions and
    /// covering cards, and Undo puts a card back by the number in its name.
    /// </summary>
    public List<Transform> throwableCards;

    /// <summary>
    /// Face-down sprite. DoFlip2 and onCardClick detect a face-down card by the sprite name
    /// "cardBG", so this asset's name has to match that string.
    /// </summary>
    public Sprite card_BG;
    public Sprite cardChild_BG;

    /// <summary>
    /// Parent of every card object; cards are appended in creation order, so after CreateDeck its
    /// first 28 children are the pyramid.
    /// </summary>
    public Transform deckHolder;

    /// <summary>
    /// Base scale of pyramid cards; stock and waste cards are shown at 1.8 times this, which is 0.9
    /// with 0.5.
    /// </summary>
    float screenRatio = 0.5f;

    /// <summary>
    /// Width divided by height in pixels, taken in Awake before screenWidth and screenHeight are
    /// turned into scale factors.
    /// </summary>
    public float aspectRatio;
    public float screenWidth;
    public float screenHeight;
    public int ax;
    /// <summary>
    /// Duration in seconds of the end-panel fade and the settings scale and fade tweens.
    /// </summary>
    float fadetime = 0.3f;
    

    public List<int> cardsIDs;

    public Transform botBar;
    public Transform topBar;
    public Transform Timer;
    /// <summary>
    /// Score: +100 the first time each pyramid card is played, -200 per Undo, reset to 0 in
    /// StartHand.
    /// </summary>
    public int Points;
    public Transform warningPanel;

    /// <summary>
    /// Set to 1 once the banner height has been applied to topBar, so Update does that a single
    /// time per component.
    /// </summary>
    int once = 0;
    /// <summary>
    /// Seconds counted by InvokeTimer; reset by CleanGame.
    /// </summary>
    int second = 0;
    int ct = 0;
    float pixheight;
    public Transform soundText;
    public Transform winSound;
    public Transform loseSound;
    public Text newgame1;
    public Text rewardedbuttontext;
    public Text rewardedtext;
    public Text finishgametext;
    public Text settingNewGame;
    public Text settingSound;

    /// <summary>
    /// Stock pile; the last element is the top card, the only one onDeckCardClick accepts.
    /// </summary>
    public List<Transform> deckList;
    /// <summary>
    /// Waste pile. Element 0 is the card dealt face up in CreateDeck, and its position is where
    /// played cards are sent; the last element is the card whose rank is currentNumber.
    /// </summary>
    public List<Transform> throwedList;
    /// <summary>
    /// End panel. Child 0 is the result box; child 1 is brought in instead at game over when a
    /// rewarded video is ready. Both are parked above the top edge before one slides in.
    /// </summary>
    public Transform gameEndPanel;
    public Transform endtime;
    public Transform endpoint;

    /// <summary>
    /// Rate prompt texts, filled by RateBoxDefaults and copied into RateBox by ratebox.
    /// </summary>
    string RB_Title;
    string RB_Message;
    string RB_Rate;
    string RB_Post;
    string RB_Reject;
    /// <summary>
    /// Template for the floating +100 / -200 labels; each copy is activated, animated and
    /// destroyed.
    /// </summary>
    public GameObject earnedContainer;
    public Transform earnedCoinsTransform;

    public Transform settingsPopUp;

    public Transform gameEndText;

    /// <summary>
    /// Scratch values for parsing a card's name back to its creation number, used by SortPyramid
    /// and Undo.
    /// </summary>
    string[] _array;
    string[] _array1;
    string result;
    string result1;
    int number1;

    public Transform point_text;
    public Transform undoButton;
    public Transform audioC;

    /// <summary>
    /// Runs before Start, so instance and the scale factors exist before StartHand lays out cards.
    /// </summary>
    void Awake()
    {
        instance = this;
        Screen.fullScreen = false;
        screenHeight = Screen.height;
        screenWidth = Screen.width;
        // aspectRatio has to be computed here, from the pixel sizes, because the next two lines
        // overwrite both fields with scale factors.
        aspectRatio = screenWidth / screenHeight;
        Debug.Log("aspectRatio 0 : " + aspectRatio);
        // Layout offsets in this class are written for a 750 x 1334 screen and multiplied by these
        // factors; a 1080 x 1920 screen gives about 1.44 for each, and aspectRatio 0.5625.
        screenHeight = Screen.height / 1334f;
        screenWidth = Screen.width / 750f;
    }
    /// <summary>
    /// Handles the back key in priority order: with the end panel up it starts a new game, else it
    /// closes settings, else it asks to quit. Independently, it waits for AdManager to report a
    /// banner height and moves topBar by it once.
    /// </summary>
    void Update()
    {
        // In Unity, KeyCode.Escape also reports the Android back button.
        if (Input.GetKeyUp(KeyCode.Escape) && gameEndPanel.gameObject.activeInHierarchy)
        {
            NewGame();
        }
        else if (Input.GetKeyUp(KeyCode.Escape) && settingsPopUp.gameObject.activeInHierarchy)
        {
            OpenSettings();
        }
        else if (Input.GetKeyUp(KeyCode.Escape))
        {
            string message = "Are you sure to exit?";
            string yes = "Yes";
            string no = "No";
            // Languages are told apart by the SystemLanguage enum name; Turkish is the only
            // translation, and any other language keeps the English texts.
            if (Application.systemLanguage.ToString() == "Turkish")
            {
                message = "Çıkış yapmak istediğinize emin misiniz?";
                yes = "Evet";
                no = "Hayır";
            }
            // The "No" action and the dismiss listener only log, so only "Yes" leaves the game.
            MNPopup popup = new MNPopup("Tripeaks Solitaire HD", message);
            popup.AddAction(yes, () =>
            {
                Application.Quit();
            });
            popup.AddAction(no, () =>
            {
                Debug.Log("dismiss listener");
            });
            popup.AddDismissListener(() =>
            {
                Debug.Log("dismiss listener");
            });
            popup.Show();
        }
        // heightPixels stays 0 until AdManager reports a banner, so this check repeats every frame
        // until then.
        if (AdManager.instance.heightPixels > 0f && once == 0)
        {
            once = 1;
            pixheight = AdManager.instance.heightPixels;
            // Taller screens (ratio under 0.6) get the larger multiplier. Example: heightPixels 50
            // at ratio 0.5625 gives 92.5, so topBar's y becomes 42.5; at ratio 0.75 it gives 76
            // and y becomes 26.
            if (aspectRatio < 0.6f)
            {
                pixheight = pixheight * 1.85f;
            }
            else
            {
                pixheight = pixheight * 1.52f;
            }
            instance.topBar.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -50f + pixheight);
        }
    }
    /// <summary>
    /// Applies the saved sound setting and the localized labels, then deals the first hand, starts
    /// the delayed rate prompt and requests a banner.
    /// </summary>
    void Start()
    {
        // First run: store "ON" so the read below finds a value.
        if (!PlayerPrefs.HasKey("Sound"))
        {
            PlayerPrefs.SetString("Sound", "ON");
            soundText.GetComponent<Text>().text = "ON";
            if (Application.systemLanguage.ToString() == "Turkish")
            {
                soundText.GetComponent<Text>().text = "AÇIK";
            }
        }

        // Any stored value other than "OFF" counts as sound on; all three AudioSources are set
        // together.
        if (PlayerPrefs.GetString("Sound") == "OFF")
        {
            audioC.GetComponent<AudioSource>().mute = true;
            winSound.GetComponent<AudioSource>().mute = true;
            loseSound.GetComponent<AudioSource>().mute = true;
            soundText.GetComponent<Text>().text = "OFF";
            if (Application.systemLanguage.ToString() == "Turkish")
            {
                soundText.GetComponent<Text>().text = "KAPALI";
            }
        }
        else
        {
            audioC.GetComponent<AudioSource>().mute = false;
            winSound.GetComponent<AudioSource>().mute = false;
            loseSound.GetComponent<AudioSource>().mute = false;
            soundText.GetComponent<Text>().text = "ON";
            if (Application.systemLanguage.ToString() == "Turkish")
            {
                soundText.GetComponent<Text>().text = "AÇIK";
            }
        }
        settingNewGame.text = "NEW GAME";
        settingSound.text = "SOUND";

        newgame1.text = "NEW GAME";
        rewardedbuttontext.text = "REWARDED VIDEO";
        rewardedtext.text = "WATCH REWARDED VIDEO \n GET 8 MORE CARD";
        finishgametext.text = "FINISH GAME";
        if (Application.systemLanguage.ToString() == "Turkish")
        {
            settingSound.text = "SES";
            settingNewGame.text = "YENİ OYUN";
            newgame1.text = "YENİ OYUN";
            rewardedbuttontext.text = "VİDEO İZLE";
            rewardedtext.text = "ÖDÜLLÜ VİDEO REKLAM İZLE \n 8 KART DAHA AL";
            finishgametext.text = "OYUNU BİTİR";
        }
        // The first deal calls StartHand directly, without CleanGame, because nothing has been
        // created yet.
        StartHand();
        StartCoroutine(ratebox());
        AdManager.instance.RequestBanner();
    }

    /// <summary>
    /// Requests a banner after a 0.2 s wait.
    /// </summary>
    private IEnumerator ADLATENCY()
    {
        yield return new WaitForSeconds(0.2f);
        AdManager.instance.RequestBanner();
    }

    /// <summary>
    /// Toggles sound using audioC's mute flag as the current state, then sets the saved value, all
    /// three sources and the label to the opposite. If the sources were out of step, audioC decides
    /// the new state.
    /// </summary>
    public void SoundChange()
    {
        if (audioC.GetComponent<AudioSource>().mute)
        {
            PlayerPrefs.SetString("Sound", "ON");
            audioC.GetComponent<AudioSource>().mute = false;
            winSound.GetComponent<AudioSource>().mute = false;
            loseSound.GetComponent<AudioSource>().mute = false;
            soundText.GetComponent<Text>().text = "ON";
            if (Application.systemLanguage.ToString() == "Turkish")
            {
                soundText.GetComponent<Text>().text = "AÇIK";
            }
        }
        else
        {
            PlayerPrefs.SetString("Sound", "OFF");
            audioC.GetComponent<AudioSource>().mute = true;
            winSound.GetComponent<AudioSource>().mute = true;
            loseSound.GetComponent<AudioSource>().mute = true;
            soundText.GetComponent<Text>().text = "OFF";
            if (Application.systemLanguage.ToString() == "Turkish")
            {
                soundText.GetComponent<Text>().text = "KAPALI";
            }
        }
    }

    /// <summary>
    /// Shuffles the list in place by swapping from the back (Fisher–Yates). Random.Range(0, n + 1)
    /// with ints excludes n + 1, so a card may also keep its place.
    /// </summary>
    public static void ShuffleDeck(List<Sprite> arr)
    {
        for (int n = arr.Count - 1; n > 0; n--)
        {
            var rnd = UnityEngine.Random.Range(0, n + 1);
            var tempGO = arr[n]; // We start at the back, grab it
            arr[n] = arr[rnd]; // Assign a random index to the back object
            arr[rnd] = tempGO; // Assign the back object to the random object's previous position
        }
    }
    //عودة للصفحة الأساسية___________________________________________________________________
    public void CleanGame()
    {
        // Tears down the current round: stops the clock, schedules every card under deckHolder for
        // destruction, empties both piles and resets the clock text and end panel. Points and
        // throwableCards are replaced later by StartHand and CreateDeck.
        CancelInvoke("InvokeTimer");
        foreach (Transform card in deckHolder)
        {
            // Destruction is deferred by 0.01 s, so the cards are still children for now; this is
            // why NewGame waits before dealing, since CreateDeck takes the first 28 children of
            // deckHolder as the pyramid.
            Destroy(card.gameObject,0.01f);
        }
        deckList.Clear();
        throwedList.Clear();
        // The clock restarts at zero; InvokeTimer shows 00:00 on its first call after the next
        // deal.
        second = 0;
        Timer.GetComponent<Text>().text = "00:00";
        gameEndPanel.gameObject.SetActive(false);
        // Alpha 0 is the start of the DOFade to 150/255 when the panel is next shown.
        gameEndPanel.GetComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
        DOTween.ClearCachedTweens();
        // Starting a new game from the settings popup also closes it, since OpenSettings toggles
        // and the popup is open here.
        if (settingsPopUp.gameObject.activeInHierarchy)
        {
            OpenSettings();
        }
    }
    //OYUNA DEVAM___________________________________________________________________________
    public void NewGame()
    {
        // Cleans first and deals after a short wait; dealing straight away would run CreateDeck
        // while the old cards are still under deckHolder.
        CleanGame();
        StartCoroutine(StartHandAfterClean());
    }
    private IEnumerator StartHandAfterClean()
    {
        
        // 0.03 s is longer than the 0.01 s destroy delay used in CleanGame.
        yield return new WaitForSeconds(0.03f);
        StartHand();
    }
//البداية________________________________________________________________________________________________
    public void StartHand()
    {
        // Deals a fresh round. The order matters: _deck has to be filled and shuffled before
        // CreateDeck pops from it, and CreateDeck has to build the three card lists before
        // SortPyramid positions them.
        AdManager.instance.InitAllAds();
        FireBaseManager.SendEventWhenSingleGameStarts();
        
        // A start delay of 0 calls InvokeTimer at once, so the clock shows 00:00 immediately and
        // then counts each second until a game end or CleanGame cancels it.
        InvokeRepeating("InvokeTimer", 0, 1f);
        _deck = new List<Sprite>();
        foreach (Sprite _sprites in cardSprites)
            _deck.Add(_sprites);
        ShuffleDeck(_deck);
        ShuffleDeck(_deck);
        ShuffleDeck(_deck);
        CreateDeck();
        SortPyramid();
        // Points is reset after the layout, so the score text shows 0 for the new round.
        Points = 0;
        point_text.GetComponent<Text>().text = Points.ToString();
    }
    /// <summary>
    /// Turns a card over in two halves: a 0.2 s turn to 270° on Y, where the card is edge-on, then
    /// DoFlip2 swaps the sprite and finishes the turn. isRotating stays true across both halves,
    /// and both click handlers ignore a card while it is set.
    /// </summary>
    public void DoFlip(Transform tr)
    {
        tr.GetComponent<Card>().isRotating = true;
        tr.DORotate(new Vector3(0f, 270f, 0f), .2f).OnComplete(() =>
        {
            DoFlip2(tr);
        });
    }
    void DoFlip2(Transform tr)
    {
        // The flip direction is decided by the sprite's name: if a face shows, the back is put on;
        // if the back shows, the stored face cardSprite is put on.
        if (tr.GetComponent<Image>().sprite.name != "cardBG")
        {
            tr.GetComponent<Image>().sprite = card_BG;
        }
        else
        {
            tr.GetComponent<Image>().sprite = tr.GetComponent<Card>().cardSprite;
        }
        // Ends at 360°, which faces the card forward again with the new sprite, then releases
        // isRotating.
        tr.DORotate(new Vector3(0f, 360f, 0f), .2f).OnComplete(() =>
        {
            tr.GetComponent<Card>().isRotating = false;
        });
    }
//ترتيب الورق_____________________________________________________________________________________
    public void CreateDeck()
    {
        // Builds 52 card objects named Card_0 to Card_51 and assigns them by number. Numbers 0-27
        // become pyramid cards with onCardClick, 28-50 the 23-card stock with onDeckCardClick, and
        // 51 the first waste card, which has no button. Each card takes the last sprite of _deck
        // as its face and starts face down at the holder's origin.
        deckList = new List<Transform>();
        throwedList = new List<Transform>();
        for (int i = 0; i < 52; i++)
        {
            var temp = new GameObject("Card_" + i);
            temp.AddComponent<Image>();
            temp.AddComponent<Card>();

            //setting the pyramid
            if (i < 28)
            {
                temp.AddComponent<Button>();
                Button btn = temp.GetComponent<Button>();
                btn.onClick.AddListener(onCardClick);
            }
            else if (i < 51)
            {
                temp.AddComponent<Button>();
                Button btn = temp.GetComponent<Button>();
                btn.onClick.AddListener(onDeckCardClick);
                deckList.Add(temp.transform);
            }
            else
            {
                throwedList.Add(temp.transform);
            }

            //setting card images and properties
            temp.transform.GetComponent<Image>().sprite = card_BG;
            // SetNativeSize is overridden by the fixed size on the next line; that height,
            // 221.5385, is what SortPyramid divides to space the pyramid rows.
            temp.transform.GetComponent<Image>().SetNativeSize();
            temp.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(159.2308f, 221.5385f);
            // Taking and removing the last element gives each of the 52 cards its own entry of
            // _deck.
            temp.transform.GetComponent<Card>().cardSprite = _deck[_deck.Count - 1];
            _deck.RemoveAt(_deck.Count - 1);
            //setting parent 
            temp.transform.SetParent(deckHolder);
            //setting position and scale
            temp.transform.localScale = new Vector2(screenRatio, screenRatio);
            // All cards start at the holder's local origin and tween out from that one point.
            temp.transform.localPosition = Vector3.zero;
        }

        // Fans the stock left to right: x = Screen.width / 2.5 - Screen.width / 5 + fl_multi *
        // screenWidth, with fl_multi 10, 20, 30 and so on. On a 1080-wide screen (screenWidth
        // 1.44) the first card lands at 216 + 14.4 = 230.4 and each next one 14.4 further right; y
        // is 300 * screenHeight.
        float fl_multi = 10;
        foreach (Transform child in deckList)
        {
            child.DOMove(new Vector3(Screen.width / 2.5f - Screen.width / 5f + fl_multi * screenWidth, 300 * screenHeight), .5f);
            fl_multi += 10;
        }

        // The first waste card goes to x = Screen.width - Screen.width / 3.5 (about 771 on a
        // 1080-wide screen); played cards are later sent to this card's position.
        throwedList[0].DOMove(new Vector3(Screen.width - Screen.width / 3.5f, 300 * screenHeight), 0.5f);
        throwedList[0].GetComponent<Image>().sprite = throwedList[0].GetComponent<Card>().cardSprite;
        throwedList[0].GetComponent<Card>().TileGetValue();
        // Read after TileGetValue on this card, so the first match test uses the rank of the card
        // turned up here.
        currentNumber = throwedList[0].GetComponent<Card>()._cardnumber;

        // The pyramid list is simply the first 28 children of deckHolder, so the holder must hold
        // no older children ahead of the new cards.
        throwableCards = new List<Transform>();
        int dh = 0;
        foreach (Transform child in deckHolder)
        {
            dh++;
            
            throwableCards.Add(child);
            if (dh == 28)
            {
                
                break;
            }
        }

    }

    //REWARDED
    public void RewardedGift()
    {
        // Restarts the timer that the game-over path cancelled. The new cards are named after the
        // cards already dealt (Card_52 onwards), so that Undo returns them to the stock.
        InvokeRepeating("InvokeTimer", 0, 1f);
        // The face sprites for the eight bonus stock cards come from the pyramid cards still in
        // play.
        _deck = new List<Sprite>();


        foreach (Transform card in throwableCards)
        {
            if (card != null)
            {
                // Index = suit * 13 + (rank - 2), with suit 0 or 1 picked at random. Example: rank
                // 10 with suit 1 gives 13 + 8 = 21, and rank 14 with suit 1 gives 25. Any index
                // past the end of cardSprites falls back to element 0.
                int suit = Random.Range(0, 2);
                int num = card.GetComponent<Card>()._cardnumber - 2;
                if ((suit * 13) + num < cardSprites.Count)
                {
                    _deck.Add(cardSprites[(suit * 13) + num]);
                }
                else
                {_deck.Add(cardSprites[0]);}  
            }
        }
        // Pads with random entries from cardSprites[0..51] until at least 9 exist, so the loop
        // below, which removes 8, never runs out. When there are more, only the last 8 entries are
        // used.
        if (_deck.Count < 9)
        {
            while (_deck.Count < 9)
            {
                int random = Random.Range(0, 52);
                _deck.Add(cardSprites[random]);
            }
        }


        for (int i = 0; i < 8; i++)
        {
            // Before SetParent, childCount is the next free number: 52 on the first reward, since
            // played cards are never destroyed and stay children. The name therefore keeps
            // matching the card's sibling slot for SortPyramid.
            var temp = new GameObject("Card_" + deckHolder.childCount);
            temp.AddComponent<Image>();
            temp.AddComponent<Card>();
            temp.AddComponent<Button>();
            Button btn = temp.GetComponent<Button>();
            btn.onClick.AddListener(onDeckCardClick);
            // Added to the end of deckList, so the bonus cards sit above the remaining stock and
            // are drawn first.
            deckList.Add(temp.transform);
            //setting card images and properties
            temp.transform.GetComponent<Image>().sprite = card_BG;
            temp.transform.GetComponent<Image>().SetNativeSize();
            temp.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(159.2308f, 221.5385f);
            temp.transform.GetComponent<Card>().cardSprite = _deck[_deck.Count - 1];
            _deck.RemoveAt(_deck.Count - 1);
            //setting parent 
            temp.transform.SetParent(deckHolder);
            //setting position and scale
            temp.transform.localScale = new Vector2(screenRatio, screenRatio);
            temp.transform.localPosition = Vector3.zero;
        }

        // Re-fans the whole stock, old and new cards, 10 * screenWidth apart; landscape uses y =
        // 250 * screenHeight instead of 300.
        float fl_multi = 10;
        foreach (Transform child in deckList)
        {
            if (Screen.orientation == ScreenOrientation.Portrait)
            {
                child.DOMove(new Vector3(Screen.width / 2.5f - Screen.width / 5f + fl_multi * screenWidth, 300 * screenHeight), .5f);
            }
            else
            {
                child.DOMove(new Vector3(Screen.width / 2.5f - Screen.width / 5f + fl_multi * screenWidth, 250 * screenHeight), .5f);
            }
            fl_multi += 10;
        }


        // SortPyramid rescales the new stock cards to 1.8 times screenRatio and orders their
        // siblings by name.
        SortPyramid();

    }
//ترتيب الورق_____________________________________________________________________________________
    public void SortPyramid() //- ه اهمم شي
    {
        // Pyramid cards that are not tweening are set straight to screenRatio; those mid-tween are
        // eased to it further down.
        foreach (Transform child in throwableCards)
        {
            if (child != null)
            {
                if (DOTween.IsTweening(child) == false)
                {
                    child.localScale = new Vector2(screenRatio, screenRatio);
                }
            }
        }
        // Stock and waste cards are shown at 1.8 times screenRatio.
        foreach (Transform child in deckList)
        {
            if (child != null)
            {
                child.localScale = new Vector2(screenRatio * 1.8f, screenRatio * 1.8f);
            }

        }
        foreach (Transform child in throwedList)
        {
            if (child != null)
            {
                child.localScale = new Vector2(screenRatio * 1.8f, screenRatio * 1.8f);
            }

        }

        
        // Walks the 28 slots row by row, with d as the row (0 to 3) and j as the column counter.
        // Row 0 holds slots 0-2, row 1 slots 3-8, row 2 slots 9-17 and row 3 slots 18-27. e counts
        // the gaps passed in row 1 and shifts that row's covering indexes.
        int j = 1;
        int d = 0;
        int e = 0;
        for (int i = 0; i < throwableCards.Count; i++)
        {
            if (d == 0)
            {
                // Middle peak of row 0, at x = Screen.width / 2 and y = Screen.height - 450 *
                // screenHeight (about 1272 on a 1920-high screen).
                if (j == 2)
                {
                    if (throwableCards[i] != null)
                    {
                        bool inPlace = false;
                        // A card within 1 pixel of its target on both axes counts as placed, so no
                        // new tween restarts it and isMoving is cleared.
                        if (throwableCards[i].position.x + 1 >= j * (Screen.width / 4f))
                        {
                            if (throwableCards[i].position.x - 1 <= j * (Screen.width / 4f))
                            {
                                if (throwableCards[i].position.y + 1 >= Screen.height - 450 * screenHeight)
                                {
                                    if (throwableCards[i].position.y - 1 <= Screen.height - 450 * screenHeight)
                                    {
                                        throwableCards[i].GetComponent<Card>().isMoving = false;
                                        inPlace = true;
                                    }
                                }
                            }
                        }
                        // Otherwise the card is tweened there, and isMoving stays true until the
                        // tween completes, which keeps the sibling re-index below from touching
                        // it. The callback uses the local movingCard because the loop index i has
                        // moved on by the time the tween ends.
                        if (!inPlace)
                        {
                            Transform movingCard = throwableCards[i];
                            throwableCards[i].DOMove(new Vector3(j * (Screen.width / 4f), Screen.height - 450 * screenHeight), .5f).OnComplete(() =>
                            {
                                movingCard.GetComponent<Card>().isMoving = false;
                            });
                            throwableCards[i].GetComponent<Card>().isMoving = true;
                        }
                        // cardToOpen is rebuilt from scratch from the covering slots, here 5 and
                        // 6; slots already played are null and are left out.
                        throwableCards[i].GetComponent<Card>().cardToOpen.Clear();
                        if (throwableCards[6] != null)
                        {
                            throwableCards[i].GetComponent<Card>().cardToOpen.Add(throwableCards[6]);
                        }
                        if (throwableCards[5] != null)
                        {
                            throwableCards[i].GetComponent<Card>().cardToOpen.Add(throwableCards[5]);
                        }
                        // A covered card that shows its face is turned face down. Turning face up
                        // happens in onCardClick once this list is empty.
                        if (throwableCards[i].GetComponent<Card>().cardToOpen.Count > 0)
                        {
                            if (throwableCards[i].GetComponent<Image>().sprite != card_BG && throwableCards[i].GetComponent<Card>().isRotating == false)
                            {
                                DoFlip(throwableCards[i]);
                            }
                        }
                    }
                }


                else if (j == 1)
                {
                    // Left peak of row 0, at x = Screen.width / 4 - Screen.width / 20 (216 on a
                    // 1080-wide screen), covered by slots 3 and 4.
                    if (throwableCards[i] != null)
                    {
                        bool inPlace = false;
                        if (throwableCards[i].position.x + 1 >= j * (Screen.width / 4f) - (Screen.width / 20f))
                        {
                            if (throwableCards[i].position.x - 1 <= j * (Screen.width / 4f) - (Screen.width / 20f))
                            {
                                if (throwableCards[i].position.y + 1 >= Screen.height - 450 * screenHeight)
                                {
                                    if (throwableCards[i].position.y - 1 <= Screen.height - 450 * screenHeight)
                                    {
                                        throwableCards[i].GetComponent<Card>().isMoving = false;
                                        inPlace = true;
                                    }
                                }
                            }
                        }
                        if (!inPlace)
                        {
                            Transform movingCard = throwableCards[i];
                            throwableCards[i].DOMove(new Vector3(j * (Screen.width / 4f) - (Screen.width / 20f), Screen.height - 450 * screenHeight), .5f).OnComplete(() =>
                            {
                                movingCard.GetComponent<Card>().isMoving = false;
                            });
                            throwableCards[i].GetComponent<Card>().isMoving = true;
                        }
                        throwableCards[i].GetComponent<Card>().cardToOpen.Clear();
                        if (throwableCards[3] != null)
                        {
                            throwableCards[i].GetComponent<Card>().cardToOpen.Add(throwableCards[3]);
                        }


                        if (throwableCards[4] != null)
                        {
                            throwableCards[i].GetComponent<Card>().cardToOpen.Add(throwableCards[4]);
                        }

                        if (throwableCards[i].GetComponent<Card>().cardToOpen.Count > 0)
                        {
                            if (throwableCards[i].GetComponent<Image>().sprite != card_BG && throwableCards[i].GetComponent<Card>().isRotating == false)
                            {
                                DoFlip(throwableCards[i]);
                            }
                        }
                    }
                }
                else
                {
                    // Right peak (j == 3), at x = 3/4 + 1/20 of the width (864 on a 1080-wide
                    // screen), covered by slots 7 and 8.
                    if (throwableCards[i] != null)
                    {
                        bool inPlace = false;
                        if (throwableCards[i].position.x + 1 >= j * (Screen.width / 4f) + (Screen.width / 20f))
                        {
                            if (throwableCards[i].position.x - 1 <= j * (Screen.width / 4f) + (Screen.width / 20f))
                            {
                                if (throwableCards[i].position.y + 1 >= Screen.height - 450 * screenHeight)
                                {
                                    if (throwableCards[i].position.y - 1 <= Screen.height - 450 * screenHeight)
                                    {
                                        throwableCards[i].GetComponent<Card>().isMoving = false;
                                        inPlace = true;
                                    }
                                }
                            }
                        }
                        if (!inPlace)
                        {
                            Transform movingCard = throwableCards[i];
                            throwableCards[i].DOMove(new Vector3(j * (Screen.width / 4f) + (Screen.width / 20f), Screen.height - 450 * screenHeight), .5f).OnComplete(() =>
                            {
                                movingCard.GetComponent<Card>().isMoving = false;
                            });
                            throwableCards[i].GetComponent<Card>().isMoving = true;
                        }
                        throwableCards[i].GetComponent<Card>().cardToOpen.Clear();
                        if (throwableCards[7] != null)
                        {
                            throwableCards[i].GetComponent<Card>().cardToOpen.Add(throwableCards[7]);
                        }


                        if (throwableCards[8] != null)
                        {
                            throwableCards[i].GetComponent<Card>().cardToOpen.Add(throwableCards[8]);
                        }

                        if (throwableCards[i].GetComponent<Card>().cardToOpen.Count > 0)
                        {
                            if (throwableCards[i].GetComponent<Image>().sprite != card_BG && throwableCards[i].GetComponent<Card>().isRotating == false)
                            {
                                DoFlip(throwableCards[i]);
                            }
                        }
                    }
                }
                j++;
                // After three cards the walk moves on to row 1.
                if (j == 4)
                {
                    j = 1;
                    d = 1;
                }
            }
            else if (d == 1)
            {
                // Row 1 leaves gaps: column 1 is skipped at the start and columns 4 and 7 when
                // reached, so j takes 2, 3, 5, 6, 8, 9. Each of the two inner gaps raises e by 1.
                // The x positions are j * Screen.width / 10 - Screen.width / 20, giving 0.15,
                // 0.25, 0.45, 0.55, 0.75 and 0.85 of the width.
                if (j == 1 || j == 4 || j == 7 || j == 10)
                {
                    j++;
                    if (j == 5 || j == 8) { e++; }
                }
                if (throwableCards[i] != null)
                {
                    bool inPlace = false;
                    if (throwableCards[i].position.x + 1 >= j * (Screen.width / 10f) - (Screen.width / 20f))
                    {
                        if (throwableCards[i].position.x - 1 <= j * (Screen.width / 10f) - (Screen.width / 20f))
                        {
                            // Each row is lowered by d * (rect.height / 3 * 0.7) * screenHeight;
                            // with the 221.5385 height from CreateDeck that is about 51.7 *
                            // screenHeight per row.
                            if (throwableCards[i].position.y + 1 >= Screen.height - 450 * screenHeight - d * ((throwableCards[i].GetComponent<RectTransform>().rect.height / 3) * 0.7f) * screenHeight)
                            {
                                if (throwableCards[i].position.y - 1 <= Screen.height - 450 * screenHeight - d * ((throwableCards[i].GetComponent<RectTransform>().rect.height / 3) * 0.7f) * screenHeight)
                                {
                                    throwableCards[i].GetComponent<Card>().isMoving = false;
                                    inPlace = true;
                                }
                            }
                        }
                    }
                    if (!inPlace)
                    {
                        Transform movingCard = throwableCards[i];
                        throwableCards[i].DOMove(new Vector3(j * (Screen.width / 10f) - (Screen.width / 20f), Screen.height - 450 * screenHeight - d * ((throwableCards[i].GetComponent<RectTransform>().rect.height / 3) * 0.7f) * screenHeight), .5f).OnComplete(() =>
                        {
                            movingCard.GetComponent<Card>().isMoving = false;
                        });
                        throwableCards[i].GetComponent<Card>().isMoving = true;
                    }
                    throwableCards[i].GetComponent<Card>().cardToOpen.Clear();
                    // Covering slots are i + 6 + e and i + 7 + e. Slot 3 (e 0) is covered by 9 and
                    // 10, slot 5 (e 1) by 12 and 13, and slot 8 (e 2) by 16 and 17.
                    if (throwableCards[i + 6 + e] != null)
                    {
                        throwableCards[i].GetComponent<Card>().cardToOpen.Add(throwableCards[i + 6 + e]);
                    }


                    if (throwableCards[i + 7 + e] != null)
                    {
                        throwableCards[i].GetComponent<Card>().cardToOpen.Add(throwableCards[i + 7 + e]);
                    }

                    if (throwableCards[i].GetComponent<Card>().cardToOpen.Count > 0)
                    {
                        if (throwableCards[i].GetComponent<Image>().sprite != card_BG && throwableCards[i].GetComponent<Card>().isRotating == false)
                        {
                            DoFlip(throwableCards[i]);
                        }
                    }
                }
                j++;
                // After column 9 the walk moves on to row 2.
                if (j == 10)
                {
                    j = 1;
                    d = 2;
                }
            }
            else if (d == 2)
            {
                if (throwableCards[i] != null)
                {
                    bool inPlace = false;
                    // Row 2 uses all nine columns, at j * Screen.width / 10 (0.1 to 0.9 of the
                    // width), two row steps down.
                    if (throwableCards[i].position.x + 1 >= j * (Screen.width / 10f))
                    {
                        if (throwableCards[i].position.x - 1 <= j * (Screen.width / 10f))
                        {
                            if (throwableCards[i].position.y + 1 >= Screen.height - 450 * screenHeight - d * ((throwableCards[i].GetComponent<RectTransform>().rect.height / 3) * 0.7f) * screenHeight)
                            {
                                if (throwableCards[i].position.y - 1 <= Screen.height - 450 * screenHeight - d * ((throwableCards[i].GetComponent<RectTransform>().rect.height / 3) * 0.7f) * screenHeight)
                                {
                                    throwableCards[i].GetComponent<Card>().isMoving = false;
                                    inPlace = true;
                                }
                            }
                        }
                    }
                    if (!inPlace)
                    {
                        Transform movingCard = throwableCards[i];
                        throwableCards[i].DOMove(new Vector3(j * (Screen.width / 10f), Screen.height - 450 * screenHeight - d * ((throwableCards[i].GetComponent<RectTransform>().rect.height / 3) * 0.7f) * screenHeight), .5f).OnComplete(() =>
                        {
                            movingCard.GetComponent<Card>().isMoving = false;
                        });
                        throwableCards[i].GetComponent<Card>().isMoving = true;
                    }
                    throwableCards[i].GetComponent<Card>().cardToOpen.Clear();
                    // Covered by slots i + 9 and i + 10: slot 9 by 18 and 19, and slot 17 by 26
                    // and 27.
                    if (throwableCards[i + 9] != null)
                    {
                        throwableCards[i].GetComponent<Card>().cardToOpen.Add(throwableCards[i + 9]);
                    }


                    if (throwableCards[i + 10] != null)
                    {
                        throwableCards[i].GetComponent<Card>().cardToOpen.Add(throwableCards[i + 10]);
                    }

                    if (throwableCards[i].GetComponent<Card>().cardToOpen.Count > 0)
                    {
                        if (throwableCards[i].GetComponent<Image>().sprite != card_BG && throwableCards[i].GetComponent<Card>().isRotating == false)
                        {
                            DoFlip(throwableCards[i]);
                        }
                    }
                }
                j++;
                if (j == 10)
                {
                    j = 1;
                    d = 3;
                }
            }
            else if (d == 3)
            {
                if (throwableCards[i] != null)
                {
                    bool inPlace = false;
                    // The bottom row of ten sits at j * Screen.width / 10 - Screen.width / 20
                    // (0.05 to 0.95 of the width), three row steps down.
                    if (throwableCards[i].position.x + 1 >= j * (Screen.width / 10f) - (Screen.width / 20f))
                    {
                        if (throwableCards[i].position.x - 1 <= j * (Screen.width / 10f) - (Screen.width / 20f))
                        {
                            if (throwableCards[i].position.y + 1 >= Screen.height - 450 * screenHeight - d * ((throwableCards[i].GetComponent<RectTransform>().rect.height / 3) * 0.7f) * screenHeight)
                            {
                                if (throwableCards[i].position.y - 1 <= Screen.height - 450 * screenHeight - d * ((throwableCards[i].GetComponent<RectTransform>().rect.height / 3) * 0.7f) * screenHeight)
                                {
                                    throwableCards[i].GetComponent<Card>().isMoving = false;
                                    inPlace = true;
                                }
                            }
                        }
                    }
                    if (!inPlace)
                    {
                        Transform movingCard = throwableCards[i];
                        throwableCards[i].DOMove(new Vector3(j * (Screen.width / 10f) - (Screen.width / 20f), Screen.height - 450 * screenHeight - d * ((throwableCards[i].GetComponent<RectTransform>().rect.height / 3) * 0.7f) * screenHeight), .5f).OnComplete(() =>
                        {
                            movingCard.GetComponent<Card>().isMoving = false;
                        });
                        throwableCards[i].GetComponent<Card>().isMoving = true;
                    }
                    // Nothing covers the bottom row, so these cards get their face sprite directly
                    // and their cardToOpen is not rebuilt.
                    if (throwableCards[i].GetComponent<Card>())
                    {
                        throwableCards[i].GetComponent<Image>().sprite = throwableCards[i].GetComponent<Card>().cardSprite;
                    }
                }
                j++;
            
            }
        }
        // Eases back to screenRatio any pyramid card whose scale was left alone above because it
        // was tweening.
        foreach (Transform child in throwableCards)
        {
            if (child != null)
            {
                if (child.localScale.x != screenRatio)
                {
                    child.transform.DOScale(screenRatio, .5f);
                }
            }

        }
        // fl_multi advances for every stock card, including cards skipped because they are
        // tweening, so each card keeps its own fan position.
        float fl_multi = 10;
        foreach (Transform child in deckList)
        {
            if (DOTween.IsTweening(child) == false)
            {
                child.DOMove(new Vector3(Screen.width / 2.5f - Screen.width / 5f + fl_multi * screenWidth, 300 * screenHeight), .5f);
            }
            fl_multi += 10;
        }
        // All waste cards share one spot, the pile position set in CreateDeck.
        foreach (Transform child in throwedList)
        {
            if (DOTween.IsTweening(child) == false)
            {
                child.DOMove(new Vector2(Screen.width - Screen.width / 3.5f, 300 * screenHeight), .5f);
            }
        }
        // Restores draw order from names: "Card_12".Replace("Card", "") gives "_12", and
        // Split('_') gives ["", "12"], so element 1 parses to 12 and the card goes to sibling
        // index 12. Cards still moving keep their current place, and waste cards are not
        // re-indexed here.
        foreach (Transform child in throwableCards)
        {
            if (child != null)
            {
                if (child.GetComponent<Card>().isMoving == false)
                {
                    result1 = child.name.Replace("Card", string.Empty);
                    _array1 = result1.Split('_');
                    number1 = int.Parse(_array1[1]);
                    child.SetSiblingIndex(number1);
                    
                }
            }
        }

        // Stock cards are re-indexed the same way, so a higher-numbered stock card, such as a
        // bonus card from RewardedGift, is drawn above lower-numbered ones.
        foreach (Transform child in deckList)
        {
            if (child != null)
            {
                result1 = child.name.Replace("Card", string.Empty);
                _array1 = result1.Split('_');
                number1 = int.Parse(_array1[1]);
                child.SetSiblingIndex(number1);
                
            }
        }
        
    }
    //تحرك الورقات__________________________________________________________________________
    public void onDeckCardClick()
    {
        // currentSelectedGameObject is the stock card just tapped. Only the top card, the last of
        // deckList, is accepted, and only when it is not mid-flip.
        GameObject ClickedCard = EventSystem.current.currentSelectedGameObject;
        if (deckList[deckList.Count - 1] == ClickedCard.transform)
        {
            if (ClickedCard.transform.GetComponent<Card>().isRotating == false)
            {
                audioC.GetComponent<AudioSource>().Play();
                // Removing the Button stops the card from being tapped again on the waste; Undo
                // gives it a new one.
                Destroy(ClickedCard.transform.GetComponent<Button>());
                // This card's rank becomes the one the next pyramid tap is matched against.
                currentNumber = ClickedCard.transform.GetComponent<Card>()._cardnumber;
                DoFlip(ClickedCard.transform);
                ClickedCard.transform.DOMove(throwedList[0].position, .5f);
                // Last sibling draws it above the waste cards it lands on.
                ClickedCard.transform.SetAsLastSibling();

                deckList.Remove(ClickedCard.transform);
                throwedList.Add(ClickedCard.transform);
                //0 game goes on, 1 won, 2 no moves left

                int state = 1;
                // The round is won when every pyramid slot is null.
                foreach (Transform item in throwableCards)
                {
                    if (item != null)
                    {
                        state = 0;
                        break;
                    }
                }
                // With cards left and the stock empty, the round is lost unless an uncovered
                // pyramid card (empty cardToOpen) is one rank above or below the top waste card,
                // with 14 and 2 also adjacent. Example: top waste 14 and an uncovered 2 keep state
                // 0.
                if (state == 0 && deckList.Count == 0)
                {
                    state = 2;
                    foreach (Transform item in throwableCards)
                    {
                        if (item != null)
                        {
                            if (item.GetComponent<Card>().cardToOpen.Count == 0)
                            {
                                if (item.GetComponent<Card>()._cardnumber + 1 == throwedList[throwedList.Count - 1].GetComponent<Card>()._cardnumber ||
                                        item.GetComponent<Card>()._cardnumber == throwedList[throwedList.Count - 1].GetComponent<Card>()._cardnumber + 1 ||
                                        (
                                        (item.GetComponent<Card>()._cardnumber == 14 && throwedList[throwedList.Count - 1].GetComponent<Card>()._cardnumber == 2) ||
                                        (item.GetComponent<Card>()._cardnumber == 2 && throwedList[throwedList.Count - 1].GetComponent<Card>()._cardnumber == 14)
                                        ))
                                {
                                    state = 0;
                                    break;
                                }

                            }

                        }
                    }
                }
                // A win stops the clock, copies the time and score into the end panel, and slides
                // the result box in after 0.5 s.
                if (state == 1)
                {
                    CancelInvoke("InvokeTimer");
                    gameEndText.GetComponent<Text>().text = "YOU WON";

                    if (Application.systemLanguage.ToString() == "Turkish")
                    {
                        gameEndText.GetComponent<Text>().text = "KAZANDINIZ";
                    }
                    gameEndPanel.gameObject.SetActive(true);
                    // Fades the panel image from the alpha 0 set in CleanGame up to 150/255.
                    gameEndPanel.GetComponent<Image>().DOFade(150f / 255f, fadetime);
                    // Both boxes are parked just above the top edge of the screen; only the one
                    // tweened to the panel's local origin is brought down.
                    gameEndPanel.GetChild(0).position = new Vector2(Screen.width / 2, Screen.height + gameEndPanel.GetChild(0).GetComponent<RectTransform>().rect.height / 2 + 20 * screenHeight);
                    gameEndPanel.GetChild(1).position = new Vector2(Screen.width / 2, Screen.height + gameEndPanel.GetChild(0).GetComponent<RectTransform>().rect.height / 2 + 100 * screenHeight);
                    gameEndPanel.GetChild(0).DOLocalMove(Vector2.zero, .3f).SetDelay(.5f);
                    endtime.GetComponent<Text>().text = Timer.GetComponent<Text>().text;
                    endpoint.GetComponent<Text>().text = point_text.GetComponent<Text>().text;
                    FireBaseManager.SendEventWhenSingleWin();
                    AdManager.instance.ShowInterstitalAdmob();
                    winSound.GetComponent<AudioSource>().Play();    
                    
                }
                else if (state == -1 || state == 2)
                {
                    CancelInvoke("InvokeTimer");
                    gameEndText.GetComponent<Text>().text = "GAME OVER";

                    if (Application.systemLanguage.ToString() == "Turkish")
                    {
                        gameEndText.GetComponent<Text>().text = "OYUN BİTTİ";
                    }
                    gameEndPanel.gameObject.SetActive(true);
                    gameEndPanel.GetComponent<Image>().DOFade(150f / 255f, fadetime);
                    gameEndPanel.GetChild(0).position = new Vector2(Screen.width / 2, Screen.height + gameEndPanel.GetChild(0).GetComponent<RectTransform>().rect.height / 2 + 20 * screenHeight);
                    gameEndPanel.GetChild(1).position = new Vector2(Screen.width / 2, Screen.height + gameEndPanel.GetChild(0).GetComponent<RectTransform>().rect.height / 2 + 100 * screenHeight);

                    endtime.GetComponent<Text>().text = Timer.GetComponent<Text>().text;
                    endpoint.GetComponent<Text>().text = point_text.GetComponent<Text>().text;
                    // When a rewarded video is ready, the offer box (child 1) slides in instead,
                    // and the lose event, interstitial and lose sound are not sent here;
                    // finishGame sends them.
                    if (Advertisement.IsReady("rewardedVideo") == false)
                    {
                        gameEndPanel.GetChild(0).DOLocalMove(Vector2.zero, .3f).SetDelay(.5f);
                        FireBaseManager.SendEventWhenSingleLose();
                        AdManager.instance.ShowInterstitalAdmob();
                        loseSound.GetComponent<AudioSource>().Play();

                    }
                    else
                    {

                        gameEndPanel.GetChild(1).DOLocalMove(Vector2.zero, .3f).SetDelay(.5f);
                    }
                }
                // Lays the table out again, with the drawn card now part of the waste.
                SortPyramid();
            }
        }
    }
    //مؤقت_____________________________________________________________________________
    public void InvokeTimer()
    {
        // Called once a second: shows the count as mm:ss with each part padded to two digits, then
        // advances it. Example: second 75 gives "01:15" and 605 gives "10:05"; past 99 minutes the
        // minutes run to three digits.
        string minutes = string.Empty;
        string seconds = string.Empty;
        
        minutes = (second / 60).ToString();
        seconds = (second % 60).ToString();
        
        // Ten minutes or more need no leading zero; the seconds get the same test in each branch.
        if ((second / 60) > 9)
        {
            if ((second % 60) > 9)
            {

                Timer.GetComponent<Text>().text = minutes + ":" + seconds;
            }
            else
            {

                Timer.GetComponent<Text>().text = minutes + ":0" + seconds;
            }
        }
        else
        {
            if ((second % 60) > 9)
            {
                Timer.GetComponent<Text>().text = "0" + minutes + ":" + seconds;
            }
            else
            {
                Timer.GetComponent<Text>().text = "0" + minutes + ":0" + seconds;
            }
        }
        second++;
    }
      
    //تحرك الورقات_____________________________________________________________________
    public void onCardClick()
    {
        // Taps on a card without a Card component, on a card showing its back, or on a card
        // mid-flip do nothing at all.
        GameObject ClickedCard = EventSystem.current.currentSelectedGameObject;
        if ((ClickedCard.GetComponent<Card>() == true) && ClickedCard.GetComponent<Image>().sprite.name != "cardBG" && ClickedCard.transform.GetComponent<Card>().isRotating == false)
        {
            // A card is playable when its rank is one away from currentNumber, with 14 and 2 also
            // adjacent. Example: currentNumber 7 accepts 6 or 8, and currentNumber 14 accepts 13
            // or 2.
            if (currentNumber + 1 == ClickedCard.transform.GetComponent<Card>()._cardnumber ||
                currentNumber - 1 == ClickedCard.transform.GetComponent<Card>()._cardnumber ||
                ((currentNumber == 14 && ClickedCard.transform.GetComponent<Card>()._cardnumber == 2) || (currentNumber == 2 && ClickedCard.transform.GetComponent<Card>()._cardnumber == 14)))
            {
                // isPressed makes the +100 a one-time award per card: a card put back by Undo and
                // played again scores nothing.
                if (ClickedCard.transform.GetComponent<Card>().isPressed == false)
                {
                    audioC.GetComponent<AudioSource>().Play();
                    Points += 100;
                    point_text.GetComponent<Text>().text = Points.ToString();
                    ClickedCard.transform.GetComponent<Card>().isPressed = true;
                    // Floating "+100" label: spawned 60 * screenHeight under the score, faded in
                    // and out over 0.2 s each, moved to 120 * screenHeight under the score in 0.4
                    // s, then destroyed.
                    GameObject earneditem = Instantiate(earnedContainer, earnedCoinsTransform);
                    earneditem.SetActive(true);
                    earneditem.transform.position = new Vector2(point_text.position.x, point_text.position.y - 60f * screenHeight);
                    earneditem.transform.GetChild(0).GetComponent<Text>().text = "+100";
                    earneditem.transform.GetChild(0).GetComponent<Text>().color = new Color(0.101960786f, 0.7411765f, 0.13725491f);
                    earneditem.transform.GetComponent<Image>().DOFade(1, .2f).OnComplete(() =>
                    {
                        earneditem.transform.GetComponent<Image>().DOFade(0, .2f);
                    });
                    earneditem.transform.GetChild(0).GetComponent<Text>().DOFade(1, .2f).OnComplete(() =>
                    {
                        earneditem.transform.GetChild(0).GetComponent<Text>().DOFade(0, .2f);
                    });
                    earneditem.transform.DOMove(new Vector2(point_text.position.x, point_text.position.y - 120 * screenHeight), 0.4f).OnComplete(() =>
                    {
                        Destroy(earneditem);
                    });
                }
                // The card joins the waste at the position of its first card and takes the waste
                // scale.
                ClickedCard.transform.DOMove(throwedList[0].position, .5f);
                throwedList.Add(ClickedCard.transform);
                ClickedCard.transform.DOScale(screenRatio * 1.8f, .5f);
                // Frees the card's slot, keeping the indexes. Cards whose cardToOpen is already
                // empty get their face sprite here. cardToOpen still lists the card just played
                // until SortPyramid rebuilds it, so the cards it covered are not changed in this
                // pass.
                for (int i = 0; i < throwableCards.Count; i++)
                {
                    if (throwableCards[i] == ClickedCard.transform)
                    {
                        throwableCards[i] = null;
                    }
                    
                    
                    if (throwableCards[i] != null)
                    {if (throwableCards[i].GetComponent<Card>().cardToOpen.Count == 0)
                        {
                            throwableCards[i].transform.GetComponent<Image>().sprite = throwableCards[i].transform.GetComponent<Card>().cardSprite;
                        }
                    }
                    
                }
                // currentNumber, the draw order and the Button removal are settled before
                // SortPyramid, which then rebuilds the covering lists without the freed slot.
                currentNumber = ClickedCard.transform.GetComponent<Card>()._cardnumber;
                ClickedCard.transform.SetAsLastSibling();
                Destroy(ClickedCard.transform.GetComponent<Button>());
                SortPyramid();
                // Second pass, after SortPyramid: any card whose covering list has just become
                // empty but still shows its back is flipped face up, revealing what the played
                // card uncovered.
                for (int i = 0; i < throwableCards.Count; i++)
                {
                    if (throwableCards[i] == ClickedCard.transform)
                    {
                        throwableCards[i] = null;
                    }
                    if (throwableCards[i] != null)
                    {
                        if (throwableCards[i].GetComponent<Card>().cardToOpen.Count == 0)
                        { 
                            if (throwableCards[i].GetComponent<Image>().sprite == card_BG)
                        {
    
                            DoFlip(throwableCards[i]);
                        }
                    }
                }
                }
                //لكي ينقلب
                
            }
            // The end-of-round test runs after any accepted tap on a face-up card, matched or not,
            // with the same rules as in onDeckCardClick.
            int state = 1;
            foreach (Transform item in throwableCards)
            {
                if (item != null)
                {
                    state = 0;
                    break;
                }
            }

            if (state == 0 && deckList.Count == 0)
            {
                state = 2;
                foreach (Transform item in throwableCards)
                {
                    if (item != null)
                    {
                        if (item.GetComponent<Card>().cardToOpen.Count == 0)
                        {
                            if (item.GetComponent<Card>()._cardnumber + 1 == throwedList[throwedList.Count - 1].GetComponent<Card>()._cardnumber ||
                                    item.GetComponent<Card>()._cardnumber == throwedList[throwedList.Count - 1].GetComponent<Card>()._cardnumber + 1 ||
                                    (
                                    (item.GetComponent<Card>()._cardnumber == 14 && throwedList[throwedList.Count - 1].GetComponent<Card>()._cardnumber == 2) ||
                                    (item.GetComponent<Card>()._cardnumber == 2 && throwedList[throwedList.Count - 1].GetComponent<Card>()._cardnumber == 14)
                                    ))
                            {
                                state = 0;
                                break;
                            }
                        }
                    }
                }
            }
            AdManager.instance.IsLoadedUnityAd();
            print("end : " + state);
            // Same win handling as in onDeckCardClick: stop the clock, fill and show the end
            // panel, slide the result box in, then send the win event, show an interstitial and
            // play the win sound.
            if (state == 1)
            {
                CancelInvoke("InvokeTimer");

                gameEndText.GetComponent<Text>().text = "YOU WON";
                if (Application.systemLanguage.ToString() == "Turkish")
                {
                    gameEndText.GetComponent<Text>().text = "KAZANDINIZ";
                }
                gameEndPanel.gameObject.SetActive(true);
                gameEndPanel.GetComponent<Image>().DOFade(150f / 255f, fadetime);
                gameEndPanel.GetChild(0).position = new Vector2(Screen.width / 2, Screen.height + gameEndPanel.GetChild(0).GetComponent<RectTransform>().rect.height / 2 + 20 * screenHeight);
                gameEndPanel.GetChild(1).position = new Vector2(Screen.width / 2, Screen.height + gameEndPanel.GetChild(0).GetComponent<RectTransform>().rect.height / 2 + 100 * screenHeight);
                gameEndPanel.GetChild(0).DOLocalMove(Vector2.zero, .3f).SetDelay(.5f);
                endtime.GetComponent<Text>().text = Timer.GetComponent<Text>().text;
                endpoint.GetComponent<Text>().text = point_text.GetComponent<Text>().text;
                FireBaseManager.SendEventWhenSingleWin();
                AdManager.instance.ShowInterstitalAdmob();
                winSound.GetComponent<AudioSource>().Play();
            }
            else if (state == -1 || state == 2)
            {
                CancelInvoke("InvokeTimer");
                
                gameEndText.GetComponent<Text>().text = "GAME OVER";
                if (Application.systemLanguage.ToString() == "Turkish")
                {
                    gameEndText.GetComponent<Text>().text = "OYUN BİTTİ";
                }
                gameEndPanel.gameObject.SetActive(true);
                gameEndPanel.GetComponent<Image>().DOFade(150f / 255f, fadetime);
                gameEndPanel.GetChild(0).position = new Vector2(Screen.width / 2, Screen.height + gameEndPanel.GetChild(0).GetComponent<RectTransform>().rect.height / 2 + 20 * screenHeight);
                gameEndPanel.GetChild(1).position = new Vector2(Screen.width / 2, Screen.height + gameEndPanel.GetChild(0).GetComponent<RectTransform>().rect.height / 2 + 100 * screenHeight);

                endtime.GetComponent<Text>().text = Timer.GetComponent<Text>().text;
                endpoint.GetComponent<Text>().text = point_text.GetComponent<Text>().text;
                // Same split as in onDeckCardClick: a ready rewarded video shows the offer box
                // (child 1) in place of the result box.
                if (Advertisement.IsReady("rewardedVideo") == false)
                {
                    print("12");
                    gameEndPanel.GetChild(0).DOLocalMove(Vector2.zero, .3f).SetDelay(.5f);
                    FireBaseManager.SendEventWhenSingleLose();
                    AdManager.instance.ShowInterstitalAdmob();
                    loseSound.GetComponent<AudioSource>().Play();
                }
                else
                {

                    gameEndPanel.GetChild(1).DOLocalMove(Vector2.zero, .3f).SetDelay(.5f);
                }
                print("12");
            }
            SortPyramid();
        }
    }
    //اللعبة انتهت؟______________________________________________________________________
    public void finishGame()
    {
        
       // Ends a lost round from the rewarded offer, and does so only when the stock is empty. It
       // sends the offer box (child 1) back above the screen and slides the result box in. It also
       // sends the lose event, interstitial and lose sound that were held back when the offer was
       // shown.
       if (deckList.Count == 0)
        {
            Debug.Log("Deneme Test");
            gameEndPanel.GetChild(1).position = new Vector2(Screen.width / 2, Screen.height + gameEndPanel.GetChild(0).GetComponent<RectTransform>().rect.height / 2 + 100 * screenHeight);
            gameEndPanel.GetChild(0).DOLocalMove(Vector2.zero, .3f).SetDelay(.5f);
            FireBaseManager.SendEventWhenSingleLose();
            AdManager.instance.ShowInterstitalAdmob();
            loseSound.GetComponent<AudioSource>().Play();
        }     
    }
    //تقييم________________________________________________________________________
    void RateBoxDefaults()
    {
        // English prompt texts, replaced as a set when the system language is Turkish.
        RB_Title = "Do you like our game?";
        RB_Message = "Please support us by voting.";
        RB_Rate = "Yes";
        RB_Post = "Late";
        RB_Reject = "No";
        if (Application.systemLanguage.ToString()=="Turkish")
        {
            RB_Title= "Oyunumuzu beğendiniz mi?";
            RB_Message= "Lütfen oy vererek bizi destekleyiniz.";
            RB_Rate= "Evet";
            RB_Post= "Daha Sonra";
            RB_Reject= "Hayır";
        }
        
    }

    /// <summary>
    /// Waits one second after Start, copies the texts from RateBoxDefaults into RateBox's default
    /// settings and asks RateBox to show its prompt. RateBoxDefaults has to run first, or the five
    /// fields are still null.
    /// </summary>
    IEnumerator ratebox() 
        {      
        yield return new WaitForSeconds(1f);
        RateBoxDefaults();
        PaperPlaneTools.RateBox.Instance.DefaultTextSettings.Title = RB_Title;
        PaperPlaneTools.RateBox.Instance.DefaultTextSettings.Message = RB_Message;
        PaperPlaneTools.RateBox.Instance.DefaultTextSettings.RateButtonTitle = RB_Rate;
        PaperPlaneTools.RateBox.Instance.DefaultTextSettings.PostponeButtonTitle = RB_Post;
        PaperPlaneTools.RateBox.Instance.DefaultTextSettings.RejectButtonTitle = RB_Reject;
        PaperPlaneTools.RateBox.Instance.Show();
    }
    //إعدادات____________________________________________________________________________
    public void OpenSettings()
    {
        // Toggles the popup on its active state. Opening activates it and tweens its scale to 1
        // and each listed child image or text to full alpha over fadetime. Closing tweens the same
        // values to 0 and deactivates the popup only when the scale tween ends. The child paths
        // are fixed, so the popup's hierarchy must keep this layout.
        if (settingsPopUp.gameObject.activeInHierarchy == false)
        {
            settingsPopUp.gameObject.SetActive(true);
            settingsPopUp.DOScale(1, fadetime);
            settingsPopUp.GetChild(1).GetComponent<Image>().DOFade(1, fadetime);
            settingsPopUp.GetChild(1).GetChild(0).GetComponent<Image>().DOFade(1, fadetime);
            settingsPopUp.GetChild(1).GetChild(0).GetChild(0).GetComponent<Image>().DOFade(1, fadetime);
            settingsPopUp.GetChild(1).GetChild(0).GetChild(0).GetChild(0).GetComponent<Text>().DOFade(1, fadetime);
            settingsPopUp.GetChild(1).GetChild(0).GetChild(1).GetComponent<Text>().DOFade(1, fadetime);
            settingsPopUp.GetChild(1).GetChild(1).GetComponent<Image>().DOFade(1, fadetime);
            settingsPopUp.GetChild(1).GetChild(1).GetChild(0).GetComponent<Image>().DOFade(1, fadetime);
            settingsPopUp.GetChild(1).GetChild(1).GetChild(0).GetChild(0).GetComponent<Text>().DOFade(1, fadetime);
        }
        else
        {
            settingsPopUp.DOScale(0, fadetime).OnComplete(() =>
            {
                settingsPopUp.gameObject.SetActive(false);
            });
            settingsPopUp.GetChild(1).GetComponent<Image>().DOFade(0, fadetime);
            settingsPopUp.GetChild(1).GetChild(0).GetComponent<Image>().DOFade(0, fadetime);
            settingsPopUp.GetChild(1).GetChild(0).GetChild(0).GetComponent<Image>().DOFade(0, fadetime);
            settingsPopUp.GetChild(1).GetChild(0).GetChild(0).GetChild(0).GetComponent<Text>().DOFade(0, fadetime);
            settingsPopUp.GetChild(1).GetChild(0).GetChild(1).GetComponent<Text>().DOFade(0, fadetime);
            settingsPopUp.GetChild(1).GetChild(1).GetComponent<Image>().DOFade(0, fadetime);
            settingsPopUp.GetChild(1).GetChild(1).GetChild(0).GetComponent<Image>().DOFade(0, fadetime);
            settingsPopUp.GetChild(1).GetChild(1).GetChild(0).GetChild(0).GetComponent<Text>().DOFade(0, fadetime);
        }
    }

    //الرجوع_____________________________________________________________________________
    public void Undo()
    {
        // Undo costs 200 points; below that it only shows a warning and returns.
        if (Points < 200)
        {
            // The warning starts only when its panel is fully transparent, so repeated taps during
            // the 0.5 s fade-in and 4 s fade-out do not restart it.
            if (warningPanel.GetComponent<Image>().color.a == 0)
            {
                warningPanel.GetChild(0).GetComponent<Text>().color = new Color(1, 0.7411765f, 0.13725491f);
                if (Application.systemLanguage.ToString() == "Turkish")
                {
                    warningPanel.GetChild(0).GetComponent<Text>().text = "Hamlenizi geri almak için en az 200 puanınız olmalıdır.";
                }
                else
                {
                    warningPanel.GetChild(0).GetComponent<Text>().text = "You must have at least 200 points to undo your move.";
                }
                warningPanel.GetComponent<Image>().DOFade(1, 0.5f).OnComplete(() =>
                {
                    warningPanel.GetComponent<Image>().DOFade(0, 4f);
                });
                warningPanel.GetChild(0).GetComponent<Text>().DOFade(1, 0.5f).OnComplete(() =>
                {
                    warningPanel.GetChild(0).GetComponent<Text>().DOFade(0, 4f);
                });
            }
            return;
        }
        int itemid = -1;
        // The first waste card can never be undone; with only that card left nothing happens and
        // no points are taken.
        if (throwedList.Count > 1)
        {
            audioC.GetComponent<AudioSource>().Play();
            // The creation number in the name tells where the card came from: under 28 it was a
            // pyramid card, otherwise a stock card, including bonus cards numbered 52 onwards.
            result = throwedList[throwedList.Count - 1].name.Replace("Card", string.Empty);
            _array = result.Split('_');
            itemid = int.Parse(_array[1]);
            Points -= 200;
            point_text.GetComponent<Text>().text = Points.ToString();

            // Floating "-200" label under the undo button, animated like the +100 in onCardClick.
            GameObject earneditem = Instantiate(earnedContainer, earnedCoinsTransform);
            earneditem.SetActive(true);
            earneditem.transform.position = new Vector2(undoButton.position.x, undoButton.position.y - 60f * screenHeight);
            earneditem.transform.GetChild(0).GetComponent<Text>().text = "-200";
            earneditem.transform.GetChild(0).GetComponent<Text>().color = new Color(0.9411765f, 0.14509805f, 0.14509805f);
            earneditem.transform.GetComponent<Image>().DOFade(1, .2f).OnComplete(() =>
            {
                earneditem.transform.GetComponent<Image>().DOFade(0, .2f);
            });
            earneditem.transform.GetChild(0).GetComponent<Text>().DOFade(1, .2f).OnComplete(() =>
            {
                earneditem.transform.GetChild(0).GetComponent<Text>().DOFade(0, .2f);
            });
            earneditem.transform.DOMove(new Vector2(undoButton.position.x, undoButton.position.y - 120 * screenHeight), 0.4f).OnComplete(() =>
            {
                Destroy(earneditem);
            });
        
            
            // A pyramid card gets a new Button and goes back into its own slot; SortPyramid then
            // restores that slot's position, scale and covering list.
            if (itemid < 28)
            {

                throwedList[throwedList.Count - 1].gameObject.AddComponent<Button>();
                Button btn = throwedList[throwedList.Count - 1].gameObject.GetComponent<Button>();
                btn.onClick.AddListener(onCardClick);
                throwableCards[itemid] = throwedList[throwedList.Count - 1];
                throwedList.RemoveAt(throwedList.Count - 1);
            }
            else
            {
                // A stock card gets a new Button, is flipped face down and sent to the next fan
                // position. With deckList.Count cards left, x uses 10 + 10 * Count as fl_multi,
                // the same value SortPyramid gives the new last card. Example: 5 cards left puts
                // it 60 * screenWidth past Screen.width / 5. Portrait uses y 300 * screenHeight
                // and landscape 200.
                throwedList[throwedList.Count - 1].gameObject.AddComponent<Button>();
                Button btn = throwedList[throwedList.Count - 1].gameObject.GetComponent<Button>();
                btn.onClick.AddListener(onDeckCardClick);
                DoFlip(throwedList[throwedList.Count - 1]);

                if (Screen.orientation == ScreenOrientation.Portrait)
                {
                    throwedList[throwedList.Count - 1].DOMove(new Vector3(Screen.width / 2.5f - Screen.width / 5f + 10 * screenWidth + (10 * deckList.Count) * screenWidth, 300 * screenHeight), .5f);
                }
                else
                {
                    throwedList[throwedList.Count - 1].DOMove(new Vector3(Screen.width / 2.5f - Screen.width / 5f + 10 * screenWidth + (10 * deckList.Count) * screenWidth, 200 * screenHeight), .5f);
                }
                // Added last, so it is once again the top of the stock.
                deckList.Add(throwedList[throwedList.Count - 1]);
                throwedList.RemoveAt(throwedList.Count - 1);
            }

            // The card now on top of the waste sets the rank for the next match.
            currentNumber = throwedList[throwedList.Count - 1].GetComponent<Card>()._cardnumber;
            SortPyramid();
        }
    }
}
