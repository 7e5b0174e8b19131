using System;
using UnityEngine;

// Starts the cabinet and reads typed commands, one a line, until quit or the end of input.
public static class Program
{
    public static void Main(string[] args)
    {
        Host host = new Host();
        host.Wait(1);
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            Console.Write(host.Do(line));
        }
    }
}
