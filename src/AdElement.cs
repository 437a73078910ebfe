/*
 * Holds one ad unit's bookkeeping: its id, load state, visibility, type, and request and end
 * times. Init, Req and Show are the public entry points, and each forwards to a virtual hook that
 * subclasses override. Subclasses report results through OnLoaded, OnClose and OnRewardSucess,
 * which raise the matching event with this instance.
 */
using System;
using UnityEngine;

[Serializable]
public class AdElement
{
    public string id;
    /// <summary>
    /// This class never writes state; the owner of the element sets it.
    /// </summary>
    public AdState state;
    public bool isVisible;

    public float startTime;
    public float endTime;
    public float timeout;
    public AdType adType;

    public event Action<AdElement> EventLoaded;
    public event Action<AdElement> EventClose;
    public event Action<AdElement> EventRewardSucess;

    public void Init()
    {
        OnInit();
    }

    public void Req()
    {
        OnReq();
    }

    public void Show()
    {
        OnShow();
    }


    protected virtual void OnInit()
    {
    }

    protected virtual void OnReq()
    {
    }

    protected virtual void OnShow()
    {
    }

    /// <summary>
    /// Each raise helper checks for null first, so an event with no subscribers is a no-op.
    /// </summary>
    protected void OnLoaded()
    {
        if (null != EventLoaded)
        {
            EventLoaded(this);
        }
    }

    protected void OnClose()
    {
        if (null != EventClose)
        {
            EventClose(this);
        }
    }

    protected void OnRewardSucess()
    {
        if (null != EventRewardSucess)
        {
            EventRewardSucess(this);
        }
    }
}
