/*
 * Gets each card's suit and rank from its sprite's name, once at Start and again whenever
 * TileGetValue is called. The flags and cardToOpen list hold per-card state that no method in this
 * class reads.
 */
using System.Collections.Generic;
using UnityEngine;

public class Card : MonoBehaviour
{
    public _Color typeOfItem;
    public enum _Color
    {
        NONE,
        Diamonds,
        Clubs,
        Hearts,
        Spades,
    }
    public Sprite cardSprite;
    public int _cardnumber;
    string result;
    string[] _array;
    public int cardTypeNumber;
    /// <summary>
    /// The index of the matching entry picks the suit and cardTypeNumber (index plus one).
    /// </summary>
    private string[] suitNames = new string[4] {
        "karo",
        "sinek",
        "kupa",
        "maca"
    };

    public List<Transform> cardToOpen;
    public bool isRotating;
    public bool isMoving;
    public bool isPressed;
    void Awake()
    {
        cardToOpen = new List<Transform>();
    }

    // Use this for initialization
    void Start()
    {
        ValuesWithName();
    }
    public void TileGetValue()
    {

        // Clearing first means a sprite name with no suit leaves NONE and 0 rather than old
        // values.
        typeOfItem = _Color.NONE;
        _cardnumber = 0;
        ValuesWithName();

    }

    void ValuesWithName()
    {

        string _objectName = null;
        if (cardSprite != null)
            _objectName = cardSprite.name;

        if (_objectName != null)
        {
            for (int i = 0; i < suitNames.Length; i++)
            {
                if (_objectName.Contains(suitNames[i]))
                {


                    // Example: "maca_4" loses "maca" to give "_4", which splits into "" and "4",
                    // so _cardnumber is 5, the suit is Spades and cardTypeNumber is 4.
                    result = _objectName.Replace(suitNames[i], string.Empty);

                    _array = result.Split('_');

                    if (i <= 3)
                    {
                        // A name with no part after the first underscore, or a part that is not a
                        // number, makes this line throw.
                        _cardnumber = int.Parse(_array[1]) + 1;
                    }


                    if (i == 0)
                    {
                        typeOfItem = _Color.Diamonds;
                        cardTypeNumber = i + 1;
                    }
                    else if (i == 1)
                    {
                        typeOfItem = _Color.Clubs;
                        cardTypeNumber = i + 1;
                    }
                    else if (i == 2)
                    {
                        typeOfItem = _Color.Hearts;
                        cardTypeNumber = i + 1;
                    }
                    else if (i == 3)
                    {
                        typeOfItem = _Color.Spades;
                        cardTypeNumber = i + 1;
                    }
                    // The first suit found in the name wins.
                    break;
                }
            }
        }
    }
}
