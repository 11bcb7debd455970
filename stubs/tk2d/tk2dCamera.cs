// Stand-in for 2D Toolkit's camera (tk2dCamera): the current instance and its screen camera.
using UnityEngine;

public class tk2dCamera : MonoBehaviour
{
    public static tk2dCamera Instance;

    /// <summary>The Camera on this object, added in Awake when missing.</summary>
    public Camera ScreenCamera
    {
        get { return GetComponent<Camera>(); }
    }

    void Awake()
    {
        Instance = this;
        if (GetComponent<Camera>() == null)
            gameObject.AddComponent<Camera>();
    }

    void OnEnable()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        if (ReferenceEquals(Instance, this))
            Instance = null;
    }
}
