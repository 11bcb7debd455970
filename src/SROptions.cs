/*
 * Options object for the debug panel, reached through the single static instance Current. The
 * public methods, grouped by Category and DisplayName attributes, log texture memory, remote
 * settings and ad state, unlock or lock levels through TrialManager, and start ad or channel
 * managers. The nested attributes carry range, step, order and display name values for properties
 * and methods.
 */
using UnityEngine;
using System.ComponentModel;
using System;
using System.Collections.Generic;
using UnityEngine.Profiling;

public delegate void SROptionsPropertyChanged(object sender, string propertyName);

public class SROptions
{
    /// <summary>
    /// Created once when the type is first used; Current always returns this same instance.
    /// </summary>
    private static readonly SROptions _current = new SROptions();

    public static SROptions Current
    {
        get { return _current; }
    }

    public event SROptionsPropertyChanged PropertyChanged;

    /// <summary>
    /// Raises PropertyChanged with the property name; with no subscribers nothing happens.
    /// </summary>
    public void OnPropertyChanged(string propertyName)
    {
        if (PropertyChanged != null)
        {
            PropertyChanged(this, propertyName);
        }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class NumberRangeAttribute : Attribute
    {
        /// <summary>
        /// Stored as given by the constructor; no check that Min is below Max.
        /// </summary>
        public readonly double Max;
        public readonly double Min;

        public NumberRangeAttribute(double min, double max)
        {
            Min = min;
            Max = max;
        }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class IncrementAttribute : Attribute
    {
        public readonly double Increment;

        public IncrementAttribute(double increment)
        {
            Increment = increment;
        }
    }

    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property)]
    public sealed class SortAttribute : Attribute
    {
        public readonly int SortPriority;

