/*
 * A component that fills a prize table of label images and value texts from the ticket award
 * settings. On Start it collects child Image components whose names contain Label and child Text
 * components whose names contain Value, in child order, and loads the label sprites. It writes one
 * row for each award above zero, skipping red pin strikes unless redPinGame is 1 and beer frame
 * strikes in family mode. Row label art alternates white and blue by index, and leftover rows are
 * hidden. The background methods swap the root Image sprite between two assigned sprites.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AttractTicketScreen : MonoBehaviour {

    #region Public Methods
    #endregion

    #region Private Fields

    public Sprite pointsBackground;
    public Sprite ticketsBackground;
    private List<Image> labels;
    private List<Text> values;
    private Sprite[] labelSprites;

    // Blue or white backgrounds
    private enum LabelColor
    {
        WHITE,
        BLUE,
    }
    #endregion

    #region Unity Methods
    // Use this for initialization
    void Start()
    {
        // Find child references
        labels = new List<Image>();
        values = new List<Text>();

        // A child whose name contains both words goes only into labels. Labels and values pair by
        // position, so the n-th Label child and the n-th Value child form row n.
        foreach (Transform childTransform in transform)
        {
            if (childTransform.name.Contains("Label"))
            {
                labels.Add(childTransform.GetComponent<Image>());
            }
            else if (childTransform.name.Contains("Value"))
            {
                values.Add(childTransform.GetComponent<Text>());
            }
        }

        // Load sprites
        labelSprites = Resources.LoadAll<Sprite>("Attract/TicketLabels");

        // Populate list with active prize entries
        int count = 0;

        // This first row is written without comparing count to labels.Count, so the screen needs
        // at least one Label child and one Value child whenever spares award tickets.
        if (Adjustables.ticketsPerSpare > 0)
        {
            labels[count].sprite = GetLabel("Spare", count);            
            values[count].text = Adjustables.ticketsPerSpare.ToString();

            ++count;
        }

        // Every later row checks count against labels.Count, so awards beyond the screen's rows
        // are dropped. Values must have at least as many entries as labels.
        if (count < labels.Count && Adjustables.ticketsPerStrike > 0)
        {
            labels[count].sprite = GetLabel("Strike", count);
            values[count].text = Adjustables.ticketsPerStrike.ToString();

            ++count;
        }

        if (count < labels.Count && Adjustables.ticketsPerRedPinStrike > 0 && Adjustables.redPinGame == 1)
        {
            labels[count].sprite = GetLabel("RedPinStrike", count);
            values[count].text = Adjustables.ticketsPerRedPinStrike.ToString();

            ++count;
        }

        // Don't show if Family Mode is on
        if (count < labels.Count && Adjustables.ticketsPerBeerFrameStrike > 0 && Settings.Instance.FamilyMode == false)
        {
            labels[count].sprite = GetLabel("BeerFrameStrike", count);
            values[count].text = Adjustables.ticketsPerBeerFrameStrike.ToString();

            ++count;
        }

        if (count < labels.Count && Adjustables.ticketsPerTurkey > 0)
        {
            labels[count].sprite = GetLabel("Turkey", count);
            values[count].text = Adjustables.ticketsPerTurkey.ToString();

            ++count;
        }

        if (count < labels.Count && Adjustables.ticketsPerUnder100Game > 0)
        {
            labels[count].sprite = GetLabel("Score01", count);
            values[count].text = Adjustables.ticketsPerUnder100Game.ToString();

            ++count;
        }

        if (count < labels.Count && Adjustables.ticketsPer100Game > 0)
        {
            labels[count].sprite = GetLabel("Score02", count);
            values[count].text = Adjustables.ticketsPer100Game.ToString();

            ++count;
        }

        if (count < labels.Count && Adjustables.ticketsPer200Game > 0)
        {
            labels[count].sprite = GetLabel("Score03", count);
            values[count].text = Adjustables.ticketsPer200Game.ToString();

            ++count;
        }

        if (count < labels.Count && Adjustables.ticketsPer250Game > 0)
        {
            labels[count].sprite = GetLabel("Score04", count);
            values[count].text = Adjustables.ticketsPer250Game.ToString();

            ++count;
        }

        if (count < labels.Count && Adjustables.ticketsPer300Game > 0)
        {
            labels[count].sprite = GetLabel("300Game", count);
            values[count].text = Adjustables.ticketsPer300Game.ToString();

            ++count;
        }

        // Disable remaining lines
        for (int index = count; index < labels.Count; ++index)
        {
            // For example, a six-row screen with four awards hides rows 4 and 5.
            labels[index].gameObject.SetActive(false);
            values[index].gameObject.SetActive(false);
        }
    }

    public void SetPointsBackground()
    {
        // Use points background
        Image image = GetComponent<Image>();
        image.sprite = pointsBackground;
    }

    public void SetTicketsBackground()
    {
        // Use tickets background
        Image image = GetComponent<Image>();
        image.sprite = ticketsBackground;
    }

    private Sprite GetLabel(string name, int index)
    {
        LabelColor color = LabelColor.WHITE;

        // Even indexes use the plain name and odd ones the blue variant, so Strike in row 1 looks
        // up Strike_B.
        if (index % 2 != 0)
        {
            color = LabelColor.BLUE;
        }

        return GetLabel(name, color);
    }

    private Sprite GetLabel(string name, LabelColor color)
    {
        Sprite spriteObj = null;

        // Append color mod
        string variantName = name;

        if (color == LabelColor.BLUE)
        {
            variantName += "_B";
        }

        // Search art
        foreach (Sprite sprite in labelSprites)
        {
            if (sprite.name == variantName)
            {
                spriteObj = sprite;
                break;
            }
        }

        return spriteObj;
    }
    #endregion
}
