/*
 * Reuses objects of one type. GetObject hands out an idle object or, when there is none, asks the
 * subclass to create one. Each handed-out object is tracked as active until ReturnObject or Flush
 * moves it back to idle. Clear destroys idle and active objects alike through the subclass.
 */
using System;
using System.Collections.Generic;

public abstract class ObjectsPool<TObject> where TObject : class
{
    private HashSet<TObject> m_Pool;

    private HashSet<TObject> m_ActiveObjects;

    protected ObjectsPool()
    {
        this.m_Pool = new HashSet<TObject>();
        this.m_ActiveObjects = new HashSet<TObject>();
    }

    public void Clear()
    {
        foreach (TObject idleObject in this.m_Pool)
        {
            this.destroyObject(idleObject);
        }
        this.m_Pool.Clear();
        foreach (TObject activeObject in this.m_ActiveObjects)
        {
            this.destroyObject(activeObject);
        }
        this.m_ActiveObjects.Clear();
    }

    protected abstract void destroyObject(TObject aObj);

    public void Flush()
    {
        foreach (TObject activeObject in this.m_ActiveObjects)
        {
            this.m_Pool.Add(activeObject);
        }
        this.m_ActiveObjects.Clear();
    }

    public TObject GetObject()
    {
        TObject tObject;
        if (this.m_Pool.Count <= 0)
        {
            tObject = this.createObject();
        }
        else
        {
            // Takes whichever idle object the set enumerates first; no order is kept.
            HashSet<TObject>.Enumerator enumerator = this.m_Pool.GetEnumerator();
            enumerator.MoveNext();
            tObject = enumerator.Current;
            this.m_Pool.Remove(tObject);
        }
        this.m_ActiveObjects.Add(tObject);
        return tObject;
    }

    protected abstract TObject createObject();

    public void ReturnObject(TObject aObj)
    {
        // An object that this pool did not hand out is still added to the idle set.
        this.m_ActiveObjects.Remove(aObj);
        this.m_Pool.Add(aObj);
    }
}
