/*
 * Builds a vertical list of high-score rows under this panel and scrolls the panel at a set speed.
 * Each new row is placed at a running Y that starts at 2400 and drops by that row's height, so
 * rows stack downward in creation order. StartScroll records the panel's current height, Update
 * moves the panel each frame while scrolling is on, and Reset returns it to the recorded height.
 * Clear destroys all rows and restarts the stacking from the top.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class HighScoresScrollingPanel : MonoBehaviour
{
    const float startingRowYPos = 2400.0f;

    List<HighScoresScreenRow> entries;
    bool isScrolling;
    float scrollSpeed;
    float currentPanelY;
    float startingPanelY;
    float lastRowYPos;

    void Awake()
    {
        entries = new List<HighScoresScreenRow>();
        startingPanelY = transform.position.y;
        lastRowYPos = startingRowYPos;
        currentPanelY = transform.position.y;
        isScrolling = false;
    }

    void Update()
    {
        if (isScrolling)
        {
            Vector3 panelPos = transform.position;

            // Speed is in units per second, so a positive speed raises the panel and its rows up
            // the screen.
            currentPanelY += scrollSpeed * Time.deltaTime;
            panelPos.y = currentPanelY;
            transform.position = panelPos;
        }
    }

    public void StartScroll(float speed)
    {
        startingPanelY = transform.position.y;
        currentPanelY = transform.position.y;
        scrollSpeed = speed;
        isScrolling = true;
    }

    public void StopScroll()
    {
        isScrolling = false;
    }

    public void Create300ClubEntry(int rank, HighScoreEntry entry, HighScoresScreenRow screenRowPrefab, bool highlightEntry = false)
    {
        HighScoresScreenRow newRow = Instantiate(screenRowPrefab);
        // This row variant shows initials, date and character rather than rank and score.
        newRow.Init(entry.PlayerInitials, entry.Date, entry.CharacterName);
        
        // The prefab must have a child named RowHighlight, otherwise the .gameObject access
        // throws.
        GameObject rowHighlight = newRow.transform.FindChild("RowHighlight").gameObject;
        
        if (highlightEntry)
        {
            rowHighlight.SetActive(true);
        }
        else
        {
            rowHighlight.SetActive(false);
        }
        
        // The height is truncated to whole units, so a row 99.6 high moves the next row down by
        // 99.
        int rowHeight = (int)newRow.GetComponent<RectTransform>().rect.height;

        // Passing false keeps the prefab's local layout, so the Y set next is relative to this
        // panel.
        newRow.gameObject.transform.SetParent(transform, false);
        newRow.transform.localPosition = new Vector3(newRow.transform.localPosition.x, lastRowYPos, 0.0f);
        lastRowYPos -= rowHeight;
        
        entries.Add(newRow);
    }

    public void CreateEntry(int rank, HighScoreEntry entry, HighScoresScreenRow screenRowPrefab, bool highlightEntry = false)
    {
        HighScoresScreenRow newRow = Instantiate(screenRowPrefab);
        newRow.Init(rank, entry.PlayerInitials, entry.Score, entry.CharacterName);

        GameObject rowHighlight = newRow.transform.FindChild("RowHighlight").gameObject;

        if (highlightEntry)
        {
            rowHighlight.SetActive(true);
        }
        else
        {
            rowHighlight.SetActive(false);
        }

        int rowHeight = (int)newRow.GetComponent<RectTransform>().rect.height;

        newRow.gameObject.transform.SetParent(transform, false);
        newRow.transform.localPosition = new Vector3(newRow.transform.localPosition.x, lastRowYPos, 0.0f);
        lastRowYPos -= rowHeight;

        entries.Add(newRow);
    }

    public HighScoresScreenRow GetEntry(int index)
    {
        HighScoresScreenRow rowScreenForEntryIndex = null;
        // An index outside the list returns null instead of throwing.
        if (index >= 0 && index < entries.Count)
        {
            rowScreenForEntryIndex = entries[index];
        }
        
        return rowScreenForEntryIndex;
    }
	
	// Sets the screen to show the entry begining at 'index' at the middle of the scroll screen
	public void SetToEntry(int index)
	{
		// Indexes up to 8 leave the panel where it is. For example, index 10 gives -2140 + 6 * 100
		// = -1540, which becomes the local Y.
		if (index > 8)
		{
			Vector3 panelPos = transform.localPosition;
			
			currentPanelY = -2140 + ((index-4) * 100); //moves the screen down the left over amount to line up a new index at 'index'
			
			panelPos.y = currentPanelY;
			transform.localPosition = panelPos;
		}
	}

    public int GetNumEntries()
    {
        return entries.Count;
    }

    public void Reset()
    {
        // Only Y is restored, to the value captured in Awake or by the last StartScroll.
        transform.position = new Vector3(transform.position.x, startingPanelY, transform.position.z);

        isScrolling = false;
    }

    public void Clear()
    {
        foreach (HighScoresScreenRow row in entries)
        {
            Destroy(row.gameObject);
        }
        entries.Clear();

        lastRowYPos = startingRowYPos;
        Reset();
    }

}
