using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The curve, the bobbing object and the button whose text changes colour.
/// </summary>
public static class MotionScreens
{
    public static int RunBezier(string[] args)
    {
        var curve = new BezierCurve(Program.ParseVector(args[0]), Program.ParseVector(args[1]), Program.ParseVector(args[2]), Program.ParseVector(args[3]));
        float t = float.Parse(args[4], CultureInfo.InvariantCulture);
        Console.WriteLine("point at " + t + ": " + curve.At(t) + "; estimated length " + curve.EstimateLength().ToString("0.###"));
        return 0;
    }

    public static int RunBob(string[] args)
    {
        GameObject root = Program.Root("Scene");
        Bob bob = Program.Add<Bob>(root.transform, "Bobbing");
        bob.m_speed = float.Parse(args[0], CultureInfo.InvariantCulture);
        bob.m_offset = Program.ParseVector(args[1]);
        bob.transform.localPosition = new Vector3(0, 1, 0);
        root.SetActive(true);
        for (float time = 0f; time < float.Parse(args[2], CultureInfo.InvariantCulture) - 0.001f; time += 0.1f)
        {
            Engine.RunFrame(0.1f);
            Console.WriteLine("t=" + (time + 0.1f).ToString("0.0") + "s position " + bob.transform.localPosition);
        }
        return 0;
    }

    public static ButtonTextColor BuildButton()
    {
        GameObject root = Program.Root("Menu");
        ButtonTextColor button = Program.Add<ButtonTextColor>(root.transform, "Button");
        Program.Add<Text>(button.transform, "Label").color = new Color(1, 1, 1);
        button.m_textHighlightedColor = new Color(1, 1, 0);
        button.m_textPressedColor = new Color(1, 0, 0);
        button.m_textDisabledColor = new Color(0.5f, 0.5f, 0.5f);
        root.SetActive(true);
        return button;
    }

    public static int RunButton(string[] args)
    {
        ButtonTextColor button = BuildButton();
        Text label = button.GetComponentInChildren<Text>();
        Console.WriteLine("normal: " + label.color);
        button.OnPointerEnter();
        Console.WriteLine("hovered: " + label.color);
        button.OnPointerDown();
        Console.WriteLine("pressed: " + label.color);
        button.OnPointerUp();
        Console.WriteLine("released: " + label.color);
        button.OnPointerExit();
        Console.WriteLine("left: " + label.color);
        button.interactable = false;
        Console.WriteLine("disabled: " + label.color);
        return 0;
    }
}
