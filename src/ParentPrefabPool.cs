/*
 * Prefab pool whose new instances are created as children of a fixed parent through
 * GameObjectUtils.AddChild, using the reset-transform and layer flags given at construction.
 * Destruction is inherited from PrefabPool.
 */
using UnityEngine;

public class ParentPrefabPool<TObject> : PrefabPool<TObject> where TObject : Component
{
    private GameObject m_Parent;

    private bool m_ResetTransform;

    private bool m_SetLayerRecursive;

    public ParentPrefabPool(GameObject aParent, TObject aPrefab, bool aResetTransform, bool aSetLayerRecursive) : base(aPrefab)
    {
        this.m_Parent = aParent;
        this.m_ResetTransform = aResetTransform;
        this.m_SetLayerRecursive = aSetLayerRecursive;
    }

    protected override TObject createObject()
    {
        return GameObjectUtils.AddChild<TObject>(this.m_Parent, this.m_Prefab, this.m_ResetTransform, this.m_SetLayerRecursive);
    }
}
