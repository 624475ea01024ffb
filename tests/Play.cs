using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The start's scene on the engine stand-in, run in frames of a set length, with what the stand-ins write
// captured.
public sealed class Play : IDisposable
{
    const float FrameLength = 0.02f;
    // The order in which the 28 pyramid slots can be cleared: each card is uncovered by the ones before it.
    static readonly int[] PyramidOrder = { 18, 19, 20, 21, 22, 23, 24, 25, 26, 27, 9, 10, 11, 12, 13, 14, 15, 16, 17, 3, 4, 5, 6, 7, 8, 0, 1, 2 };
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;
    readonly string language = Environment.GetEnvironmentVariable("LANG");
    public readonly string dataPath = Path.Combine(Path.GetTempPath(), "tripeaks-test-" + Guid.NewGuid());
    public GameManager game;

    public Play(string lang = "en_US.UTF-8", RuntimePlatform platform = RuntimePlatform.Android)
    {
        Console.SetOut(output);
        Environment.SetEnvironmentVariable("LANG", lang);
        Start(platform);
    }

    public string Output
    {
        get { return output.ToString(); }
    }

    // A new start of the game on the same device: the engine is cleared, the saved settings stay.
    public void Start(RuntimePlatform platform = RuntimePlatform.Android)
    {
        Engine.Reset();
        Application.platform = platform;
        Application.persistentDataPath = dataPath;
        game = Scene.Build();
        // Until the deal has come to rest.
        Run(0.6f);
    }

    public void Run(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / FrameLength); i++)
        {
            Engine.Frame(FrameLength);
        }
    }

    // As the start clicks an object, but by the object itself.
    public void Click(Transform card)
    {
        Program.Click(card.GetComponent<Button>());
    }

    public string TextOf(Transform node)
    {
        return node.GetComponent<Text>().text;
    }

    public bool FaceUp(Transform card)
    {
        return card.GetComponent<Image>().sprite != game.card_BG;
    }

    // Gives the card a rank from 2 to 14, so that a test does not hang on the deal.
    public void Force(Transform card, int rank)
    {
        Card values = card.GetComponent<Card>();
        values.cardSprite = game.cardSprites[rank - 2];
        values.TileGetValue();
        if (FaceUp(card))
        {
            card.GetComponent<Image>().sprite = values.cardSprite;
        }
    }

    // Plays the first cards of the pyramid, ranks 3 and 2 in turn on an open 2.
    public void PlayPyramid(int count)
    {
        game.currentNumber = 2;
        for (int i = 0; i < count; i++)
        {
            Transform card = game.throwableCards[PyramidOrder[i]];
            Force(card, i % 2 == 0 ? 3 : 2);
            Click(card);
            Run(0.6f);
        }
    }

    // Draws the whole stock onto pyramid cards of rank 8; with the stock's ranks left at 4 the last draw
    // leaves no move.
    public void DrawAll(int stockRank = 4)
    {
        foreach (Transform card in game.throwableCards)
        {
            if (card != null)
            {
                Force(card, 8);
            }
        }
        foreach (Transform card in game.deckList.ToArray())
        {
            Force(card, stockRank);
        }
        while (game.deckList.Count > 0)
        {
            Click(game.deckList[game.deckList.Count - 1]);
        }
        Run(1f);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Environment.SetEnvironmentVariable("LANG", language);
        if (Directory.Exists(dataPath))
        {
            Directory.Delete(dataPath, true);
        }
    }
}
