/*
 * Holds a flag that an animation event sets through LoopStartEvent. Update clears it each frame,
 * so GetAnimLoopStart reports true only from the event until this component's next Update.
 */
using System;
using UnityEngine;

public class HandHelpObject : MonoBehaviour
{
    private Boolean animLoopStart;

    public HandHelpObject()
    {
    }

    private void Start()
    {
        animLoopStart = false;
    }

    private void Update()
    {
        animLoopStart = false;
    }

    public void LoopStartEvent(String eventName)
    {
        // The event name is ignored; any event wired to this method sets the flag.
        animLoopStart = true;
    }

    public Boolean GetAnimLoopStart()
    {
        return animLoopStart;
    }
}
