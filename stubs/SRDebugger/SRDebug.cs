// Stand-in for the SRDebugger package: SRDebug.Instance (debug panel service) and SRDebugger.InfoEntry.
// The panel keeps system info entries by category; its actions are the public parameterless methods of
// the game's own global SROptions class (SROptions.Current), found by reflection.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace SRDebugger
{
    public class InfoEntry
    {
        private readonly Func<object> getter;

        public string Title { get; private set; }

        /// <summary>The getter's current value.</summary>
        public object Value
        {
            get { return getter != null ? getter() : null; }
        }

        private InfoEntry(string title, Func<object> getter)
        {
            Title = title;
            this.getter = getter;
        }

        public static InfoEntry Create(string title, Func<object> getter)
        {
            return new InfoEntry(title, getter);
        }
    }

    public class DebugPanelService
    {
        private readonly Dictionary<string, List<InfoEntry>> info = new Dictionary<string, List<InfoEntry>>();

        /// <summary>For the host: whether the panel has been opened.</summary>
        public bool IsDebugPanelVisible { get; private set; }

        public void ShowDebugPanel(bool requireEntryCode = true)
        {
            IsDebugPanelVisible = true;
            UnityEngine.Debug.Log("SRDebugger stand-in: debug panel shown");
        }

        /// <summary>An entry with the same title in the same category is replaced.</summary>
        public void AddSystemInfo(InfoEntry entry, string category = "Default")
        {
            List<InfoEntry> list;
            if (!info.TryGetValue(category, out list))
            {
                list = new List<InfoEntry>();
                info[category] = list;
            }
            list.RemoveAll(e => e.Title == entry.Title);
            list.Add(entry);
        }

        /// <summary>For the host: the value of an entry's getter, or null when there is no such entry.</summary>
        public object GetSystemInfo(string category, string title)
        {
            List<InfoEntry> list;
            if (!info.TryGetValue(category, out list))
                return null;
            InfoEntry entry = list.Find(e => e.Title == title);
            return entry != null ? entry.Value : null;
        }

        /// <summary>
        /// For the host: presses the panel's action with this display name (SROptions' nested
        /// DisplayNameAttribute) or method name. Throws ArgumentException when there is none.
        /// </summary>
        public void InvokeOption(string displayName)
        {
            Type options = FindOptionsType();
            if (options == null)
                throw new InvalidOperationException("SRDebugger stand-in: no SROptions type loaded");

            PropertyInfo currentProp = options.GetProperty("Current", BindingFlags.Public | BindingFlags.Static);
            object current = currentProp != null ? currentProp.GetValue(null) : null;

            MethodInfo byName = null;
            MethodInfo byDisplayName = null;
            foreach (MethodInfo m in options.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                if (m.GetParameters().Length != 0 || m.IsSpecialName)
                    continue;
                if (byDisplayName == null && DisplayNameOf(m) == displayName)
                    byDisplayName = m;
                if (byName == null && m.Name == displayName)
                    byName = m;
            }

            MethodInfo method = byDisplayName ?? byName;
            if (method == null)
                throw new ArgumentException("SRDebugger stand-in: no option named '" + displayName + "'");

            UnityEngine.Debug.Log("SRDebugger stand-in: option " + displayName);
            try
            {
                method.Invoke(current, null);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        private static string DisplayNameOf(MethodInfo m)
        {
            foreach (object attr in m.GetCustomAttributes(false))
            {
                Type t = attr.GetType();
                if (t.Name != "DisplayNameAttribute")
                    continue;
                FieldInfo field = t.GetField("Name");
                if (field != null)
                    return field.GetValue(attr) as string;
            }
            return null;
        }

        private static Type FindOptionsType()
        {
            Assembly[] loaded = AppDomain.CurrentDomain.GetAssemblies();
            foreach (Assembly a in loaded)
            {
                Type t = a.GetType("SROptions", false);
                if (t != null)
                    return t;
            }
            // The game's assembly may not be loaded yet: try what the loaded assemblies reference.
            foreach (Assembly a in loaded)
            {
                foreach (AssemblyName name in a.GetReferencedAssemblies())
                {
                    try
                    {
                        Type t = Assembly.Load(name).GetType("SROptions", false);
                        if (t != null)
                            return t;
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            return null;
        }
    }
}

public static class SRDebug
{
    private static SRDebugger.DebugPanelService instance = new SRDebugger.DebugPanelService();

    public static SRDebugger.DebugPanelService Instance
    {
        get { return instance; }
    }

    internal static void ResetStandIn()
    {
        instance = new SRDebugger.DebugPanelService();
    }
}
