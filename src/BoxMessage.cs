/*
 * Yes/no prompt: CallBoxMessage shows it, and ButtonDown forwards a choice by button object name
 * to main. "No" hides the box itself; "Yes" leaves hiding to main.
 */
using UnityEngine;

public class BoxMessage : MonoBehaviour
{

    public GameObject main;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void CallBoxMessage()
    {
        gameObject.SetActive(true);
    }

    void ButtonDown(string n)
    {

        if (n == "btn_yes")
        {
            
            main.SendMessage("ButtonYes");

        }
        else if (n == "btn_no")
        {

            gameObject.SetActive(false);

            main.SendMessage("ButtonNo");

        }

    }

}
