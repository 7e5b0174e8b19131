/*
 * An instruction helper that starts the "Hand" child's "SideToSide" animation, then runs the base
 * activation with its fade-in and voice-over.
 */
using UnityEngine;

public class BowlerSideMoveHelper : Helper
{
    public BowlerSideMoveHelper()
    {
    }

    public override void Activate()
    {
        Animator anim = transform.Find("Hand").GetComponent<Animator>();
        anim.Play("SideToSide");

        base.Activate();
    }
}
