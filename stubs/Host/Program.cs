// The start: a stand-in for the engine player. It makes the scene (an object with GameCenter and
// WaveController, and under it the Canvas at (960, 540)), then plays typed commands, one per
// line, each followed by one frame. It does the player's part and nothing of the game's.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

GameObject center = new GameObject("GameCenter");
center.AddComponent(typeof(GameCenter));
center.AddComponent(typeof(WaveController));
GameObject canvas = new GameObject("Canvas");
canvas.AddComponent(typeof(Canvas));
canvas.transform.SetParent(center.transform);
canvas.transform.position = new Vector3(960, 540, 0);
Console.WriteLine("commands: click NAME [N] | tap X Y | wait S | show [NAME] | quit");
Engine.Step();

string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
    {
        continue;
    }
    if (words[0] == "quit")
    {
        break;
    }
    switch (words[0])
    {
        case "click":
            if (!Engine.Click(words[1], words.Length > 2 ? int.Parse(words[2]) : 0))
            {
                Console.WriteLine("no active button " + line.Substring(6));
            }
            break;
        case "tap":
            Engine.Tap(Number(words[1]), Number(words[2]));
            break;
        case "wait":
            Engine.Run(Number(words[1]));
            break;
        case "show":
            Show(words.Length > 1 ? GameObject.Find(words[1]) : canvas, 0);
            break;
        default:
            Console.WriteLine("unknown command: " + line);
            break;
    }
    Engine.Step();
}
Engine.Quit();

static float Number(string word)
{
    return float.Parse(word, CultureInfo.InvariantCulture);
}

// Prints the active objects under go, indented, with each Text's text and each Image's fill below 1.
static void Show(GameObject go, int depth)
{
    if (go == null || !go.activeInHierarchy)
    {
        Console.WriteLine("not shown");
        return;
    }
    string line = new string(' ', depth * 2) + go.name;
    Text text = go.GetComponent<Text>();
    if (text != null)
    {
        line += " \"" + text.text + "\"";
    }
    Image image = go.GetComponent<Image>();
    if (image != null && image.fillAmount < 1)
    {
        line += " fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture);
    }
    Console.WriteLine(line);
    for (int i = 0; i < go.transform.childCount; i++)
    {
        if (go.transform.GetChild(i).gameObject.activeSelf)
        {
            Show(go.transform.GetChild(i).gameObject, depth + 1);
        }
    }
}
