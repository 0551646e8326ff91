/*
 * Plays one level taken from the arguments (level, then mode, or 1 and 0 when absent). It enters
 * each checkpoint and then the finish, with frames between. Last it prints the level's text,
 * timer, cash, unlocked levels and open dialogs.
 */
using System;
using System.Linq;
using UnityEngine;

// Does Unity's host part: the main menu, Play, and one level ridden through its checkpoints to the finish.
Scenes.StartLevel(args.Length > 0 ? int.Parse(args[0]) : 1, args.Length > 1 ? int.Parse(args[1]) : 0);
Scenes.Run(1);
foreach (var point in UnityEngine.Object.FindObjectOfType<LevelsHandlerScript>().CheckPoints)
{
    Scenes.Enter(point.name);
    Scenes.Run(1);
}
Scenes.Enter("Finish");
// Three seconds, as in the finish test, give the delayed complete dialog time to appear before the
// report.
Scenes.Run(3);

var game = UnityEngine.Object.FindObjectOfType<GamePlayScript>();
var dialogs = new[] { game.PauseDialouge, game.RateDialouge, game.CompleteDialog, game.FailDialog };
Console.WriteLine($"Level text: {game.levelText.text}");
Console.WriteLine($"Time shown: {game.TimeText.text}{(game.TimeText.transform.parent.gameObject.activeSelf ? "" : " (timer hidden)")}");
Console.WriteLine($"Cash: {game.CashText.text}, T_Levels: {PlayerPrefs.GetInt("T_Levels", 1)}");
Console.WriteLine($"Open dialog: {string.Join(", ", dialogs.Where(d => d.activeSelf).Select(d => d.name))}");
