/*
 * Keeps owed tickets in step with the ticket hardware so they survive restarts. Start re-queues
 * the count saved in Audits, and Update copies the hardware's remaining count back into Audits
 * every five seconds when it has changed. Both run only outside home mode with
 * trackTicketsDispensing set to 1. Dispense queues tickets on one spitter and shows the
 * tickets-due or points-due overlay.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TicketManager : MonoBehaviour
{
    const float TicketDumpInterval = 5f; // seconds

    float ticketDumpTimer;

    uint previousTicketsOwed;

    // Use this for initialization
    void Start()
    {
        ticketDumpTimer = 0f;
        previousTicketsOwed = 0;

        // continue dispensing from last session
        if (!HardwareSettings.IsHomeMode() && Adjustables.trackTicketsDispensing == 1)
        {
            ulong ticketsOwed = Audits.ticketsToDispense;
            // The count is capped at 100000 both on restore and on save; a saved 250000 re-queues
            // only 100000.
            if (ticketsOwed > 100000)
                ticketsOwed = 100000;

            if (ticketsOwed > 0)
            {
                VeltaVoIO.AddTickets(0, 0, (uint)ticketsOwed);
                // Recording the restored count keeps Update from saving again until the hardware
                // count changes.
                previousTicketsOwed = (uint)ticketsOwed;
            }
        }

        DontDestroyOnLoad(this);
    }

    // Update is called once per frame
    void Update()
    {
        if (!HardwareSettings.IsHomeMode() && Adjustables.trackTicketsDispensing == 1)
        {
            ticketDumpTimer += Time.deltaTime;
            // The timer sums frame time and returns to zero each time it passes five seconds.
            if (ticketDumpTimer > TicketDumpInterval)
            {
                ticketDumpTimer = 0f;

                // This sums the remaining tickets of spitters 0 and 1, while Start re-queues the
                // whole sum on spitter 0.
                uint ticketsOwed = VeltaVoIO.TicketsRemaining(0, 0) + VeltaVoIO.TicketsRemaining(0, 1);
                if (ticketsOwed > 100000) ticketsOwed = 100000;
                
                // check if must save to file
                if (ticketsOwed != previousTicketsOwed)
                {
                    // Audits are written only when the count changes, not on every five-second
                    // check.
                    Audits.ticketsToDispense = ticketsOwed;
                    Audits.Save();

                    previousTicketsOwed = ticketsOwed;
                }
            }
        }
    }

    public void Dispense(int numTicketsToDispense, int ticketSpitterIdx)
    {
        VeltaVoIO.AddTickets(0, (uint)ticketSpitterIdx, (uint)numTicketsToDispense);

        // No overlay is shown in the Adjustables scene; elsewhere it is found under
        // LoadingScreenCanvas on each call.
        if (SceneManager.GetActiveScene().name != "Adjustables")
        {
            GameObject go = GameObject.Find("LoadingScreenCanvas");

            TicketsDue ticketsDue = null;

            if (Adjustables.displayPointsNotTickets == 0)
            {
                ticketsDue = go.transform.Find("TicketsDue").GetComponent<TicketsDue>();
            }
            else
            {
                ticketsDue = go.transform.Find("PointsDue").GetComponent<TicketsDue>();
            }

            ticketsDue.Activate();
        }
    }

    public void ClearTickets()
    {
        VeltaVoIO.ClearTickets(0, 0);
        VeltaVoIO.ClearTickets(0, 1);
    }

    public void ClickTicketsEcho(int ticketIdx, int count)
    {
        VeltaVoIO.ClickTicketMeter(0, ticketIdx, count);
    }
}
