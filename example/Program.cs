using System;
using System.Globalization;
using UnityEngine;

// The start: loads SampleScene on the engine stand-in and plays it with the commands typed on
// standard input, one a line, in frames of 1/60 s. It ends with its input or when the game quits.
const string commands = "commands: wait SECONDS, hover [TARGET], down, up, click TARGET, esc, show";
SampleSceneLoader.load();
Console.WriteLine("SampleScene loaded; " + commands);
string line;
while (!Host.quit && (line = Console.ReadLine()) != null) {
    string[] words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
    string command = words.Length > 0 ? words[0] : "";
    GameObject target = words.Length > 1 ? Host.Find(words[1]) : null;
    if ((command == "click" || command == "hover" && words.Length > 1) && target == null) {
        Console.WriteLine($"no live object {(words.Length > 1 ? words[1] : "named")}");
    } else if (command == "wait" && words.Length > 1 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) {
        Host.Run(seconds);
    } else if (command == "hover" || command == "down" || command == "up" || command == "esc") {
        if (command == "hover") {
            Host.Hover(target);
        } else if (command == "down") {
            Host.Press();
        } else if (command == "up") {
            Host.Release();
        } else {
            Host.Escape();
        }
        Host.Frame(Host.frameLength);
    } else if (command == "click") {
        Host.Click(target);
    } else if (command == "show") {
        Console.Write(Host.Show());
    } else if (command != "") {
        Console.WriteLine(commands);
    }
}
