/*
 * Shows the outcome of a match against the opponent in API.idChalenge and updates the saved
 * record, points and player cards. A loss removes a random player card and plays a count-up that
 * ends in its destruction and a click-to-continue prompt. A win adds the opponent's ex_point and
 * reveals a random card from its deck, which the player then keeps or discards. The count field
 * drives both timed Invoke chains, one tick per call.
 */
using UnityEngine;
using System.Collections.Generic;

public class BoxResult : MonoBehaviour
{

    public GameObject main;

    public tk2dTextMesh txt_result;

    public tk2dTextMesh txt_card;

    public tk2dTextMesh txt_point;

    public GameObject sp_discard;

    public GameObject sp_keep;

    public tk2dTextMesh txtcontinue;

    public Card card;

    string idcard = string.Empty;

    int count = 0;

    int resultBox = 0;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// result is 1 for a win and 0 for a loss.
    /// </summary>
    public void CallBox(int result)
    {

        resultBox = result;

        int win = 0;

        int lose = 0;

        // The record uses "wins_losses"; "2_3" becomes "2_4" after a loss.
        string[] res = DataSave.dicResult[API.idChalenge].Split('_');

        win = int.Parse(res[0]);

        lose = int.Parse(res[1]);

        gameObject.SetActive(true);

        Dictionary<string, string> tmpCard = new Dictionary<string, string>();

        txt_point.text = string.Empty;

        sp_discard.SetActive(false);

        sp_keep.SetActive(false);

        txtcontinue.gameObject.SetActive(false);

        if (result == 1)
        {

            win++;

            txt_result.text = "YOU WIN";

            txt_card.text = "excellent you drop card!!";

            for (int i = 0; i < DataXml.xmlAi[API.idChalenge].ary_card.Count; i++)
            {

                // Keys are deck positions, so a card listed twice gets two entries: deck [a, a, b]
                // gives a a two-in-three chance of being drawn.
                tmpCard.Add(i.ToString(), DataXml.xmlAi[API.idChalenge].ary_card[i]);

            }

        }
        else
        {

            lose++;

            txt_result.text = "YOU LOSE";

            txt_card.text = "sorry you lose card!!";

        }

        DataSave.dicResult[API.idChalenge] = win.ToString() + "_" + lose.ToString();



        int rd;

        if (result == 0)
        {

            // The integer Random.Range excludes its upper bound, so rd is a valid index; the card
            // is shown before it is removed from the player's list.
            rd = Random.Range(0, DataSave.cardPlayer.Count);

            card.SetCard(DataSave.cardPlayer[rd]);

            DataSave.cardPlayer.RemoveAt(rd);

            count = 0;

            // Starting count at 0 makes the first tick step 1: after 3 s, "1", "2", "3" follow at
            // 0.5 s, then "DESTROY!!", and 1 s later the continue prompt.
            Invoke("CheckDestroyCard", 3f);

        }
        else
        {

            DataSave.exPoint += DataXml.xmlAi[API.idChalenge].ex_point;

            txt_point.text = "+" + DataXml.xmlAi[API.idChalenge].ex_point.ToString() + " Point";

            List<string> list = new List<string>();

            foreach (KeyValuePair<string, string> tmp in tmpCard)
            {

                list.Add(tmp.Key);

            }

            rd = Random.Range(0, list.Count);

            idcard = tmpCard[list[rd]];

            // Hidden until step 4 of CheckGetCard reveals it.
            card.gameObject.SetActive(false);

            count = 0;

            Invoke("CheckGetCard", 3f);

        }

        // Saved on both paths before the player decides on a won card; keeping it adds the card
        // and saves again.
        DataSave.SaveData();

    }

    /// <summary>
    /// Each call advances count and schedules the next until step 5, which resets count, shows the
    /// keep and discard buttons, and stops the chain.
    /// </summary>
    void CheckGetCard()
    {

        count++;

        if (count == 1)
        {

            txt_card.text = "1";

            Invoke("CheckGetCard", 0.5f);

        }
        else if (count == 2)
        {

            txt_card.text = "2";

            Invoke("CheckGetCard", 0.5f);

        }
        else if (count == 3)
        {

            txt_card.text = "3";

            Invoke("CheckGetCard", 0.5f);

        }
        else if (count == 4)
        {

            txt_card.text = "GET!!";

            Invoke("CheckGetCard", 0.5f);

            card.gameObject.SetActive(true);

            card.SetCard(idcard);

            iTween.ShakeScale(card.gameObject, new Vector3(1.2f, 1.2f, 1), 0.5f);

        }
        else if (count == 5)
        {

            count = 0;

            txt_card.text = "I hope it good card for you.";

            sp_discard.SetActive(true);

            sp_keep.SetActive(true);

        }

    }

    void CheckDestroyCard()
    {

        count++;

        if (count == 1)
        {

            txt_card.text = "1";

            Invoke("CheckDestroyCard", 0.5f);

        }
        else if (count == 2)
        {

            txt_card.text = "2";

            Invoke("CheckDestroyCard", 0.5f);

        }
        else if (count == 3)
        {

            txt_card.text = "3";

            Invoke("CheckDestroyCard", 0.5f);

        }
        else if (count == 4)
        {

            txt_card.text = "DESTROY!!";

            Invoke("CheckDestroyCard", 1f);

            iTween.ShakeScale(card.gameObject, new Vector3(1.2f, 1.2f, 1), 0.5f);

            DataSound.PlayEffect("hit");

        }
        else if (count == 5)
        {

            count = 0;

            card.gameObject.SetActive(false);

            txt_card.text = "You can win. Fighting!!";

            txtcontinue.gameObject.SetActive(true);

        }

    }

    void OnMouseDown()
    {

        // Only the loss path waits for this click, and txtcontinue turns on only at step 5 of
        // CheckDestroyCard.
        if (resultBox == 0 && txtcontinue.gameObject.active)
        {

            DataSound.PlayEffect("btn");

            // With no cards left the player cannot continue, so main gets "GotoOver".
            if (DataSave.cardPlayer.Count <= 0)
            {

                main.SendMessage("GotoOver");

            }
            else
            {

                main.SendMessage("GotoSelect");

            }

        }

    }

    void ButtonDown(string n)
    {

        DataSound.PlayEffect("btn");

        if (n == "btn_discard")
        {

            main.SendMessage("GotoSelect");

        }
        else
        {

            // Any name other than btn_discard keeps the card; idCard was set when step 4 revealed
            // it.
            DataSave.cardPlayer.Add(card.idCard);

            DataSave.SaveData();

            main.SendMessage("GotoSelect");

        }

    }

}
