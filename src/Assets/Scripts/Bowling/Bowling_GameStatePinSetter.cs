/*
 * Handles the pin setter step once the pins have settled. On entry it records the throw's result
 * on the current player and, when pins are still standing, lowers the pin setter. It then waits
 * for the "PinSetterDown" animation to stop before EndThrow picks what follows. For screen
 * graphics, EndThrow passes a graphic id through SetData and queues a follow-up state with
 * SetNextState. Strikes and spares also update the audit counters and award tickets, so the usual
 * chain is graphic, then replay or throw complete.
 */
using UnityEngine;
using System;

public class GameStatePinSetter : FSMState<Bowling>
{
    /// <summary>
    /// Legacy Animation on "Alley_PinSetter", fetched once in the constructor and polled by
    /// OnUpdate to tell when the lowering cycle has ended.
    /// </summary>
    private Animation pinSetterAnims;

    public GameStatePinSetter()
    {
        GameObject pinSetterAnimObject = GameObject.Find("Alley_PinSetter");
        pinSetterAnims = pinSetterAnimObject.GetComponent<Animation>();
    }

    public override void OnEnter(Bowling game)
    {
        Lane lane = GameObject.Find("lane_01").GetComponent<Lane>();
        Int32 numPinsDown = lane.GetNumPinsDown();
        // The throw is recorded first because the IsStrike and IsSpare checks below, and all of
        // EndThrow, read the result stored here.
        game.CurrentPlayer.ThrowComplete(game.CurrentFrame, numPinsDown, lane.GetPinStatus(), game.IsFrontPinRed());

        if (!game.CurrentPlayer.IsStrike(game.CurrentFrame, (int)game.GetCurrentThrow()) && 
            !game.CurrentPlayer.IsSpare(game.CurrentFrame))
        {
            // The pin setter is lowered only when pins remain after an open throw; a strike or
            // spare skips it.
            GameObject.Find("lane_01").GetComponent<Lane>().PinSetterDown();
        }

        // Negative audio ////////////////
        if(game.CurrentPlayer.GetCurrentThrowNumber() == 0 && numPinsDown == 9)
        {
            // Play negative audio
            BowlerReactionManager reactionManager = GameObject.Find("GameManager").GetComponent<BowlerReactionManager>();
            // Fires on throw number 0 when exactly nine pins fell, so one pin is left standing,
            // and plays the current bowler's negative reaction.
            reactionManager.PlayNegReactionAudio(game.CurrentPlayerIdx);
        }
    }
    
    public override void OnExit(Bowling game)
    {

    }

    public override void OnUpdate(Bowling game)
    {
        // If OnEnter did not lower the pin setter (a strike or spare) and the animation is not
        // otherwise playing, this is true on the first update and EndThrow runs at once.
        if (!pinSetterAnims.IsPlaying("PinSetterDown"))
        {
            EndThrow(game);
        }
    }

