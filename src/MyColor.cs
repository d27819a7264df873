/*
 * Holds shared static colors: one named touchLine, red, green and yellow tints, and a list of
 * background colors LevelChapter cycles through by sibling index, each channel given as a 0–255
 * value divided by 255.
 */
using UnityEngine;
using System.Collections.Generic;

public class MyColor : MonoBehaviour {

    public static Color touchLine = new Color(245f/255f, 1, 101f/255f);

    public static Color red = new Color(219f / 255f, 45f / 255f, 42f / 255f);
    public static Color green = new Color(25 / 255f, 158 / 255f, 25 / 255f);
    public static Color yellow = new Color(225f / 255f, 200f / 255f, 45f / 255f);


    public static List<Color> listBgColor = new List<Color>()
    {
        new Color(181f/255f,222f/255f,199f/255f),
        new Color(247f/255f,198f/255f,160f/255f),
        new Color(151f/255f,195f/255f,244f/255f),
        new Color(216f/255f,238f/255f,143f/255f),
        new Color(238f/255f,151f/255f,175f/255f)
    };

}
