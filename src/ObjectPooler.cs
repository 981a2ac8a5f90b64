/*
 * Fills the pool during Awake; subclasses define the filling and retrieval.
 */
using UnityEngine;

public abstract class ObjectPooler : MonoBehaviour
{
    // Use this for initialization
    void Awake()
    {
        FillObjectPool();
    }

    protected abstract void FillObjectPool();
    public abstract GameObject GetPooledGameObject();
}
