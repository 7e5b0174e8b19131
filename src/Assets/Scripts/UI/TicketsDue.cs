using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the tickets still to pay out and hides itself once none are left.
/// </summary>
public class TicketsDue : MonoBehaviour
{
    private Text ticketsText;

    // Start is called before the first frame update
    void Start()
    {
        ticketsText = transform.Find("Amount").GetComponent<Text>();

        gameObject.SetActive(false);

        //Don't want this to be dependent upon the LoadingScreen, and the loading screen has this changing status
        //  Make it Don't Destroy On Load
        GameObject canvas = GameObject.Find("LoadingScreenCanvas");
        GameObject.DontDestroyOnLoad(canvas);
    }

    // Update is called once per frame
    void Update()
    {
        // Both ticket counters are summed, then shown times Adjustables.ticketsPerTicket: 3 left
        // at 2 each shows 6.
        uint numTicketsRemaining = VeltaVoIO.TicketsRemaining(0, 0) + VeltaVoIO.TicketsRemaining(0, 1);
        int numTickets = (int)numTicketsRemaining;

        if (numTickets > 0)
        {
            UpdateCount(numTickets * Adjustables.ticketsPerTicket);
        }
        else
        {
            // Update runs only while active, so after this only Activate shows it again.
            gameObject.SetActive(false);
        }
    }

    public void Activate()
    {
        gameObject.SetActive(true);

        uint numTicketsRemaining = VeltaVoIO.TicketsRemaining(0, 0) + VeltaVoIO.TicketsRemaining(0, 1);
        UpdateCount((int)numTicketsRemaining * Adjustables.ticketsPerTicket);
    }

    void UpdateCount(int count)
    {
        ticketsText.text = count.ToString();
    }
}
