/*
 * Destroys its own GameObject LifeTime seconds after it awakes.
 */
using System;
using UnityEngine;

[Serializable]
public class DestroyGameobjectInTime : MonoBehaviour
{
    public float LifeTime = 0.1f;

    public void Awake()
    {
        Destroy(gameObject, LifeTime);
    }
}
