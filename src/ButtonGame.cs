/*
 * Generic button: it shrinks while pressed, restores on release or exit, and on a release after a
 * press sends "ButtonDown" with its own object name to Main, which tells buttons apart by that
 * name.
 */
using UnityEngine;

public class ButtonGame : MonoBehaviour
{

    public GameObject Main;

    bool down = false;

    // Use this for initialization
    void Start()
    {



    }

    // Update is called once per frame
    void Update()
    {



    }

    void OnMouseDown()
    {

        DataSound.PlayEffect("btn");

        down = true;

        gameObject.transform.localScale = new Vector3(0.9f, 0.9f, 1f);

    }

    void OnMouseUp()
    {

        if (down)
        {

            down = false;

            gameObject.transform.localScale = Vector3.one;

            Main.SendMessage("ButtonDown", gameObject.name);

        }

    }

    void OnMouseExit()
    {

        down = false;

        gameObject.transform.localScale = Vector3.one;

    }

}
