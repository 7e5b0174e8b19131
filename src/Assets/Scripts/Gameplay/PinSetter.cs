/*
 * Replay object for the pin setter: Start remembers its first position, StartReplay saves where it
 * is now and moves it to that first position, and EndReplay puts it back.
 */
using UnityEngine;

public class PinSetter : ReplayObject
{
    private Vector3 upPosition = Vector3.zero;
    private Vector3 resetPosition = Vector3.zero;

    protected override void Start( )
    {
        base.Start( );

        upPosition = transform.position;
    }

    public override void StartReplay( )
    {
        resetPosition = transform.position;
        transform.position = upPosition;
    }

    public override void EndReplay( )
    {
        transform.position = resetPosition;
    }

    protected override void SetId( )
    {
        identifier = "PIN_SETTER";
    }
}
