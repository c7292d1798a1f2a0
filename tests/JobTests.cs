/*
 * Plays the game through the program's command lines and screen text, with the Play helper setting
 * the game up or feeding commands and giving back the screen. The tests read and write the static
 * state the game shares across scenes (DataXml, DataSave, API.idChalenge), so each one first sets
 * the game up through Play. Time passes only through wait commands or Engine.Run, in frames of
 * 1/30 s, so waiting t seconds runs round(30t) frames.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// One test for each job of the game, played from the start.
public class JobTests
{
    [Fact]
    public void Start_and_change_of_scene_go_through_the_loading_screen()
    {
        Play.New();
        Engine.Run(Engine.frameTime);
        // The first frame runs the Loading script's Start. The engine then advances a load by 0.25
        // each frame.
        Assert.Equal("loading/txt_load: Loading...: 0%", Program.Screen());
        Engine.Run(Engine.frameTime);
        Assert.Equal("loading/txt_load: Loading...: 25%", Program.Screen());
        // Waiting 0.2 s runs 6 frames, enough to finish the load and start the Home scene.
        Assert.Contains("stage0/txt_name: Goblin Camp", Play.Do("wait 0.2"));

        API.setScene("Game");
        // Waiting 0.17 s runs round(5.1) = 5 frames, which still shows the loading screen at 0%.
        // Six more frames reach the Game scene.
        Assert.Contains("Loading...: 0%", Play.Do("wait 0.17"));
        Assert.Contains("player/bar/txt_cost", Play.Do("wait 0.2"));
    }

    [Fact]
    public void Game_data_is_read_from_the_xml_once()
    {
        Play.Start();
        // The xml is read again after the Home scene's Start already read it. The counts show that
        // the second read doubles nothing.
        DataXml.loadXml("xml_ai");
        DataXml.loadXml("xml_card");
        // Home panels take this key order, so stage1 holds boss8_2 in the later tests.
        Assert.Equal(new[] { "boss7_1", "boss8_2", "boss9_3" }, DataXml.xmlAi.Keys);
        Assert.Equal(new[] { "ch1_b_1", "ch2_b_1", "ch1_y_1" }, DataXml.xmlAi["boss7_1"].ary_card);
        Assert.Equal(4, DataXml.xmlAi["boss8_2"].ary_card.Count);
        Assert.Equal(15, DataXml.xmlCard.Count);
        infoXml card = DataXml.xmlCard["ch4_y_2"];
        Assert.Equal(("Gold Sage", "3", 3, 5, 8, "ch4_y_2"), (card.name, card.type, card.level, card.cost, card.damage, card.pic));
    }

    [Fact]
    public void A_new_player_gets_a_start_deck_and_no_results()
    {
        Play.Start();
        string[][] decks =
        {
            new[] { "ch4_r_1", "ch4_b_1", "ch4_y_2", "ch1_r_1", "ch1_y_1", "ch2_b_1", "ch2_y_1" },
            new[] { "ch2_r_1", "ch2_y_1", "ch2_b_2", "ch1_r_1", "ch1_b_1", "ch4_y_1", "ch4_b_1" },
            new[] { "ch1_y_1", "ch1_b_1", "ch1_r_2", "ch4_y_1", "ch4_r_1", "ch2_b_1", "ch2_r_1" },
        };
        Assert.Contains(decks, deck => deck.SequenceEqual(DataSave.cardPlayer.Take(7)));
        // A result is kept as wins_losses: 0_0 is a stage not yet played, and 2_1 shows as 2 wins
        // and 1 loss.
        Assert.All(DataSave.dicResult.Values, result => Assert.Equal("0_0", result));
        Assert.Equal(0, DataSave.exPoint);

        // Each deck is dealt one time in three: 200 deals miss one of them next to never.
        HashSet<string> dealt = new HashSet<string>();
        // One given deck is never dealt with chance (2/3)^200, about 6e-36, which makes about
        // 2e-35 for any of the three.
        for (int i = 0; i < 200; i++)
        {
            DataSave.SetStart();
            dealt.Add(string.Join(" ", DataSave.cardPlayer.Take(7)));
        }
        Assert.Equal(decks.Select(deck => string.Join(" ", deck)).ToHashSet(), dealt);
    }

    [Fact]
    public void Progress_is_saved_and_loaded_by_the_next_start()
    {
        Play.Start();
        List<string> deck = DataSave.cardPlayer;
        DataSave.dicResult["boss8_2"] = "2_1";
        DataSave.exPoint = 15;
        DataSave.SaveData();
        // The fields are cleared first, so the checks below can pass only on values read back from
        // the save.
        DataSave.cardPlayer = new List<string>();
        DataSave.exPoint = 0;

        string screen = Play.Start(keepSave: true);
        Assert.Contains("stage1/txt_win: 2", screen);
        Assert.Contains("stage1/txt_lose: 1", screen);
        Assert.Equal(deck, DataSave.cardPlayer);
        Assert.Equal(15, DataSave.exPoint);
    }

    [Fact]
    public void Sound_plays_effects_by_id_and_background_music()
    {
        Play.Start();
        // The click plays btn, then open. Taking a screen empties the list, so bgm stands alone
        // afterwards.
        Assert.Contains("sounds: btn, open", Play.Do("click stage0"));
        DataSound.PlayBackground("bgm");
        AudioSource background = ((DataSound)Object.FindObjectOfType(typeof(DataSound))).audioBackground;
        Assert.True(background.isPlaying);
        Assert.EndsWith("sounds: bgm", Program.Screen());
        DataSound.StopBackground();
        Assert.False(background.isPlaying);
    }

    [Fact]
    public void Select_screen_shows_each_stage_and_a_click_opens_its_challenge()
    {
        Play.Start();
        DataSave.dicResult["boss8_2"] = "2_1";
        // The panels were filled at Start, before this result was set, so stage1 is filled again
        // to show it.
        Play.Find("stage1").GetComponent<BaseCh>().SetBaseCh("boss8_2");
        string screen = Program.Screen();
        foreach (string line in new[] { "sp_pic: [boss8]", "txt_name: Stone Fort", "txt_level: 2", "txt_card: 4", "txt_win: 2", "txt_lose: 1", "txt_cost: 14" })
        {
            Assert.Contains("stage1/" + line, screen);
        }

        // A separate press and release act as one click. Choosing a stage closes all three panels
        // and records its id.
        screen = Play.Do("press stage2", "release stage2");
        Assert.DoesNotContain("stage", screen);
        Assert.Contains("boxChallenge/sp_pic: [boss9]", screen);
        Assert.Contains("boxChallenge/txt_name: Dragon Peak", screen);
        Assert.Contains("boxChallenge/txt_level: Level 3", screen);
        Assert.Equal("boss9_3", API.idChalenge);
    }

    [Fact]
    public void Challenge_box_leads_to_the_message_box_whose_no_and_yes_work()
    {
        Play.Start();
        string screen = Play.Do("click stage0", "click boxChallenge");
        Assert.DoesNotContain("boxChallenge", screen);
        Assert.Contains("boxMessage/btn_yes: <button>", screen);

        screen = Play.Do("click boxMessage/btn_no");
        Assert.DoesNotContain("boxMessage", screen);
        Assert.Contains("stage0/txt_name: Goblin Camp", screen);

        // Waiting 0.5 s runs 15 frames, enough to pass the loading screen and start the battle.
        screen = Play.Do("click stage0", "click boxChallenge", "click boxMessage/btn_yes", "wait 0.5");
        Assert.Contains("ai/bar/txt_cost: 6", screen);
    }

    [Fact]
    public void A_button_shrinks_when_pressed_and_sends_its_name_when_released()
    {
        Play.Start();
        Play.Do("click stage0", "click boxChallenge", "press boxMessage/btn_no");
        // A press shrinks the button to 0.9. The release restores 1 and leads back to the stage
        // panels.
        Assert.Equal(0.9f, Play.Find("btn_no").transform.localScale.x);
        string screen = Play.Do("release boxMessage/btn_no");
        Assert.Equal(1f, Play.Find("btn_no").transform.localScale.x);
        Assert.Contains("stage0/txt_name", screen);
    }

    [Fact]
    public void Battle_draws_fights_and_refills()
    {
        // boss7 holds cards of damage 2, 3 and 4; the player's 10 beats each.
        Assert.Contains("player/bar/txt_hand: 1", Play.Battle(0, "cha_r_1", "ch1_b_1", "ch1_b_1", "cha_r_1"));
        Assert.Contains("ai/bar/txt_hand: 2", Play.Do("wait 0.5"));
        string screen = Play.Do("wait 1");
        Assert.Contains("player/bar/txt_card: 1", screen);
        Assert.Contains("player/bar/txt_cost: 14", screen);
        Assert.Contains("player/bar/txt_hand: 3", screen);
        Assert.Contains("ai/bar/txt_card: 0", screen);
        Assert.Contains("ai/bar/txt_cost: 6", screen);
        Assert.EndsWith("sounds: draw, draw", screen);
        // Only a ready card is taken, so a card object with the same id that is not in play is
        // passed over.
        Card red = Engine.objects.Select(o => o.GetComponent<Card>()).First(c => c != null && c.idCard == "cha_r_1" && c.ready);
        string card = "player/" + red.name;
        foreach (string line in new[] { " at slot", "/txt_name: Red Dragon", "/txt_cost: 5", "/txt_dmg: 10", "/sp_box1: [box1_1]", "/sp_pic: [cha_r_1]", "/star2: [star]" })
        {
            Assert.Contains(card + line, screen);
        }

        // The click moves the card to the still point and the opponent picks one. Within 2.5 s the
        // fight ends: damage 10 is at least the opponent's, so the player attacks (a tie would go
        // the same way), hit plays, and the card returns to its slot.
        screen = Play.Do("click " + card, "wait 0.5");
        Assert.Contains(card + " at still", screen);
        Assert.EndsWith("sounds: btn, open", screen);
        screen = Play.Do("wait 2.5");
        Assert.Contains(card + " at slot", screen);
        Assert.Contains("ai/bar/txt_cost: 4", screen);
        Assert.Contains("ai/bar/txt_hand: 2", screen);
        Assert.Contains("player/bar/txt_cost: 14", screen);
        Assert.EndsWith("sounds: hit", screen);

        Assert.Contains("boxResult/txt_result: YOU WIN", Play.Match());
    }

    [Fact]
    public void Result_box_after_a_win_counts_down_to_a_card_to_keep()
    {
        Play.Battle(0, "cha_r_1");
        string screen = Play.Match();
        Assert.Contains("boxResult/txt_result: YOU WIN", screen);
        Assert.Contains("boxResult/txt_point: +5 Point", screen);
        // The win and its points are saved when the box opens, before the player chooses anything.
        Assert.Equal("1_0", DataSave.dicResult["boss7_1"]);
        Assert.Equal(5, DataSave.exPoint);
        // The box counts down: 1 after 3 s, GET!! at 4.5 s, and the buttons at 5 s.
        Assert.Contains("boxResult/txt_card: 1", Play.Do("wait 3"));
        Assert.Contains("boxResult/txt_card: GET!!", Play.Do("wait 1.5"));
        screen = Play.Do("wait 0.5");
        Assert.Contains("boxResult/btn_keep: <button>", screen);
        string won = Play.Find("boxResult").GetComponent<BoxResult>().card.idCard;
        Assert.Contains(won, DataXml.xmlAi["boss7_1"].ary_card);

        screen = Play.Do("click boxResult/btn_keep", "wait 1");
        Assert.Contains("stage0/txt_win: 1", screen);
        // Keeping appends the won card behind the player's card and saves it at once under card1,
        // the deck's second place.
        Assert.Equal(new[] { "cha_r_1", won }, DataSave.cardPlayer);
        Assert.Equal(won, PlayerPrefs.GetString("card1"));
    }
}
