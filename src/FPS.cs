/*
 * Component whose Start and Update do nothing.
 */
using UnityEngine;
public class FPS : MonoBehaviour
{

    void Start()
    {
    }

    void Update()
    {
    }
	}
