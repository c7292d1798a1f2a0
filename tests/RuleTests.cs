/*
 * Tests that drive the game through Play's helpers and check its rules by the screen text,
 * DataSave and PlayerPrefs. Every test first calls Play.Start or Play.Battle, which wipe the save
 * unless told to keep it. Each then sends clicks, presses and waits and reads the screen that
 * comes back.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The rules and branches that the jobs rest on.
public class RuleTests
{
    [Fact]
    public void A_rare_deal_adds_the_bonus_card_of_its_deck()
    {
        Play.Start();
        // One deal in 20 adds a bonus card: 400 deals miss all of them once in a billion runs.
        for (int i = 0; i < 400 && DataSave.cardPlayer.Count == 7; i++)
        {
            // SetStart deals again; the loop ends once a deal has other than seven cards, and the
            // assertion then demands eight.
            DataSave.SetStart();
        }
        List<string> deck = DataSave.cardPlayer;
        Assert.Equal(8, deck.Count);
        // The bonus card comes last, and the deal must open with the card paired here with that
        // bonus card.
        Dictionary<string, string> firstOfDeck = new Dictionary<string, string> { ["cha_r_1"] = "ch1_y_1", ["chb_b_1"] = "ch2_r_1", ["chc_y_1"] = "ch4_r_1" };
        Assert.Equal(firstOfDeck[deck[7]], deck[0]);
    }

    [Fact]
    public void A_stage_that_the_save_lacks_reads_no_wins_and_no_losses()
    {
        Play.Start();
        // A record is saved for boss7_1, and boss9_3 is then set to an empty string straight in
        // PlayerPrefs, so the restart below reads both back.
        DataSave.dicResult["boss7_1"] = "3_2";
        DataSave.SaveData();
        PlayerPrefs.SetString("boss9_3", string.Empty);
        string screen = Play.Start(keepSave: true);
        // The first number of the stored pair is the win count shown on stage0; the empty string
        // for stage2 reads as no wins and is stored as "0_0".
        Assert.Contains("stage0/txt_win: 3", screen);
        Assert.Contains("stage2/txt_win: 0", screen);
        Assert.Equal("0_0", DataSave.dicResult["boss9_3"]);
    }

    [Fact]
    public void Muted_sound_plays_nothing()
    {
        Play.Start();
        // Muting comes after the start, so the later background call and click must add no sounds
        // line.
        API.muteSound = true;
        DataSound.PlayBackground("bgm");
        Assert.DoesNotContain("sounds", Play.Do("click stage0"));
    }

    [Fact]
    public void Leaving_after_a_press_cancels_the_click_on_a_panel_a_button_and_a_card()
    {
        Play.Start();
        // Press, leave and release on a panel open no challenge box.
        Assert.DoesNotContain("boxChallenge", Play.Do("press stage0", "leave stage0", "release stage0"));
        Play.Do("click stage0", "click boxChallenge");
        // The same steps on the no button leave the message box open.
        Assert.Contains("boxMessage/btn_no", Play.Do("press boxMessage/btn_no", "leave boxMessage/btn_no", "release boxMessage/btn_no"));

        Play.Battle(0, "ch1_b_1");
        Play.Do("wait 1.5");
        // Before the wait 1.5 the card is not clickable, so this waits first; leaving then sends
        // the card back to its slot.
        string screen = Play.Do("press player/card0", "leave player/card0", "release player/card0", "wait 1");
        Assert.Contains("player/card0 at slot0", screen);
        Assert.Equal(0.45f, Play.Find("card0").transform.localScale.x);
    }

    [Fact]
    public void A_card_takes_no_click_before_both_sides_have_drawn()
    {
        Play.Battle(0, "cha_r_1");
        // Both sides have not drawn yet, so the click plays no button sound and the card stays
        // put.
        string screen = Play.Do("click player/card0", "wait 1");
        Assert.DoesNotContain("btn", screen);
        Assert.Contains("player/card0 at slot0", screen);
    }

    [Fact]
    public void A_draw_from_an_empty_deck_leaves_the_slot_blank_and_play_goes_on()
    {
        Play.Battle(0, "cha_r_1");
        string screen = Play.Do("wait 1.5");
        Assert.Contains("player/bar/txt_hand: 1", screen);
        Assert.Contains("player/card1 at standby", screen);
        // A one-card deck leaves card1 at standby, yet a click still plays.
        Assert.EndsWith("sounds: btn, open", Play.Do("click player/card0"));
    }

    [Fact]
    public void A_tie_goes_to_the_player()
    {
        Play.Battle(0, "ch1_b_1");
        Play.Do("wait 1.5", "click player/card0");
        // Forcing the AI card's dmgCard to 2 sets up the tie; the costs read after the wait show
        // the outcome.
        Play.Find("ai").GetComponent<ManagePlayCard>().cardFight.dmgCard = 2;
        string screen = Play.Do("wait 3");
        Assert.Contains("ai/bar/txt_cost: 4", screen);
        Assert.Contains("player/bar/txt_cost: 2", screen);
    }

    [Fact]
    public void A_loss_destroys_a_card_and_the_box_waits_for_its_prompt()
    {
        Play.Battle(2, "ch1_b_1", "ch2_b_1");
        string screen = Play.Match();
        Assert.Contains("boxResult/txt_result: YOU LOSE", screen);
        Assert.Equal("0_1", DataSave.dicResult["boss9_3"]);
        Assert.Single(DataSave.cardPlayer);
        // DESTROY shows by 4.5 seconds, but the continue prompt waits one more second.
        screen = Play.Do("click boxResult", "wait 4.5");
        Assert.Contains("boxResult/txt_card: DESTROY!!", screen);
        Assert.DoesNotContain("txtcontinue", screen);
        screen = Play.Do("wait 1");
        Assert.Contains("boxResult/txtcontinue: Touch to continue", screen);
        Assert.Contains("stage2/txt_lose: 1", Play.Do("click boxResult", "wait 1"));
        Assert.Single(DataSave.cardPlayer);
    }

    [Fact]
    public void A_discarded_card_stays_out_of_the_deck()
    {
        Play.Battle(0, "cha_r_1");
        Play.Match();
        // After the win, discarding keeps the deck at one card in both DataSave and numCard.
        Assert.Contains("stage0/txt_win: 1", Play.Do("wait 5.5", "click boxResult/btn_discard", "wait 1"));
        Assert.Equal(new[] { "cha_r_1" }, DataSave.cardPlayer);
        Assert.Equal(1, PlayerPrefs.GetInt("numCard"));
    }

    [Fact]
    public void Losing_the_last_card_deals_a_new_start_deck()
    {
        Play.Battle(2, "ch1_b_1");
        Play.Match();
        Assert.Empty(DataSave.cardPlayer);
        // With no card left, going back to select deals a new deck of seven or eight, as in the
        // first test.
        string screen = Play.Do("wait 6", "click boxResult", "wait 1");
        Assert.Contains("stage2/txt_lose: 0", screen);
        Assert.InRange(DataSave.cardPlayer.Count, 7, 8);
        Assert.Equal(DataSave.cardPlayer.Count, PlayerPrefs.GetInt("numCard"));
    }
}
