using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 启动：注册四个场景，加载主菜单，然后逐行读取命令（click X、tap、wait S、show）并运行帧
/// </summary>
public static class Program
{
    public static void Main()
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    public static void Start()
    {
        Scenes.Register();
        SceneManager.LoadScene("MainMenu");
        Engine.Frame();
        Engine.Frame();
    }

    public static void Run(string line)
    {
        string[] words = line.Trim().Split(' ', 2);
        string argument = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "click":
                GameObject target = Engine.Visible().FirstOrDefault(go => go.name == argument || go.GetComponent<Text>()?.text == argument);
                if (target == null)
                {
                    Console.WriteLine("nothing to click: " + argument);
                    break;
                }
                Engine.Click(target);
                break;
            case "tap":
                Engine.Tap();
                break;
            case "wait":
                float seconds = float.Parse(argument, CultureInfo.InvariantCulture);
                for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++)
                {
                    Engine.Frame();
                }
                break;
            case "show":
                foreach (string shown in Show())
                {
                    Console.WriteLine(shown);
                }
                break;
            case "":
                break;
            default:
                Console.WriteLine("commands: click X, tap, wait S, show");
                break;
        }
    }

    /// <summary>
    /// 可见物体，每个一行：名字、文本（透明的不显示）、进度条、图片、动画状态、音量
    /// </summary>
    public static List<string> Show()
    {
        List<string> lines = new List<string>();
        foreach (GameObject go in Engine.Visible())
        {
            string line = go.name + ":";
            Text text = go.GetComponent<Text>();
            if (text && text.text != "" && text.color.a > 0)
            {
                line += " " + text.text.Replace("\n", " ");
            }
            Slider slider = go.GetComponent<Slider>();
            if (slider)
            {
                line += " " + slider.value + "/" + slider.maxValue;
            }
            Image image = go.GetComponent<Image>();
            if (image && image.sprite)
            {
                line += " [" + image.sprite.name + "]";
            }
            Animator animator = go.GetComponent<Animator>();
            if (animator)
            {
                line += " <" + animator.state + ">";
            }
            AudioSource audio = go.GetComponent<AudioSource>();
            if (audio)
            {
                line += " volume " + audio.volume.ToString("0.##", CultureInfo.InvariantCulture);
            }
            lines.Add(line);
        }
        return lines;
    }
}
