// The start: does the Unity engine's part on the stand-in in stubs/ and plays as a player would,
// from Home through the given number of levels (1 if none): dotnet run --project example -- [levels]
using System;
using UnityEngine;

int levels = args.Length > 0 ? int.Parse(args[0]) : 1;
Application.identifier = "com.studio.constructionvehicles";
Application.companyName = "Studio";
Scenes.Register();
Application.LoadLevel("Home");
Player.Run(0.04f);
Scenes.Find<MainMenu>("Main Camera").PlayButton_OnClickListener();
Player.Run(0.5f);
for (int played = 0; played < levels; played++)
{
    if (Application.loadedLevelName == "LevelSelection")
    {
        Scenes.Find<LevelSelection>("LevelSelection").LevelButton_OnClickListener(1);
        Player.Frame();
    }
    int level = PlayerPrefs.GetInt("Level");
    var vehicle = GameObject.FindWithTag("car").GetComponent<Rigidbody>();
    Input.Press(new Vector2(0, 0));
    Player.Frame();
    Input.Move(new Vector2(0, 3));
    while (Application.loadedLevelName == "GamePlay")
    {
        if (vehicle.isKinematic) Input.Release();
        Player.Frame();
    }
    Player.Frame();
    Console.WriteLine($"Level {level}: {PlayerPrefs.GetString("LevelEnd")}; highest level unlocked: {PlayerPrefs.GetInt("unlocking_no_pref")}");
    var end = Scenes.Find<LevelCompleteScript>("LevelComplete");
    if (end.RateDialog.activeInHierarchy) end.RateDialogYesButton_YesButton_OnClickListener();
    end.NextButton_OnClickListener();
    Player.Run(0.04f);
}
Console.WriteLine("Now at " + Application.loadedLevelName);
