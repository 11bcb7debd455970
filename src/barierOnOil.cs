/*
 * Gives a barrier the same mass scaling as Ball. Unless OnOil has been called, it damps linear and
 * angular velocity by 1% every fixed step; on oil it slides freely.
 */
using UnityEngine;

public class barierOnOil : MonoBehaviour
{
    public bool onOil;
    private Rigidbody _rigidbody;

    void Awake()
    {
        GetComponent<Rigidbody>().mass *= Ball.PhysicsMod();
    }

    // Use this for initialization
    void Start()
    {
        _rigidbody = GetComponent<Rigidbody>();
    }

    void FixedUpdate()
    {
        if (!onOil)
        {
            _rigidbody.velocity *= 0.99f;
            _rigidbody.angularVelocity *= 0.99f;
        }
    }

    public void OnOil()
    {
        onOil = true;
    }

    public void OffOil()
    {
        onOil = false;
    }
}
