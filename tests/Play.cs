using System;
using System.IO;
using UnityEngine;

// Engine state is static: one test at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Runs the game as the host does: a fresh engine and scene, then the player's typed commands.
static class Play
{
    static StringWriter log;
    public static string Log { get { return log.ToString(); } }

    public static void Start(params string[] debugScripts) { StartWith(null, debugScripts); }

    public static void StartWith(string prefsFile, params string[] debugScripts)
    {
        GlobelData.isFirstUseCandyPocket = true;
        GlobelData.canPlayMusic = true;
        CmBillingAndroid.Instance.answerPaid = false;
        Console.SetOut(log = new StringWriter());
        Host.Start(debugScripts, prefsFile);
    }

    public static void Do(params string[] commands)
    {
        foreach (var command in commands) Host.Do(command);
    }

    public static void ToGrid() { Do("tap BtnClick_Enter_Start", "tap BtnClick_Introduction_GO", "wait 0.1"); }
    public static void WinLevel(int level) { Do("tap Level" + level, "swipe -2 4 2 4", "wait 8"); }
    public static bool Shown(string name) { return GameObject.Find(name); }
    public static string Text(string name) { return GameObject.Find(name).GetComponent<tk2dTextMesh>().text; }
}
