// The scenes "Loading", "Home" and "Game", built in code as the engine's scene files would hold them:
// every field that a script uses is set here.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each builder runs only when its scene loads, after the objects of the previous scene were
/// dropped, so every load makes fresh objects. Every object comes from Make, which appends it to
/// Engine.objects in creation order, and that is the order of the screen's lines and of path
/// lookups.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// AddScene writes into a dictionary by name, so registering a name again replaces its builder.
    /// </summary>
    public static void Add()
    {
        Engine.AddScene("Loading", Loading);
        Engine.AddScene("Home", Home);
        Engine.AddScene("Game", Game);
    }

    static void Loading()
    {
        GameObject loading = Make("loading", null);
        // obj1 gets the text's GameObject, not its tk2dTextMesh; its path is loading/txt_load.
        loading.AddComponent<Loading>().obj1 = Text("txt_load", loading).gameObject;
    }

    static void Home()
    {
        GameObject main = Make("main", null);
        ManageHome home = main.AddComponent<ManageHome>();
        Sound();
        home.ary_base = new List<BaseCh>();
        for (int i = 0; i < 3; i++)
        {
            // With x = 4i - 4 the panels stand at -4, 0 and 4. Having no parent, their paths are
            // stage0 to stage2.
            BaseCh panel = Make<BaseCh>("stage" + i, null, 4 * i - 4, 0);
            panel.main = main;
            // Only the frame shows a picture from the start. The other sprites get -1 and stay off
            // the screen until a script sets them.
            panel.sp_base = Sprite("sp_base", panel.gameObject, "box1_1");
            panel.sp_pic = Sprite("sp_pic", panel.gameObject);
            panel.txt_name = Text("txt_name", panel.gameObject);
            panel.txt_level = Text("txt_level", panel.gameObject);
            panel.txt_card = Text("txt_card", panel.gameObject);
            panel.txt_win = Text("txt_win", panel.gameObject);
            panel.txt_lose = Text("txt_lose", panel.gameObject);
            panel.txt_cost = Text("txt_cost", panel.gameObject);
            home.ary_base.Add(panel);
        }
        home.boxChallenge = Make<BoxChallenge>("boxChallenge", null);
        home.boxChallenge.main = main;
        home.boxChallenge.sp_pic = Sprite("sp_pic", home.boxChallenge.gameObject);
        home.boxChallenge.txt_name = Text("txt_name", home.boxChallenge.gameObject);
        home.boxChallenge.txt_level = Text("txt_level", home.boxChallenge.gameObject);
        // Both boxes start hidden. An object counts as active only while its parents are, so their
        // children are hidden too and get no mouse events.
        home.boxChallenge.gameObject.SetActive(false);
        home.boxMessage = Make<BoxMessage>("boxMessage", null);
        home.boxMessage.main = main;
        Button("btn_yes", home.boxMessage.gameObject);
        Button("btn_no", home.boxMessage.gameObject);
        home.boxMessage.gameObject.SetActive(false);
    }

    static void Game()
    {
        GameObject main = Make("main", null);
        ManageGame game = main.AddComponent<ManageGame>();
        // The sound object is built again here because a scene load drops every object of the
        // scene before.
        Sound();
        game.playPlayer = Side("player", main, -1);
        game.playAi = Side("ai", main, 1);
        BoxResult box = game.boxResult = Make<BoxResult>("boxResult", null);
        box.main = main;
        box.txt_result = Text("txt_result", box.gameObject);
        box.txt_card = Text("txt_card", box.gameObject);
        box.txt_point = Text("txt_point", box.gameObject);
        box.txtcontinue = Text("txtcontinue", box.gameObject);
        box.txtcontinue.text = "Touch to continue";
        box.sp_keep = Button("btn_keep", box.gameObject);
        box.sp_discard = Button("btn_discard", box.gameObject);
        box.card = Card("card", box.gameObject, 0, 1);
        box.gameObject.SetActive(false);
    }

    // One side of the battle, the player's at the bottom (up = -1) and the opponent's at the top.
    static ManagePlayCard Side(string name, GameObject main, float up)
    {
        // Positions are world coordinates set directly. With up = -1 the bar lands at (-5, -3) and
        // the slots at x = -2, 0, 2 and y = -3; with up = 1 they mirror to the top.
        ManagePlayCard side = Make<ManagePlayCard>(name, null);
        side.main = main;
        side.barGame = Make<BarGame>("bar", side.gameObject, -5, 3 * up);
        side.barGame.txt_card = Text("txt_card", side.barGame.gameObject);
        side.barGame.txt_cost = Text("txt_cost", side.barGame.gameObject);
        side.barGame.txt_hand = Text("txt_hand", side.barGame.gameObject);
        side.point_card = new List<PointCard>();
        side.ary_card = new List<Card>();
        for (int i = 0; i < 3; i++)
        {
            side.point_card.Add(Make<PointCard>("slot" + i, side.gameObject, 2 * i - 2, 3 * up));
            // A card starts at (6, 4·up), exactly on the standby point, a sibling that is not a
            // card, so the screen reports a fresh card as at standby.
            side.ary_card.Add(Card("card" + i, side.gameObject, 6, 4 * up));
        }
        side.point_standby = Make("standby", side.gameObject, 6, 4 * up);
        // still lies at (0, up) and atk at (0, -0.5·up), just across the middle line from the
        // side's own slots.
        side.point_still = Make("still", side.gameObject, 0, up);
        side.point_atk = Make("atk", side.gameObject, 0, -0.5f * up);
        return side;
    }

    static Card Card(string name, GameObject parent, float x, float y)
    {
        Card card = Make<Card>(name, parent, x, y);
        // A card's main is its parent: the side's object in battle, or the result box.
        card.main = parent;
        card.transform.localScale = new Vector3(0.45f, 0.45f, 1);
        card.sp_box1 = Sprite("sp_box1", card.gameObject);
        card.sp_box2 = Sprite("sp_box2", card.gameObject);
        card.sp_pic = Sprite("sp_pic", card.gameObject);
        card.txt_name = Text("txt_name", card.gameObject);
        card.txt_cost = Text("txt_cost", card.gameObject);
        card.txt_dmg = Text("txt_dmg", card.gameObject);
        for (int i = 0; i < 3; i++)
        {
            // list_star is not created here, so it must already exist when the card is built. The
            // stars start hidden.
            card.list_star.Add(Sprite("star" + i, card.gameObject, "star"));
            card.list_star[i].gameObject.SetActive(false);
        }
        return card;
    }

    // The sound object, with placeholder clips: the effects that the scripts play, and one background.
    static void Sound()
    {
        DataSound sound = Make<DataSound>("sound", null);
        sound.idEffectSound = new[] { "btn", "open", "draw", "hit" };
        // Each clip is named after its id, and Play adds the clip's name to Engine.played, so the
        // screen's sounds line shows these ids.
        sound.effectSound = Array.ConvertAll(sound.idEffectSound, id => new AudioClip { name = id });
        sound.idBackgroundSound = new[] { "bgm" };
        sound.backgroundSound = new[] { new AudioClip { name = "bgm" } };
        // Both sources sit on one object, and GetComponent<AudioSource> would find only the first,
        // so each one is kept in its own field.
        sound.audioEffect = sound.gameObject.AddComponent<AudioSource>();
        sound.audioBackground = sound.gameObject.AddComponent<AudioSource>();
    }

    static GameObject Button(string name, GameObject main)
    {
        ButtonGame button = Make<ButtonGame>(name, main);
        button.Main = main;
        return button.gameObject;
    }

    static tk2dTextMesh Text(string name, GameObject parent) => Make<tk2dTextMesh>(name, parent);

    // A sprite without a picture shows nothing until a script sets one.
    static tk2dSprite Sprite(string name, GameObject parent, string pic = null)
    {
        tk2dSprite sprite = Make<tk2dSprite>(name, parent);
        // Without a picture the name is null, which the collection lacks. The id is then -1, and
        // the screen skips the sprite.
        sprite.spriteId = sprite.GetSpriteIdByName(pic);
        return sprite;
    }

    static T Make<T>(string name, GameObject parent, float x = 0, float y = 0) where T : Component, new() =>
        Make(name, parent, x, y).AddComponent<T>();

    static GameObject Make(string name, GameObject parent, float x = 0, float y = 0)
    {
        GameObject o = new GameObject(name);
        // A null parent makes a root object, whose path is its name alone.
        o.transform.parent = parent?.transform;
        o.transform.position = new Vector3(x, y, 0);
        return o;
    }
}