    private void EndThrow(Bowling game)
    {
        FSMState<Bowling> nextState;
        FSMState<Bowling> nextNextState = null;

        Lane lane = GameObject.Find("lane_01").GetComponent<Lane>();
        lane.SetPinsDown(game.GetRedPinIndex());

        if (!Settings.Instance.IsAttractGame())
        {
            // The audit counters here skip games that Settings reports as attract games.
            Audits.totalThrows++;
        }

        if (game.CurrentPlayer.IsStrike(game.CurrentFrame, (int)game.GetCurrentThrow()))
        {
            if (!Settings.Instance.IsAttractGame())
            {
                Audits.strikesConverted++;
            }

            int numStrikesInARow = game.CurrentPlayer.GetConsecutiveStrikes();

            // Handle special case of 300
            if (numStrikesInARow == 12)
            {
                // Twelve consecutive strikes is a perfect game. It goes to state300Game with no
                // follow-up state, and the always-replay rule below excludes it.
                nextState = game.state300Game;
            }
            else
            {
                nextState = game.stateScreenGraphic;

                // startFrame is zero-based: 0 in tournaments, otherwise Adjustables.startFrame
                // minus one, so a setting of 5 gives 4. In that case a game that started on frame
                // index 4 gets no beer frame bonus.
                int startFrame =  Settings.Instance.IsTournament ? 0 : Adjustables.startFrame - 1;

                // Beer frame strikes
                if ((game.NumPlayers > 1) &&
                    !Settings.Instance.FamilyMode &&
                    (game.CurrentFrame == 4) &&
                    (startFrame != 4))
                {
                    // A beer frame strike needs several players, no family mode, and a current
                    // frame index of 4 that was not the starting frame. It is checked before the
                    // red pin, so it never also pays red pin tickets.
                    nextState.SetData((int)Settings.Graphics.BEER_FRAME_STRIKE);
                    Audits.beerFrameStrikes++;

                    int ticketsToAward = Adjustables.ticketsPerBeerFrameStrike;
                    if (numStrikesInARow == 3)
                    {
                        // A beer frame strike that is also the third in a row adds the turkey
                        // tickets. For example, 2 per beer frame strike plus 3 per turkey awards
                        // 5.
                        ticketsToAward += Adjustables.ticketsPerTurkey;
                    }

                    game.PlayerTickets(game.CurrentPlayerIdx, ticketsToAward);
                }
                // Red pin strikes
                else if ((Adjustables.redPinGame == 1) &&
                         game.IsFrontPinRed())
                {
                    // A red pin strike applies only when redPinGame is 1 and the front pin is red.
                    nextState.SetData((int)Settings.Graphics.RED_PIN_STRIKE);
                    Audits.redPinStrikes++;

                    game.PlayerTickets(game.CurrentPlayerIdx, Adjustables.ticketsPerRedPinStrike);
                }
                else if (numStrikesInARow == 3)
                {
                    // A turkey needs exactly three strikes in a row; a fourth consecutive strike
                    // falls through to the plain strike branch.
                    nextState.SetData((int)Settings.Graphics.TURKEY);
                    game.PlayerTickets(game.CurrentPlayerIdx, Adjustables.ticketsPerTurkey);
                }
                else
                {
                    nextState.SetData((int)Settings.Graphics.STRIKE);
                    game.PlayerTickets(game.CurrentPlayerIdx, Adjustables.ticketsPerStrike);
                }


                // Every strike that is not a 300 follows its graphic with the replay.
                nextNextState = game.stateReplay;

                // Flash lights
                CabinetManager cabinetManager = GameObject.Find("AppManager").GetComponent<CabinetManager>();
                cabinetManager.FlashAllLights(10);
            }
        }
        else if (game.CurrentPlayer.IsSpare(game.CurrentFrame, (int)game.GetCurrentThrow()))
        {
            if (!Settings.Instance.IsAttractGame())
            {
                Audits.sparesConverted++;
            }

            nextState = game.stateScreenGraphic;
            nextState.SetData((int)Settings.Graphics.SPARE);

            // A spare that converts a split left by throw 0 gets a replay after its graphic; other
            // spares go straight to throw complete.
            if (game.CurrentPlayer.IsSplit(game.CurrentFrame, 0))
            {
                nextNextState = game.stateReplay;
            }
            else
            {
                nextNextState = game.stateThrowComplete;
            }
            // Tickets
            game.PlayerTickets(game.CurrentPlayerIdx, Adjustables.ticketsPerSpare);
        }
        else if (game.CurrentPlayer.IsSplit(game.CurrentFrame, 0))
        {
            // A split left standing without a spare shows the transition graphic before throw
            // complete.
            nextState = game.stateScreenGraphic;
            nextState.SetData((int)Settings.Graphics.TRANSITION);
            nextNextState = game.stateThrowComplete;
        }
        else if (IsTransitionThrow(game))
        {
            nextState = game.stateScreenGraphic;
            nextState.SetData((int)Settings.Graphics.TRANSITION);
            nextNextState = game.stateThrowComplete;
        }
        else 
        {
            // A throw with no graphic goes directly to throw complete and queues nothing.
            nextState = game.stateThrowComplete;
        }

        // Always replay logic
        if ((Adjustables.alwaysReplay == 1) && (nextNextState != game.stateReplay) && (nextState != game.state300Game))
        {
            // When alwaysReplay is 1, any throw not already headed for a replay, other than a 300,
            // goes to the replay state instead. Any graphic chosen above is then not shown.
            nextState = game.stateReplay;
        }

        // Set the next state
        if (nextNextState != null)
        {
            // The follow-up is queued alongside the switch. The screen graphic state reads it
            // through GetNextState when its animation ends.
            game.SetNextState(nextNextState);
        }
        game.SetState(nextState);
    }

    /// <summary>
    /// Returns true in three cases: a first throw (0) that is not a strike; a second throw (1) in a
    /// one-player game; or a last-frame throw that is neither strike nor spare after a first-throw
    /// strike, such as a strike then a 7. Each of these shows the transition graphic.
    /// </summary>
    private Boolean IsTransitionThrow(Bowling game)
    {
        Boolean transitionThrow = false;

        Int32 throwNumber = (Int32)game.GetCurrentThrow();
        if ((throwNumber == 0) && !game.CurrentPlayer.IsStrike(game.CurrentFrame, (int)game.GetCurrentThrow()))
        {
            transitionThrow = true;
        }
        else if ((throwNumber == 1) && (game.NumPlayers == 1))
        {
            transitionThrow = true;
        }
        else if ((game.CurrentFrame == (game.NumFrames-1)) && 
                 !game.CurrentPlayer.IsStrike(game.CurrentFrame, (int)game.GetCurrentThrow()) &&
                 !game.CurrentPlayer.IsSpare(game.CurrentFrame) &&
                 game.CurrentPlayer.IsStrike(game.CurrentFrame, 0))       
        {
            transitionThrow = true;
        }

        return transitionThrow;
    }

    public override String GetStateName()
    {
        return "StatePinSetter";
    }
}
