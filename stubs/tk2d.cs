// Stand-ins for 2D Toolkit's text mesh and sprite: the members that the game's scripts call. Not 2D Toolkit's code.
using System;
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
    public string text = string.Empty;

    public void Commit()
    {
    }
}

public class tk2dSprite : MonoBehaviour
{
    // The sprite collection is the game's art, which is missing: a blank placeholder, names only.
    public static readonly string[] collection =
    {
        "ch1_r_1", "ch1_r_2", "ch1_b_1", "ch1_y_1", "ch2_r_1", "ch2_b_1", "ch2_b_2", "ch2_y_1",
        "ch4_r_1", "ch4_b_1", "ch4_y_1", "ch4_y_2", "cha_r_1", "chb_b_1", "chc_y_1",
        "boss7", "boss8", "boss9",
        "box1_1", "box1_2", "box2_1", "box2_2", "box3_1", "box3_2", "star",
    };

    public int spriteId;

    // The name's index in the collection, -1 for a name it lacks.
    public int GetSpriteIdByName(string name) => Array.IndexOf(collection, name);
}
