/*
 * An attract-mode state that shows a prize table sized to how many ticket awards are set. The
 * constructor finds three prebuilt screens, for up to 3, up to 6 and up to 10 rows. It gives each
 * one a points or tickets background according to Adjustables.displayPointsNotTickets and hides
 * it. OnEnter counts the award settings above zero, shows the one screen that fits and sets a
 * seven-second deadline. OnUpdate hides all three screens and completes once the deadline passes.
 */
using UnityEngine;

public class AttractStateTickets : FSMState<AttractManager>
{
    #region Public Methods
    public AttractStateTickets()
        : base()
    {
        // Grab references to the canvas objects
        GameObject attractModeCanvas = GameObject.Find("AttractModeCanvas");

        ticketScreen3 = attractModeCanvas.transform.Find("TicketAttract3").GetComponent<AttractTicketScreen>();

        // Only the value 1 selects the points background; any other value selects the tickets
        // background.
        if (Adjustables.displayPointsNotTickets == 1)
        {
            ticketScreen3.SetPointsBackground();
        }
        else
        {
            ticketScreen3.SetTicketsBackground();
        }

        ticketScreen3.gameObject.SetActive(false);

        ticketScreen6 = attractModeCanvas.transform.Find("TicketAttract6").GetComponent<AttractTicketScreen>();

        if (Adjustables.displayPointsNotTickets == 1)
        {
            ticketScreen6.SetPointsBackground();
        }
        else
        {
            ticketScreen6.SetTicketsBackground();
        }

        ticketScreen6.gameObject.SetActive(false);

        ticketScreen10 = attractModeCanvas.transform.Find("TicketAttract10").GetComponent<AttractTicketScreen>();

        if (Adjustables.displayPointsNotTickets == 1)
        {
            ticketScreen10.SetPointsBackground();
        }
        else
        {
            ticketScreen10.SetTicketsBackground();
        }

        ticketScreen10.gameObject.SetActive(false);
    }

    public override void OnEnter(AttractManager attractManager)
    {
        // Count number of entries, limit to total of 10 entries
        int count = 0;

        if (Adjustables.ticketsPerSpare > 0)
        {
            ++count;
        }

        if (Adjustables.ticketsPerStrike > 0)
        {
            ++count;
        }

        if (Adjustables.ticketsPerRedPinStrike > 0)
        {
            ++count;
        }

        if (Adjustables.ticketsPerBeerFrameStrike > 0)
        {
            ++count;
        }        

        if (Adjustables.ticketsPerTurkey > 0)
        {
            ++count;
        }

        if (Adjustables.ticketsPerUnder100Game > 0)
        {
            ++count;
        }

        if (Adjustables.ticketsPer100Game > 0)
        {
            ++count;
        }

        if (Adjustables.ticketsPer200Game > 0)
        {
            ++count;
        }

        if (Adjustables.ticketsPer250Game > 0)
        {
            ++count;
        }

        if (Adjustables.ticketsPer300Game > 0)
        {
            ++count;
        }

        // Count 0 completes at once. Counts 7 to 10 pick the ten-row screen, 4 to 6 the six-row
        // screen and 1 to 3 the three-row screen. For example, spare, strike, turkey and 300 game
        // awards give 4, which shows TicketAttract6.
        if (count == 0)
        {
            attractManager.ModeComplete();
        }
        else if (count > 6)
        {
            ticketScreen3.gameObject.SetActive(false);
            ticketScreen6.gameObject.SetActive(false);
            ticketScreen10.gameObject.SetActive(true);
        }
        else if (count > 3)
        {
            ticketScreen3.gameObject.SetActive(false);
            ticketScreen6.gameObject.SetActive(true);
            ticketScreen10.gameObject.SetActive(false);
        }
        else
        {
            ticketScreen3.gameObject.SetActive(true);
            ticketScreen6.gameObject.SetActive(false);
            ticketScreen10.gameObject.SetActive(false);
        }

        // The deadline is set even when count is 0 and the mode has already been completed.
        timer = Time.time + TicketTimeInSeconds;
    }

    public override void OnExit(AttractManager attractManager)
    {

    }

    public override void OnUpdate(AttractManager attractManager)
    {
        if (Time.time > timer)
        {
            ticketScreen3.gameObject.SetActive(false);
            ticketScreen6.gameObject.SetActive(false);
            ticketScreen10.gameObject.SetActive(false);
            attractManager.ModeComplete();
        }
    }

    public override string GetStateName()
    {
        return "AttractStateTickets";
    }
    #endregion

    #region Private Fields
    private const int TicketTimeInSeconds = 7;
    private AttractTicketScreen ticketScreen3;
    private AttractTicketScreen ticketScreen6;
    private AttractTicketScreen ticketScreen10;
    private float timer;
    #endregion
}
