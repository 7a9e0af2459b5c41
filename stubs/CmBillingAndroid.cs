// Stand-in for the Android billing SDK (CmBillingAndroid): it never charges. Each order is answered
// unpaid, "paycode|2", to the object and method the game names; only a test's own call can make it
// answer paid, "paycode|1". The music setting reads true unless a test sets it.
using UnityEngine;

public class CmBillingAndroid
{
    public static CmBillingAndroid Instance { get; } = new CmBillingAndroid();

    internal bool answerPaid;
    internal bool musicEnabled = true;

    public void InitializeApp() { Debug.Log("CmBillingAndroid.InitializeApp"); }

    public void DoBilling(bool useSms, bool isRepeated, string paycode, string userData, string objectName, string methodName)
    {
        Debug.Log("CmBillingAndroid.DoBilling(" + paycode + ")");
        var target = GameObject.Find(objectName);
        if (target) target.SendMessage(methodName, paycode + (answerPaid ? "|1" : "|2"));
    }

    public bool IsMusicEnabled() { return musicEnabled; }

    // The SDK's exit dialog, answered yes.
    public void ExitWithUI()
    {
        Debug.Log("CmBillingAndroid.ExitWithUI");
        Application.Quit();
    }
}
