/*
 * Checks that TileGetValue takes a card's suit, rank and type from its sprite name: "kupa_4" gives
 * Hearts, rank 5 and type 3, and "cardBG", which names no card, gives NONE and rank 0.
 */
using UnityEngine;
using Xunit;

public class CardTests
{
    [Fact]
    public void ReadsSuitAndRankFromTheSpriteName()
    {
        Engine.Reset();
        Card card = new GameObject("Card_0").AddComponent<Card>();
        card.cardSprite = new Sprite("kupa_4");
        card.TileGetValue();
        Assert.Equal(Card._Color.Hearts, card.typeOfItem);
        Assert.Equal(5, card._cardnumber);
        Assert.Equal(3, card.cardTypeNumber);

        card.cardSprite = new Sprite("cardBG");
        card.TileGetValue();
        Assert.Equal(Card._Color.NONE, card.typeOfItem);
        Assert.Equal(0, card._cardnumber);
    }
}
