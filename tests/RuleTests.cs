using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The rules the game rests on, run on the engine stand-in in this process.
/// </summary>
public class RuleTests
{
    /// <summary>
    /// Advances the engine in fixed 1/30 s ticks until the accumulated time reaches the given
    /// seconds, so Step(1) runs about 30 ticks.
    /// </summary>
    static void Step(float seconds)
    {
        for (float t = 0; t < seconds; t += 1 / 30f)
        {
            Engine.Step(1 / 30f);
        }
    }

    [Fact]
    public void Shift_StretchesAsItThins_EachAxisClampedOnItsOwn()
    {
        Player p = new GameObject("Player").AddComponent<Player>();
        p.Shift(0.3f);
        // The expected scale is x = 1 - amount and y = 1 + amount.
        Assert.Equal(new Vector3(0.7f, 1.3f, 1), p.transform.localScale);
        p.Shift(0.8f);
        // Shift(0.8) would give 0.2 and 1.8 unclamped, so the expected values show each axis held
        // within 0.4 to 1.6.
        Assert.Equal(new Vector3(0.4f, 1.6f, 1), p.transform.localScale);
        p.Shift(-5);
        // Shift(-5) lands on the opposite bounds, x at 1.6 and y at 0.4.
        Assert.Equal(new Vector3(1.6f, 0.4f, 1), p.transform.localScale);
        UnityEngine.Object.Destroy(p.gameObject);
    }

    [Fact]
    public void GetEndPos_PlacesTheNextPieceForEachKind()
    {
        Substance s = new GameObject("Piece").AddComponent<Substance>();
        s.transform.position = new Vector3(1, 2, 3);
        Transform road = new GameObject("Road").transform;
        road.SetParent(s.transform, false);
        road.localPosition = new Vector3(0, -0.23f, 0);
        road.localScale = new Vector3(1, 2, 1);
        road.gameObject.AddComponent<MeshFilter>().sharedMesh = new Mesh { bounds = new Bounds(Vector3.zero, new Vector3(4, 10, 0.46f)) };
        // From (1,2,3), the expected end of a straight piece lies 20 units along the piece's
        // forward axis.
        Assert.Equal(new Vector3(1, 2, 23), s.GetEndPos());
        s.transform.rotation = Quaternion.Euler(0, -90, 0);
        // After a -90 degree yaw, the same 20-unit offset points along -x instead.
        Assert.Equal(new Vector3(-19, 2, 3), s.GetEndPos());
        s.type = SubstanceType.DownStraight;
        // DownStraight keeps the horizontal end and lowers y from 2 to 0.25.
        Assert.Equal(new Vector3(-19, 0.25f, 3), s.GetEndPos());
        s.type = SubstanceType.LeftTurn;
        // Each turn kind expects its own end point from the same rotated piece.
        Assert.Equal(new Vector3(-11.31f, 2, 8.25f), s.GetEndPos());
        s.type = SubstanceType.RightTurn;
        Assert.Equal(new Vector3(6.25f, 2, 15.31f), s.GetEndPos());
        UnityEngine.Object.Destroy(s.gameObject);
    }

    [Fact]
    public void UITimeout_FiresOncePerEnable_AndNotAfterEnd()
    {
        UITimeout t = new GameObject("Timeout").AddComponent<UITimeout>();
        t.timeout = 1;
        int fired = 0;
        t.EventTimeout += () => fired++;
        // Three seconds is well past the one-second timeout, yet the event is expected only once.
        Step(3);
        Assert.Equal(1, fired);
        t.gameObject.SetActive(false);
        t.gameObject.SetActive(true);
        // End right after re-enabling must keep the rearmed timeout from firing.
        t.End();
        Step(2);
        Assert.Equal(1, fired);
        t.gameObject.SetActive(false);
        t.gameObject.SetActive(true);
        // A fresh disable and enable rearms the timeout without End, so it fires a second time.
        Step(2);
        Assert.Equal(2, fired);
        UnityEngine.Object.Destroy(t.gameObject);
    }

