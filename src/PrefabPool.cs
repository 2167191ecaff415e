/*
 * Object pool whose objects are instantiated copies of a prefab component. Destroying one destroys
 * its whole GameObject, not only the component.
 */
using System;
using UnityEngine;

public class PrefabPool<TObject> : ObjectsPool<TObject> where TObject : Component
{
    protected TObject m_Prefab;

    public PrefabPool(TObject aPrefab)
    {
        this.m_Prefab = aPrefab;
    }

    protected override TObject createObject()
    {
        return UnityEngine.Object.Instantiate<TObject>(this.m_Prefab);
    }

    protected override void destroyObject(TObject aObj)
    {
        UnityEngine.Object.Destroy(aObj.gameObject);
    }
}
