/*
 * Holds the build version as constants and formats it as text; the object survives scene loads.
 */
using System;
using UnityEngine;

public class VersionManager : MonoBehaviour
{
    const int mainVersionNumber = 1;
    const int subVersion1 = 15;
    const int subVersion2 = 0;

    // Use this for initialization
    void Start()
    {
        DontDestroyOnLoad(this);
    }

    public string GetVersionNumberWithLabel()
    {
        return string.Format("Version: {0}", GetVersionNumber());
    }

    public string GetVersionNumber()
    {
        // Sub-versions are padded to two digits, so the constants format as "1.15.00" and
        // GetVersionNumberWithLabel returns "Version: 1.15.00".
        return string.Format("{0}.{1:D2}.{2:D2}", Version, SubVersion1, SubVersion2);
    }

    public int Version
    {
        get { return mainVersionNumber; }
    }

    public int SubVersion1
    {
        get { return subVersion1; }
    }

    public int SubVersion2
    {
        get { return subVersion2; }
    }
}