    [Fact]
    public void UIGradient_ColoursBottomToTopOrLeftToRight_ShiftedByOffset()
    {
        GameObject go = new GameObject("Text", typeof(RectTransform), typeof(Text));
        ((RectTransform)go.transform).sizeDelta = new Vector2(100, 50);
        UIGradient g = go.AddComponent<UIGradient>();
        // The keys run from black to white, so each vertex's red channel equals its position along
        // the gradient.
        g.gradient = new Gradient { colorKeys = new[] { new GradientColorKey(new Color(0, 0, 0), 0), new GradientColorKey(new Color(1, 1, 1), 1) } };
        // The quad: bottom left, top left, top right, bottom right.
        List<UIVertex> v = go.GetComponent<Text>().Vertices();
        // Vertical mode puts the bottom vertex at 0 and the top vertex at 1.
        Assert.Equal(0, v[0].color.r);
        Assert.Equal(1, v[1].color.r);
        g.Offset = 0.5f;
        // An offset of 0.5 moves the top vertex's colour to the gradient's midpoint.
        Assert.Equal(0.5f, go.GetComponent<Text>().Vertices()[1].color.r, 3);
        g.Offset = 0;
        g.GradientType = UIGradient.Type.Horizontal;
        v = go.GetComponent<Text>().Vertices();
        // Horizontal mode colours by x, so top left is 0 and top right is 1.
        Assert.Equal(0, v[1].color.r);
        Assert.Equal(1, v[2].color.r);
        UnityEngine.Object.Destroy(go);
    }

    [Fact]
    public void GameAd_ForwardsARewardAsEventRewardedVideoReceivedReward_AndOtherUnitsHearNoneOfIt()
    {
        GameAd ad = new GameObject("GameAd").AddComponent<GameAd>();
        ad.isAutoLoadAll = true;
        string got = null;
        GameAd.EventRewardedVideoReceivedReward += (id, label, amount) => got = id;
        // Units of each kind besides the configured ones.
        List<AdElement> others = new List<AdElement> { new AdMopubBanner(), new AdMopubInterstitial(), new AdMopubReward() };
        int heard = 0;
        foreach (AdElement other in others)
        {
            // These extra units carry an id other than the configured ones and count any load,
            // close or reward callback.
            other.id = "OTHER";
            other.Init();
            other.EventLoaded += e => heard++;
            other.EventClose += e => heard++;
            other.EventRewardSucess += e => heard++;
        }
        Step(2);
        // Both a rewarded video and an interstitial are shown, but only the rewarded id is
        // expected to reach the reward event.
        ad.ShowAd(MoPubAdUnit.RewardedVideoAdUnits[0], true);
        ad.ShowAd(MoPubAdUnit.InterstitialAdUnits[0], true);
        Step(3);
        Assert.Equal(MoPubAdUnit.RewardedVideoAdUnits[0], got);
        Assert.Equal(0, heard);
    }

    [Fact]
    public void UnityPluginMopub_DecodesEmitArgsToItsEvents()
    {
        UnityPluginMopub plugin = new GameObject("Plugin").AddComponent<UnityPluginMopub>();
        List<string> got = new List<string>();
        UnityPluginMopub.OnNativeSplashLoadedEvent += got.Add;
        UnityPluginMopub.OnNativeSplashFailedEvent += got.Add;
        UnityPluginMopub.OnNativeSplashImpressionEvent += got.Add;
        UnityPluginMopub.OnNativeSplashClickedEvent += got.Add;
        UnityPluginMopub.OnNativeSplashClosedEvent += got.Add;
        string[] events = { "Loaded", "Failed", "Impression", "Clicked", "Closed" };
        foreach (string e in events)
        {
            // Each message carries a JSON array whose first element is the event name, and that
            // element is what each event is expected to deliver.
            plugin.gameObject.SendMessage("EmitNativeSplash" + e + "Event", "[\"" + e + "\",\"x\"]");
        }
        Assert.Equal(events, got);
        UnityEngine.Object.Destroy(plugin.gameObject);
    }

    [Fact]
    public void GameAn_LogsEventsOnlyOnceFacebookIsUp()
    {
        StringWriter output = new StringWriter();
        // Console output is captured so the logged lines can be searched.
        Console.SetOut(output);
        // This call comes before any GameAn exists, so its name must not appear in the output.
        GameAn.LogEvent("EARLY");
        new GameObject("GameAn").AddComponent<GameAn>();
        Step(1);
        GameAn.LogEvent("LATE");
        Assert.DoesNotContain("EARLY", output.ToString());
        // After a step lets the component start, events are written with this prefix.
        Assert.Contains("[Facebook] LogAppEvent LATE", output.ToString());
    }
}
