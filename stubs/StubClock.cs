// Stand-in for the SDKs' own threads: runs their answers later on the game clock, in real time.
using System.Collections;
using UnityEngine;

internal static class StubClock
{
    // STUB_ADS: "none" leaves loads unanswered, "fail" fails them, anything else lets them succeed.
    internal static string Mode = System.Environment.GetEnvironmentVariable("STUB_ADS");
    static Runner runner;

    internal static void After(float seconds, System.Action action)
    {
        if (runner == null)
        {
            GameObject go = new GameObject("StubClock");
            runner = go.AddComponent<Runner>();
            Object.DontDestroyOnLoad(go);
        }
        runner.StartCoroutine(Wait(seconds, action));
    }

    static IEnumerator Wait(float seconds, System.Action action)
    {
        yield return new WaitForSecondsRealtime(seconds);
        action();
    }

    class Runner : MonoBehaviour
    {
    }
}
