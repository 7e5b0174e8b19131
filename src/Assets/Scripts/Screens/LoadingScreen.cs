/*
 * Loading indicator whose canvas is kept across scene loads with DontDestroyOnLoad. Start gathers
 * the three dot objects and calls VeltaVoIO.InitGameLog and IsSecure, and Activate shows the
 * screen with every dot hidden.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoadingScreen : MonoBehaviour
{
	private const float DotAnimTimer = 0.33f;
	private List<GameObject> dots;
	private int dotIndex;
	private float timer;

	// Use this for initialization
	void Start ()
	{
		GameObject loadingScreenCanvas = GameObject.Find("LoadingScreenCanvas");

		DontDestroyOnLoad(loadingScreenCanvas);

		dots = new List<GameObject>();
		GameObject dot1 = transform.Find("Dot1").gameObject;
		GameObject dot2 = transform.Find("Dot2").gameObject;
		GameObject dot3 = transform.Find("Dot3").gameObject;

		dots.Add(dot1);
		dots.Add(dot2);
		dots.Add(dot3);

		VeltaVoIO.InitGameLog(1);
		VeltaVoIO.IsSecure();
	}

	// Update is called once per frame
	void Update ()
	{
	}

	public void Activate()
	{
		gameObject.SetActive(true);

		// The dots start hidden each time the screen is shown.
		foreach (GameObject dot in dots)
		{
			dot.SetActive(false);
		}
	}
	
	public void DeActivate()
	{
		gameObject.SetActive(false);
	}
}
