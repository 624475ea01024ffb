/*
 * Drives the whole card game through a Play session: each test builds the scene, then clicks
 * cards, fires named buttons with Program.Run and lets time pass with Run before reading the
 * GameManager's lists, texts and the captured console output. A fresh deal puts 52 cards under the
 * deck holder, split as 28 pyramid slots, 23 stock cards and 1 waste card. Tests pin card ranks
 * with Force, so outcomes do not rest on the shuffle, and run a little time after moves so that
 * slides and turns finish before positions or faces are read. Ads, analytics events and sounds are
 * checked as printed lines such as "sound: winSound".
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One test a job, through the start's scene and its clicks.
public class GameTests
{
    /// <summary>
    /// Compares only x and y, rounded to one decimal place, against the waste's first card, so a
    /// card played or drawn is expected to land on that same spot.
    /// </summary>
    static void AtWaste(GameManager game, Transform card)
    {
        Assert.Equal(game.throwedList[0].position.x, card.position.x, 1);
        Assert.Equal(game.throwedList[0].position.y, card.position.y, 1);
    }

    /// <summary>
    /// The state right after any deal, whether the first start or a new game: 28 + 23 + 1 = 52
    /// cards, score 0 and the clock at 00:00.
    /// </summary>
    static void Dealt(Play play)
    {
        GameManager game = play.game;
        Assert.Equal(52, game.deckHolder.childCount);
        // Played slots become null, so the count of non-null slots is the number of pyramid cards
        // still in place.
        Assert.Equal(28, game.throwableCards.Count(card => card != null));
        // The face-up slot indices must be exactly 18 through 27 in order, the bottom row of ten;
        // any other face-up slot fails the sequence comparison.
        Assert.Equal(Enumerable.Range(18, 10), Enumerable.Range(0, 28).Where(i => play.FaceUp(game.throwableCards[i])));
        Assert.Equal(23, game.deckList.Count);
        Assert.Single(game.throwedList);
        Assert.Equal(0, game.Points);
        Assert.Equal("0", play.TextOf(game.point_text));
        Assert.Equal("00:00", play.TextOf(game.Timer));
    }

    // The end panel has slid in with the lose event, carrying the game's time, the interstitial and the lose sound.
    static void Lost(Play play, string time)
    {
        Assert.Equal(0f, play.game.gameEndPanel.GetChild(0).localPosition.y, 1);
        // The event line carries the clock text, so callers pass the time they let run, such as
        // "00:02" after two seconds.
        Assert.Contains("event: game_finish_player_lose time=" + time, play.Output);
        Assert.Contains("interstitial shown", play.Output);
        Assert.Contains("sound: loseSound", play.Output);
    }

    /// <summary>
    /// LastOrDefault takes the last such root in Engine.Roots order and gives null when none is
    /// open, which tests use to check that a dialog has closed.
    /// </summary>
    static GameObject Dialog()
    {
        return Engine.Roots().LastOrDefault(root => root.name == "MNPopup");
    }

    [Fact]
    public void StartDealsTheTableAndStartsTheClock()
    {
        using (Play play = new Play())
        {
            GameManager game = play.game;
            Dealt(play);
            play.Run(2f);
            Assert.Equal("00:02", play.TextOf(game.Timer));
            Assert.Equal("NEW GAME", game.newgame1.text);
            Assert.Equal("ON", play.TextOf(game.soundText));
            Assert.Contains("event: game_start", play.Output);
            Assert.Contains("banner shown", play.Output);
            RectTransform topBar = game.topBar.GetComponent<RectTransform>();
            // The top bar is expected at -50 + 50 × 1.85 = 42.5 after the start; moved back to -50
            // by hand, it must stay there after 0.1 s more, so the offset is not reapplied each
            // frame.
            Assert.Equal(-50f + 50f * 1.85f, topBar.anchoredPosition.y, 3);
            topBar.anchoredPosition = new Vector2(0f, -50f);
            play.Run(0.1f);
            Assert.Equal(-50f, topBar.anchoredPosition.y, 3);
        }
    }

    [Fact]
    public void TurkishSystemGetsTurkishTexts()
    {
        // Started with the locale tr_TR.UTF-8, the labels checked below are expected in Turkish.
        using (Play play = new Play("tr_TR.UTF-8"))
        {
            GameManager game = play.game;
            Assert.Equal("YENİ OYUN", game.newgame1.text);
            Assert.Equal("SES", game.settingSound.text);
            Assert.Equal("AÇIK", play.TextOf(game.soundText));
            Assert.Equal("VİDEO İZLE", game.rewardedbuttontext.text);
        }
    }

    [Fact]
    public void PlayingCardsThatFollowMovesThemToTheWasteAndUncoversTheRowAbove()
    {
        using (Play play = new Play())
        {
            GameManager game = play.game;
            Transform first = game.throwableCards[18];
            Transform second = game.throwableCards[19];
            Transform uncovered = game.throwableCards[9];
            // After one pyramid play, slot 18 is empty and the waste rank is 3, while slot 9 stays
            // face down because slot 19 still covers it.
            play.PlayPyramid(1);
            Assert.Same(first, game.throwedList.Last());
            Assert.Null(game.throwableCards[18]);
            Assert.Equal(3, game.currentNumber);
            Assert.False(play.FaceUp(uncovered));
            // Rank 2 is one below 3, so slot 19 may follow; with both 18 and 19 gone, slot 9 above
            // them turns up, while slot 10 stays down because slot 20 still covers it.
            play.Force(second, 2);
            play.Click(second);
            play.Run(0.6f);
            Assert.Same(second, game.throwedList.Last());
            Assert.Equal(2, game.currentNumber);
            // Two plays at 100 points each give 200.
            Assert.Equal(200, game.Points);
            Assert.Equal("200", play.TextOf(game.point_text));
            AtWaste(game, second);
            Assert.True(play.FaceUp(uncovered));
            Assert.False(play.FaceUp(game.throwableCards[10]));
        }
    }

    [Fact]
    public void OnlyAFaceUpCardOneRankAwayCanBePlayedAnd14And2AreNeighbours()
    {
        using (Play play = new Play())
        {
            GameManager game = play.game;
            Transform card = game.throwableCards[18];
            // Rank 5 against a waste of 9 is four apart, so that click must do nothing; slot 0 is
            // face down, so even a forced 10, one away from 9, must be refused.
            play.Force(card, 5);
            game.currentNumber = 9;
            play.Click(card);
            Transform faceDown = game.throwableCards[0];
            play.Force(faceDown, 10);
            play.Click(faceDown);
            Assert.Same(card, game.throwableCards[18]);
            Assert.Same(faceDown, game.throwableCards[0]);
            Assert.Single(game.throwedList);

            // With the waste at 2, a 14 counts as one away because ranks wrap from 14 round to 2;
            // a 2 is then accepted on the 14 the other way round.
            play.Force(card, 14);
            game.currentNumber = 2;
            play.Click(card);
            play.Run(0.6f);
            Assert.Same(card, game.throwedList.Last());
            Transform next = game.throwableCards[19];
            play.Force(next, 2);
            play.Click(next);
            Assert.Same(next, game.throwedList.Last());
        }
    }

    [Fact]
    public void DrawingTakesOnlyTheTopCardOfTheStock()
    {
        using (Play play = new Play())
        {
            GameManager game = play.game;
            Transform top = game.deckList.Last();
            // deckList[0] is the bottom of the stock, so clicking it must leave all 23 cards; the
            // last entry is the top and the only one that can be drawn.
            play.Click(game.deckList[0]);
            Assert.Equal(23, game.deckList.Count);
            play.Click(top);
            play.Run(0.6f);
            Assert.Same(top, game.throwedList.Last());
            Assert.Equal(22, game.deckList.Count);
            // The top card is drawn whatever its rank, and the waste rank then becomes that card's
            // rank.
            Assert.Equal(top.GetComponent<Card>()._cardnumber, game.currentNumber);
            Assert.True(play.FaceUp(top));
            AtWaste(game, top);
        }
    }

    [Fact]
    public void ClearingThePyramidWins()
    {
        using (Play play = new Play())
        {
            GameManager game = play.game;
            // Clearing all 28 slots is expected to score 28 × 100 = 2800 and to end the game as
            // won.
            play.PlayPyramid(28);
            play.Run(1f);
            Assert.True(game.gameEndPanel.gameObject.activeSelf);
            Assert.Equal(0f, game.gameEndPanel.GetChild(0).localPosition.y, 1);
            Assert.Equal("YOU WON", play.TextOf(game.gameEndText));
            Assert.Equal("2800", play.TextOf(game.endpoint));
            string time = play.TextOf(game.Timer);
            Assert.Equal(time, play.TextOf(game.endtime));
            Assert.Contains("event: game_finish_player_won time=" + time, play.Output);
            Assert.Contains("interstitial shown", play.Output);
            Assert.Contains("sound: winSound", play.Output);
            // Two more seconds must leave the clock unchanged, so the clock stops once the game is
            // won.
            play.Run(2f);
            Assert.Equal(time, play.TextOf(game.Timer));
        }
    }

    [Fact]
    public void NoMoveLeftOffersTheRewardVideo()
    {
        using (Play play = new Play())
        {
            GameManager game = play.game;
            // On the default Android platform, running out of moves slides in panel child 1, the
            // reward offer, while child 0, the end screen, stays above the top of the screen, and
            // no lose event or sound is sent yet.
            play.DrawAll();
            Assert.True(game.gameEndPanel.gameObject.activeSelf);
            Assert.Equal(0f, game.gameEndPanel.GetChild(1).localPosition.y, 1);
            Assert.True(game.gameEndPanel.GetChild(0).position.y > Screen.height);
            Assert.Equal("GAME OVER", play.TextOf(game.gameEndText));
            Assert.DoesNotContain("game_finish_player_lose", play.Output);
            Assert.DoesNotContain("sound: loseSound", play.Output);
        }
    }

    [Fact]
    public void NoMoveLeftWithoutARewardVideoEndsTheGame()
    {
        // On LinuxPlayer no reward video is offered, so the game goes straight to the lose screen;
        // the two seconds run first make the event time "00:02".
        using (Play play = new Play(platform: RuntimePlatform.LinuxPlayer))
        {
            GameManager game = play.game;
            play.Run(2f);
            play.DrawAll();
            Assert.Equal("GAME OVER", play.TextOf(game.gameEndText));
            Lost(play, "00:02");
        }
    }

    [Fact]
    public void AnEmptyStockWithAMoveLeftGoesOn()
    {
        using (Play play = new Play())
        {
            play.DrawAll(9);
            Assert.False(play.game.gameEndPanel.gameObject.activeSelf);

            // The only move left is a card that a play has just uncovered and that is still turning when
            // the last draw, then a play, is judged.
            play.Start();
            GameManager game = play.game;
            // Every pyramid card is set to 12 and every stock card to 9, so nothing outside the
            // chain below can be played.
            foreach (Transform card in game.throwableCards)
            {
                play.Force(card, 12);
            }
            play.Force(game.throwableCards[18], 8);
            play.Force(game.throwableCards[19], 7);
            play.Force(game.throwableCards[9], 5);
            play.Force(game.throwableCards[20], 4);
            play.Force(game.throwableCards[10], 3);
            foreach (Transform card in game.deckList)
            {
                play.Force(card, 9);
            }
            play.Force(game.deckList[0], 6);
            while (game.deckList.Count > 1)
            {
                play.Click(game.deckList[game.deckList.Count - 1]);
            }
            // The waste holds 9 after the draws, so slot 18 (8) and then slot 19 (7) may follow;
            // taking both uncovers slot 9 (5), which is still turning when the last stock card, a
            // 6, is drawn straight after.
            play.Click(game.throwableCards[18]);
            play.Run(0.6f);
            play.Click(game.throwableCards[19]);
            play.Click(game.deckList[0]);
            play.Run(0.6f);
            Assert.False(game.gameEndPanel.gameObject.activeSelf);
            // Slot 9 (5) follows the 6 and slot 20 (4) follows the 5; removing 19 and 20 uncovers
            // slot 10 (3), another move, so the game must go on with four plays scored, 4 × 100 =
            // 400.
            play.Click(game.throwableCards[9]);
            play.Run(0.6f);
            play.Click(game.throwableCards[20]);
            play.Run(0.6f);
            Assert.False(game.gameEndPanel.gameObject.activeSelf);
            Assert.Equal(400, game.Points);
        }
    }

    [Fact]
    public void TheUnityRewardVideoAddsEightCardsOnce()
    {
        using (Play play = new Play())
        {
            GameManager game = play.game;
            play.DrawAll();
            string endTime = play.TextOf(game.endtime);
            // Taking the reward fills the empty stock with eight cards and hides the end panel,
            // and the clock runs on; a second Unity reward call must add nothing, leaving the
            // stock at 8.
            Program.Run("rewardedButton");
            Assert.Equal(8, game.deckList.Count);
            Assert.False(game.gameEndPanel.gameObject.activeSelf);
            play.Run(2f);
            Assert.NotEqual(endTime, play.TextOf(game.Timer));
            AdManager.instance.ShowRewardedVideoUnity();
            Assert.Equal(8, game.deckList.Count);
        }
    }

    [Fact]
    public void TheAdMobRewardVideoAddsEightCardsAndTheGameGoesOn()
    {
        using (Play play = new Play())
        {
            GameManager game = play.game;
            play.DrawAll();
            // The AdMob path is expected to add the same eight cards within a second and to send
            // no lose event.
            AdManager.instance.ShowRewardedVideo();
            play.Run(1f);
            Assert.Equal(8, game.deckList.Count);
            Assert.False(game.gameEndPanel.gameObject.activeSelf);
            Assert.DoesNotContain("game_finish_player_lose", play.Output);
        }
    }

    [Fact]
    public void FinishGameShowsTheEndPanel()
    {
        using (Play play = new Play())
        {
            GameManager game = play.game;
            play.Run(1f);
            play.DrawAll();
            // The finish button, pressed with the reward offer showing, is expected to slide the
            // offer, child 1, back above the screen and show the lose screen with the time
            // reached, 00:01.
            Program.Run("finishGameButton");
            play.Run(1f);
            Assert.True(game.gameEndPanel.GetChild(1).position.y > Screen.height);
            Lost(play, "00:01");
        }
    }

    [Fact]
    public void UndoNeeds200PointsAndPutsTheLastCardBackInItsSlot()
    {
        using (Play play = new Play())
        {
            GameManager game = play.game;
            // With 0 points undo is refused: the warning fades in within 0.5 s to an opacity above
            // 0.9, and the waste keeps its single card.
            Program.Run("undoButton");
            play.Run(0.5f);
            Assert.True(game.warningPanel.GetComponent<Image>().color.a > 0.9f);
            Assert.StartsWith("You must have at least 200 points", play.TextOf(game.warningPanel.GetChild(0)));
            Assert.Single(game.throwedList);

            // Two plays reach the 200 points undo needs; undo spends them, returns the second card
            // to slot 19, restores the waste rank 3 and turns slot 9 face down again.
            play.PlayPyramid(2);
            Transform last = game.throwedList.Last();
            Program.Run("undoButton");
            play.Run(0.6f);
            Assert.Same(last, game.throwableCards[19]);
            Assert.Equal(0, game.Points);
            Assert.Equal(3, game.currentNumber);
            Assert.False(play.FaceUp(game.throwableCards[9]));
            // The returned card can be played again, but the replay is expected to score nothing,
            // so points stay at 0.
            play.Click(last);
            Assert.Same(last, game.throwedList.Last());
            Assert.Equal(0, game.Points);
        }
    }

    [Fact]
    public void UndoPutsADrawnRewardCardBackOnTheStock()
    {
        using (Play play = new Play())
        {
            GameManager game = play.game;
            // The two plays pay for the undo; undoing a draw from the reward cards must put the
            // drawn card back face down on top of the stock, with the stock back at 8 and the
            // pyramid slots unchanged.
            play.PlayPyramid(2);
            play.DrawAll();
            Program.Run("rewardedButton");
            play.Run(0.6f);
            List<Transform> pyramid = game.throwableCards.ToList();
            Transform drawn = game.deckList.Last();
            play.Click(drawn);
            play.Run(0.6f);
            Program.Run("undoButton");
            play.Run(0.6f);
            Assert.Same(drawn, game.deckList.Last());
            Assert.Equal(8, game.deckList.Count);
            Assert.Equal(pyramid, game.throwableCards);
            Assert.False(play.FaceUp(drawn));
        }
    }

    [Fact]
    public void NewGameDealsAgain()
    {
        using (Play play = new Play())
        {
            GameManager game = play.game;
            play.PlayPyramid(2);
            // New game from the settings must deal a fresh table, close the settings and restart
            // the clock, which reads 00:01 after one second.
            Program.Run("settingsButton");
            play.Run(0.5f);
            Program.Run("settingsNewGameButton");
            play.Run(0.5f);
            Dealt(play);
            Assert.False(game.settingsPopUp.gameObject.activeSelf);
            play.Run(1f);
            Assert.Equal("00:01", play.TextOf(game.Timer));
        }
    }

    [Fact]
    public void SettingsOpenAndCloseAndTheSoundSwitchIsKept()
    {
        using (Play play = new Play())
        {
            GameManager game = play.game;
            // Opening takes under 0.5 s and ends at full scale, with child 1's image fully opaque.
            Program.Run("settingsButton");
            play.Run(0.5f);
            Assert.True(game.settingsPopUp.gameObject.activeSelf);
            Assert.Equal(1f, game.settingsPopUp.localScale.x, 3);
            Assert.Equal(1f, game.settingsPopUp.GetChild(1).GetComponent<Image>().color.a, 3);
            // The sound switch mutes all three sources at once.
            Program.Run("soundButton");
            Assert.Equal("OFF", play.TextOf(game.soundText));
            Assert.True(game.audioC.GetComponent<AudioSource>().mute && game.winSound.GetComponent<AudioSource>().mute && game.loseSound.GetComponent<AudioSource>().mute);
            Program.Run("settingsButton");
            play.Run(0.5f);
            Assert.False(game.settingsPopUp.gameObject.activeSelf);

            // After a fresh start the switch must still read OFF with all three sources muted, so
            // the choice outlives a restart; SoundChange then turns all three back on.
            play.Start();
            game = play.game;
            Assert.Equal("OFF", play.TextOf(game.soundText));
            Assert.True(game.audioC.GetComponent<AudioSource>().mute && game.winSound.GetComponent<AudioSource>().mute && game.loseSound.GetComponent<AudioSource>().mute);
            game.SoundChange();
            Assert.Equal("ON", play.TextOf(game.soundText));
            Assert.False(game.audioC.GetComponent<AudioSource>().mute || game.winSound.GetComponent<AudioSource>().mute || game.loseSound.GetComponent<AudioSource>().mute);
        }
    }

    [Fact]
    public void EscapeStartsANewGameClosesTheSettingsOrAsksToExit()
    {
        using (Play play = new Play())
        {
            GameManager game = play.game;
            play.Run(1f);
            // Late dismisses the rating dialog that the first second brought up, so the dialog
            // found next is the exit question, and after No none is left.
            Program.Run("Late");
            Program.Run("esc");
            play.Run(0.1f);
            Assert.Equal("Are you sure to exit?", Dialog().transform.GetChild(1).GetComponent<Text>().text);
            Program.Run("No");
            play.Run(0.1f);
            Assert.Null(Dialog());
            Assert.True(Engine.running);

            Program.Run("settingsButton");
            play.Run(0.5f);
            // With the settings open, escape closes them and asks nothing.
            Program.Run("esc");
            play.Run(0.5f);
            Assert.False(game.settingsPopUp.gameObject.activeSelf);
            Assert.Null(Dialog());

            play.DrawAll();
            // With the game over, escape deals a new game instead of asking to exit.
            Program.Run("esc");
            play.Run(0.5f);
            Assert.False(game.gameEndPanel.gameObject.activeSelf);
            Dealt(play);

            // With nothing open, escape asks again, and Yes quits by clearing Engine.running.
            Program.Run("esc");
            play.Run(0.1f);
            Program.Run("Yes");
            Assert.False(Engine.running);
        }
    }

    [Fact]
    public void TheRatingDialogAppearsASecondAfterTheStart()
    {
        using (Play play = new Play())
        {
            Assert.Null(Dialog());
            // One second after the start the rating dialog must be open, with its title, message
            // and three buttons as children in this order.
            play.Run(1f);
            Transform dialog = Dialog().transform;
            string[] texts = Enumerable.Range(0, dialog.childCount).Select(i => dialog.GetChild(i).GetComponent<Text>().text).ToArray();
            Assert.Equal(new[] { "Do you like our game?", "Please support us by voting.", "Yes", "Late", "No" }, texts);
        }
    }

    [Fact]
    public void TheTimerReadsMinutesAndSeconds()
    {
        using (Play play = new Play())
        {
            // 65 s reads 01:05 and 65 + 535 = 600 s reads 10:00, so seconds roll over into minutes
            // at 60 and both parts are padded to two digits.
            play.Run(65f);
            Assert.Equal("01:05", play.TextOf(play.game.Timer));
            play.Run(535f);
            Assert.Equal("10:00", play.TextOf(play.game.Timer));
        }
    }

    [Fact]
    public void TheShuffleKeepsEveryCardAndCanLeaveOneInPlace()
    {
        List<Sprite> deck = Enumerable.Range(0, 52).Select(i => new Sprite("card_" + i)).ToList();
        List<Sprite> shuffled = deck.ToList();
        GameManager.ShuffleDeck(shuffled);
        // Sorting both lists by name shows that the shuffle keeps all 52 sprites, with none lost
        // or repeated.
        Assert.Equal(deck.OrderBy(s => s.name), shuffled.OrderBy(s => s.name));
        bool kept = false;
        // Over up to 64 shuffles of two cards, the first card must stay in place at least once,
        // which a shuffle that always swapped would never do.
        for (int i = 0; i < 64 && !kept; i++)
        {
            List<Sprite> two = deck.Take(2).ToList();
            GameManager.ShuffleDeck(two);
            kept = two[0] == deck[0];
        }
        Assert.True(kept);
    }
}
