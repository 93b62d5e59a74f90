/*
 * Moves this object under newParent during Awake, OnEnable or both, as the two flags select,
 * unless the name of its current parent equals nameMustNotBe.
 */
using UnityEngine;

public class setParent : MonoBehaviour
{
    public Transform newParent;

    public bool onAwake;
    public bool onEnable;

    public string nameMustNotBe;

    void Awake()
    {
        if (onAwake)
        {
            if(transform.parent.gameObject.name != nameMustNotBe)
                transform.parent = newParent;
        }
    }

    void OnEnable()
    {
        if (onEnable)
        {
            if (transform.parent.gameObject.name != nameMustNotBe)
                transform.parent = newParent;
        }
    }
}
