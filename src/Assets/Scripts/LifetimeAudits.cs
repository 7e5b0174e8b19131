/*
 * Holds lifetime counters as public static fields, which the base class reads and writes by
 * reflection over this type under the key "LifetimeAudits".
 */
using UnityEngine;

public class LifetimeAudits : AuditAdjustablesBase
{
    public static ulong coin1;
    public static ulong coin2;
    public static ulong dba;
    public static ulong plays;
    public static ulong ticketsWon;


    static LifetimeAudits()
    {
        // Clear runs before Load, so any field that Load leaves alone reads zero. Save then writes
        // the full set back on the first use of the class.
        Clear();
        Load();
        Save();
    }

    public static void Load()
    {
        LoadData("LifetimeAudits", typeof(LifetimeAudits));
    }

    public static void Save()
    {
        SaveData("LifetimeAudits", StringToSave(typeof(LifetimeAudits)));
    }

    public static void Clear()
    {
        Clear(typeof(LifetimeAudits));
    }

}
