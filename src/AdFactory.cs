/*
 * Base for ad back ends. Init starts the SDK, and the subclass calls EmitInitDone when ready,
 * which raises EventInitDone. Create returns null unless overridden.
 */
using System;
using UnityEngine;

public abstract class AdFactory
{
    public event Action EventInitDone;
    public virtual void Init()
    {

    }

    public virtual AdElement Create(AdType adType)
    {
        return null;
    }

    protected void EmitInitDone()
    {
        if(null!=EventInitDone)
        {
            EventInitDone();
        }
    }
}
