// Plays the engine's part: loads GameScene, runs its frames and turns typed lines into taps.
//   <object> <method>   taps the button wired to that method of the named object
//   key <KeyCode>       presses that key (one frame runs)
//   wait <seconds>      plays that much time, then prints the screen
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

Engine.Register("GameScene", GameScene.Build);
Engine.Load("GameScene");
// The first frame is shown before the player can tap anything.
Engine.Frame();
string[] shownTags = { "Player", "Player1", "Enemy", "Enemy1", "Item", "Bigitem", "Heart" };

string line;
while (!Engine.quit && (line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length != 2)
        continue;
    if (words[0] == "wait")
    {
        Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
        Show();
    }
    else if (words[0] == "key")
    {
        Engine.Press(Enum.Parse<KeyCode>(words[1]));
        Engine.Frame();
    }
    else
        Tap(words[0], words[1]);
}
Console.WriteLine(Engine.quit ? "The game quit." : "End of input.");

// A tap calls the method on each script of the named object that has it.
void Tap(string objectName, string method)
{
    GameObject target = Engine.Live().FirstOrDefault(o => o.name == objectName);
    var scripts = target?.GetComponents<MonoBehaviour>().Where(c => c.GetType().GetMethod(method, Type.EmptyTypes) != null).ToList();
    if (scripts == null || scripts.Count == 0)
        Console.WriteLine("No button for " + objectName + " " + method);
    foreach (MonoBehaviour script in scripts ?? new())
    {
        try
        {
            script.GetType().GetMethod(method, Type.EmptyTypes).Invoke(script, null);
        }
        catch (System.Reflection.TargetInvocationException e)
        {
            Console.WriteLine(e.InnerException);
        }
    }
}

// The screen: the camera's size, the character's height and shown model, active texts, buttons
// and bars, and where the players, enemies and pickups are.
void Show()
{
    Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "--- {0:F2} s ---", Time.time));
    ChracCtrl charac = UnityEngine.Object.FindObjectOfType<ChracCtrl>();
    Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "Camera size: {0:F2}", UnityEngine.Object.FindObjectOfType<Camera>().orthographicSize));
    Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "Charac: height {0:F2}, {1}", charac.transform.position.y, charac.CharacObj.activeSelf ? charac.CharacObj.name : charac.FlatCharacObj.name));
    foreach (GameObject o in Engine.Live().Where(o => o.activeInHierarchy))
    {
        Text text = o.GetComponent<Text>();
        Image image = o.GetComponent<Image>();
        if (text != null && text.text != string.Empty)
            Console.WriteLine(o.name + ": " + text.text.Replace("\n", " | "));
        if (o.GetComponent<Button>() != null)
            Console.WriteLine("[" + o.name + (image != null && image.sprite != null ? " " + image.sprite.name : string.Empty) + "]");
        else if (image != null && image.color.a > 0)
            Console.WriteLine(o.name + string.Format(CultureInfo.InvariantCulture, ": {0:F2}", image.fillAmount));
        if (shownTags.Contains(o.tag))
            Console.WriteLine(o.tag + " " + o.transform.position);
    }
}
