/*
 * Creates a ColorManager on first request and hands the same one back afterwards. It maps a
 * ColorName to a colour: Violet is RGB (0.56, 0, 1) at full alpha, and Black, or any other value,
 * gives Color.black.
 */
using UnityEngine;

public class ColorManager
{
    public enum ColorName
    {
        Violet,
        Black,
    }

    public static ColorManager instance = null;
    public static ColorManager GetInstance()
    {
        if (instance == null)
        {
            instance = new ColorManager();
        }
        return instance;
    }

    public Color GetColorByName(ColorName name)
    {
        switch (name)
        {
            case ColorName.Violet:
                return new Color(0.56f, 0f, 1f);
            default:
                return Color.black;
        }
    }
}
