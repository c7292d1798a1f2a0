/*
 * Pops up a box announcing the opponent with a given id from DataXml.xmlAi, with a shake and the
 * "open" sound. A click anywhere on the box hides it and tells main through "CloseBoxChallenge".
 */
using UnityEngine;

public class BoxChallenge : MonoBehaviour
{

    public GameObject main;

    public tk2dSprite sp_pic;

    public tk2dTextMesh txt_name;

    public tk2dTextMesh txt_level;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void CallBoxChallenge(string id)
    {

        iTween.ShakeScale(sp_pic.gameObject, new Vector3(1, 1.5f, 1), 0.5f);

        DataSound.PlayEffect("open");

        gameObject.SetActive(true);

        sp_pic.spriteId = sp_pic.GetSpriteIdByName(DataXml.xmlAi[id].pic);

        txt_name.text = DataXml.xmlAi[id].name;

        // Unlike BaseCh, the level gets a "Level " prefix here.
        txt_level.text = "Level " + DataXml.xmlAi[id].level.ToString();

    }

    void OnMouseDown()
    {

        DataSound.PlayEffect("btn");

        CloseBox();

        main.SendMessage("CloseBoxChallenge");

    }

    public void CloseBox()
    {
        gameObject.SetActive(false);
    }
}