        public SortAttribute(int priority)
        {
            SortPriority = priority;
        }
    }

    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property)]
    public sealed class DisplayNameAttribute : Attribute
    {
        public readonly string Name;

        public DisplayNameAttribute(string name)
        {
            Name = name;
        }
    }

    [Category("Debug")]
    public void ShowTextures()
    {
        // Lists only textures at least 256 pixels wide.
        ShowTextures(256);
    }

    [Category("Debug")]
    public void ShowAllTextures()
    {
        // Zero keeps every texture, since no width is negative.
        ShowTextures(0);
    }

    /// <summary>
    /// Estimates bytes from the pixel count and the format's bits per pixel: a 256 by 256 PVRTC
    /// 4-bit texture gives 65536 / 2 = 32768 bytes. Formats not listed give 0, printed as
    /// "Unknown".
    /// </summary>
    int CalculateSize(Texture2D a_tex)
    {
        if (a_tex.format == TextureFormat.PVRTC_RGB4 || a_tex.format == TextureFormat.PVRTC_RGBA4)
        {
            return a_tex.width * a_tex.height / 2;
        }
        else if (a_tex.format == TextureFormat.PVRTC_RGB2 || a_tex.format == TextureFormat.PVRTC_RGBA2)
        {
            return a_tex.width * a_tex.height / 4;
        }
        else if (a_tex.format == TextureFormat.ARGB32 || a_tex.format == TextureFormat.RGBA32)
        {
            return a_tex.width * a_tex.height * 4;
        }
        else if (a_tex.format == TextureFormat.Alpha8)
        {
            return a_tex.width * a_tex.height;
        }
        else if(a_tex.format == TextureFormat.RGBA4444)
        {
            return a_tex.width * a_tex.height*2;
        }
        return 0;

    }

    /// <summary>
    /// Divides by 1024 per step with integer division, so 1536 prints "1Kb" and 3145728 prints
    /// "3Mb".
    /// </summary>
    string PrettyPrint(long a_value)
    {
        if (a_value < 1024)
            return (a_value).ToString() + "B";
        a_value = a_value / 1024;
        if (a_value < 1024)
            return (a_value).ToString() + "Kb";
        a_value = a_value / 1024;
        if (a_value < 1024)
            return (a_value).ToString() + "Mb";
        a_value = a_value / 1024;
        return (a_value).ToString() + "Gb";

    }

    public void ShowTextures(int a_smallestSize)
    {
        Texture2D[] texArr = Resources.FindObjectsOfTypeAll(typeof(Texture2D)) as Texture2D[];
        List<Texture2D> list = new List<Texture2D>(texArr);
        // The filter tests width only, whatever the height.
        list.RemoveAll(obj => obj.width < a_smallestSize);
        texArr = list.ToArray();
        // Sorted by width ascending, ties broken by name.
        Array.Sort(texArr, delegate (Texture2D x, Texture2D y)
        {
          int result = x.width.CompareTo(y.width);
          if (result == 0)
          {
                return x.name.CompareTo(y.name);
          }
          return result;
      });
        
        int i = 0;
        Debug.Log("objects total count = " + texArr.Length);
        long totalSize = 0;
        while (i < texArr.Length)
        {
            Texture2D tex = texArr[i];

            long size = 0;
            // Debug builds ask the profiler for the runtime size; other builds use the
            // CalculateSize estimate.
            if (Debug.isDebugBuild == true)
            {
                size = Profiler.GetRuntimeMemorySizeLong(tex);
            }
            else
            {
                size = this.CalculateSize(tex);
            }
            totalSize += size;
            
            // Columns: index, name, size in pixels, byte count with its short form, and format,
            // padded to fixed widths.
            string text = string.Format("{0,-3}   {1, -30}     {2, -10}    {3, -10}   {4, -10}", i, tex.name, 
                tex.width.ToString() + "x" + tex.height.ToString(),
                size == 0 ? "Unknown" : (size).ToString() + " " + PrettyPrint(size), tex.format);
            Debug.Log(text);
            i++;
        }

        Debug.Log("Total textures size = " + PrettyPrint(totalSize));
        Debug.Log("GetMonoHeapSize " + PrettyPrint(Profiler.GetMonoHeapSizeLong()));
        Debug.Log("GetMonoUsedSize "+ PrettyPrint(Profiler.GetMonoUsedSizeLong()));
        Debug.Log("GetTotalAllocatedMemory " + PrettyPrint(Profiler.GetTotalAllocatedMemoryLong()));
        Debug.Log("GetTotalReservedMemory " + PrettyPrint(Profiler.GetTotalReservedMemoryLong()));
        Debug.Log("GetTotalUnusedReservedMemory " + PrettyPrint(Profiler.GetTotalUnusedReservedMemoryLong()));
    }
    
    [Category("Cheats")]
    [DisplayName("Enable All Levels")]
    public void EnableAllLevels()
    {
        // Each cheat only passes a different count to TrialManager.EnableAllLevels.
        TrialManager.EnableAllLevels(145);
    }

    [Category("Cheats")]
    [DisplayName("Enable chapter 1")]
    public void EnableChapter1()
    {
        TrialManager.EnableAllLevels(18);
    }

    [Category("Cheats")]
    [DisplayName("Enable chapter 2")]
    public void EnableChapter2()
    {
        TrialManager.EnableAllLevels(36);
    }

    [Category("Cheats")]
    [DisplayName("Enable chapter 3")]
    public void EnableChapter3()
    {
        TrialManager.EnableAllLevels(54);
    }

    [Category("Cheats")]
    [DisplayName("Disable All Levels")]
    public void DisableAllLevels()
    {
        TrialManager.DisableAllLevels();
    }

    [Category("Debug")]
    [DisplayName("Show Remote Settings")]
    public void ShowRemoteSettings()
    {
        Debug.Log("Show Remote Settings");
        string[] keys = UnityEngine.RemoteSettings.GetKeys();
        foreach(string key in keys)
        {
            // Each key is tried as a string, then a float, then an int; a key holding zero or an
            // empty value falls through and is printed as a bool.
            if(string.IsNullOrEmpty(RemoteSettings.GetString(key)) == false)
            {
                Debug.Log("[" + key + "] = " + RemoteSettings.GetString(key));
                continue;
            }
            if(RemoteSettings.GetFloat(key) != 0f)
            {
                Debug.Log("[" + key + "] = " + RemoteSettings.GetFloat(key));
                continue;
            }
            if (RemoteSettings.GetInt(key) != 0)
            {
                Debug.Log("[" + key + "] = " + RemoteSettings.GetInt(key));
                continue;
            }
            Debug.Log("[" + key + "] = " + RemoteSettings.GetBool(key));
        }
    }

    [Category("Ads")]
    [DisplayName("Show Unity ads")]
    public void ShowUnityAds()
    {
        Debug.Log("Try show Unity test ads");
        // Each show-ads command logs the attempt and then calls SafeShowAds on that manager's
        // Instance.
        MyUnityAdManager.Instance.SafeShowAds();
    }

    [Category("Ads")]
    [DisplayName("Show Unity ads params")]
    public void ShowUnityAdsParams()
    {
        // Logs the Unity Advertisements state one value per line; nothing here changes it.
        Debug.Log("isInitialized "+ UnityEngine.Advertisements.Advertisement.isInitialized);
        Debug.Log("gameId " + UnityEngine.Advertisements.Advertisement.gameId);
        Debug.Log("debugMode " + UnityEngine.Advertisements.Advertisement.debugMode);
        Debug.Log("testMode " + UnityEngine.Advertisements.Advertisement.testMode);
        Debug.Log("IsReady " + UnityEngine.Advertisements.Advertisement.IsReady());
        Debug.Log("GetPlacementState "+ UnityEngine.Advertisements.Advertisement.GetPlacementState());
    }

    [Category("Ads")]
    [DisplayName("Show Xiaomi ads")]
    public void ShowXiaomiAds()
    {
        Debug.Log("Try show Xiaomi test ads");
        MyXiaomiAdManager.Instance.SafeShowAds();
    }

    [Category("Test")]
    [DisplayName("MiInit")]
    public void MiInit()
    {
        Debug.Log("Mi init");
        UnityChannelSample.Instance.MyInit();
    }
}
