// Part of the plain stand-in for Unity 5.x: Debug (to standard output), Application, Profiler, RequireComponent.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(Format(message));
        }

        public static void Log(object message, Object context)
        {
            Log(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("ERROR: " + Format(message));
        }

        public static void LogError(object message, Object context)
        {
            LogError(message);
        }

        // How Unity shows an exception thrown by a script: "Type: message" and the script's own frames.
        internal static void LogException(Exception e)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder(e.GetType().Name + ": " + e.Message);
            foreach (string line in (e.StackTrace ?? "").Split('\n'))
            {
                string l = line.TrimEnd('\r');
                if (l.Length > 0 && l.IndexOf("System.Reflection.", StringComparison.Ordinal) < 0 && l.IndexOf("InvokeStub_", StringComparison.Ordinal) < 0)
                {
                    sb.Append('\n').Append(l);
                }
            }
            LogError(sb.ToString());
        }

        static string Format(object message)
        {
            return message == null ? "Null" : message.ToString();
        }
    }

    public static class Application
    {
        public static bool isEditor
        {
            get { return false; }
        }

        public static void Quit()
        {
            Engine.QuitRequested = true;
        }
    }

    // Unity 5.x location (later moved to UnityEngine.Profiling); figures come from the .NET garbage collector.
    public static class Profiler
    {
        public static uint GetTotalAllocatedMemory()
        {
            return Clamp(GC.GetTotalMemory(false));
        }

        public static uint GetTotalReservedMemory()
        {
            return Clamp(Math.Max(GC.GetGCMemoryInfo().TotalCommittedBytes, GC.GetTotalMemory(false)));
        }

        public static uint GetTotalUnusedReservedMemory()
        {
            long allocated = GC.GetTotalMemory(false);
            return Clamp(Math.Max(GC.GetGCMemoryInfo().TotalCommittedBytes, allocated) - allocated);
        }

        static uint Clamp(long bytes)
        {
            return bytes > uint.MaxValue ? uint.MaxValue : (uint)Math.Max(0L, bytes);
        }
    }

    // AddComponent adds the required components first, as Unity does.
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type m_Type;

        public RequireComponent(Type requiredComponent)
        {
            m_Type = requiredComponent;
        }
    }
}

namespace UnityEngine.Assertions
{
    // The scripts import this namespace but use nothing from it.
    internal static class AssertionsNamespacePlaceholder
    {
    }
}
