/*
 * Totals per-level progress stored in PreviewLabs.PlayerPrefs for levels levelStart to levelEnd.
 * Start writes the totals into the textAlmazCount and textKubokCount TextMeshPro children through
 * their format strings. prizeKubok reads the almazCount and kubokCount fields that this Start
 * fills in.
 */
using UnityEngine;
using TMPro;
 
public class menuTotalCounter : MonoBehaviour
{
    public int almazCount = 0;
    public int kubokCount = 0;
    public int keysCount = 0;

    public string formatAlmaz;
    public string formatKubok;
 
    public int levelStart = 1;
    public int levelEnd = 150;

    // Use this for initialization
    void Start ()
    {
        almazCount = GetAlmazTotalCount (levelStart, levelEnd);
        kubokCount = GetKubokTotalCount (levelStart, levelEnd);

        Transform almazCountTransform = transform.Find ("textAlmazCount");
        if (almazCountTransform != null)
        {
            string almazCount_str = string.Format(formatAlmaz, almazCount);
            TextMeshPro almazCountMesh = almazCountTransform.GetComponent<TextMeshPro>();
            if (almazCountMesh != null) almazCountMesh.text = almazCount_str;
        }

        Transform kubokCountTransform = transform.Find ("textKubokCount");
        if (kubokCountTransform != null)
        {
            string kubokCount_str = string.Format(formatKubok, kubokCount);
            TextMeshPro kubokCountMesh = kubokCountTransform.GetComponent<TextMeshPro>();
            if (kubokCountMesh != null) kubokCountMesh.text = kubokCount_str;
        }
    }

    /// <summary>
    /// Sums the values stored under keys like Scene1Almaz over the inclusive range: values 2, 0 and
    /// 3 for levels 1 to 3 give 5, and a start above the end gives 0.
    /// </summary>
    public static int GetAlmazTotalCount(int a_levelStart, int a_levelEnd)
    {
        int out_count = 0;
        for (int i = a_levelStart; i <= a_levelEnd; i++)
        {
            string sceneName = "Scene" + i;
            out_count += PreviewLabs.PlayerPrefs.GetInt (sceneName + "Almaz", 0);
        }
        return out_count;
    }

    public static int GetKubokTotalCount(int a_levelStart, int a_levelEnd)
    {
        int out_count = 0;
        for (int i = a_levelStart; i <= a_levelEnd; i++)
        {
            string sceneName = "Scene" + i;
            // Counts a level only when its stored value is exactly 1.
            out_count += (PreviewLabs.PlayerPrefs.GetInt (sceneName + "Kubok", 0) == 1)?1:0;
        }
        return out_count;
    }
}
