/*
 * Each helper is checked with small fixed inputs whose results can be worked out by hand. The
 * prefab pools and the singleton run on the stub game objects, while the rectangle splitting, the
 * Diapason range, the bounds, the float comparison and the vector helpers run on the stub value
 * types.
 */
using System;
using System.Collections.Generic;
using System.IO;
using math;
using UnityEngine;
using Xunit;

public class HelperTests : SceneTest
{
    public class Probe : MonoBehaviour
    {
        /// <summary>
        /// This counter is shared by every Probe, so a test resets it just before the step it
        /// measures; destructions from earlier steps would otherwise count too.
        /// </summary>
        public static int destroyed;

        private void OnDestroy()
        {
            Probe.destroyed++;
        }
    }

    /// <summary>
    /// Shared is its own singleton type, so disposing it never touches the LocalizationManager
    /// instance that the other tests share.
    /// </summary>
    public class Shared : DisposableSingleton<Shared>
    {
    }

    [Fact]
    public void PrefabPoolHandsOutClonesTakesThemBackAndDestroysThemOnClear()
    {
        Probe prefab = this.Make("Prefab").AddComponent<Probe>();
        PrefabPool<Probe> pool = new PrefabPool<Probe>(prefab);
        Probe first = pool.GetObject();
        Probe second = pool.GetObject();
        Assert.NotSame(prefab.gameObject, first.gameObject);
        Assert.NotSame(first, second);
        // A returned object is handed out next, ahead of any new clone.
        pool.ReturnObject(first);
        Assert.Same(first, pool.GetObject());
        pool.Flush();
        Assert.Equal(new HashSet<Probe>() { first, second }, new HashSet<Probe>() { pool.GetObject(), pool.GetObject() });
        Probe.destroyed = 0;
        pool.Clear();
        // Clear causes two OnDestroy calls, as many as clones were made.
        Assert.Equal(2, Probe.destroyed);
    }

    [Fact]
    public void ParentPrefabPoolMakesChildrenOfItsParent()
    {
        GameObject parent = this.Make("Parent");
        parent.layer = 5;
        GameObject prefabObject = this.Make("Prefab");
        prefabObject.layer = 1;
        prefabObject.transform.localPosition = Vector3.one;
        prefabObject.transform.localScale = new Vector3(2f, 2f, 2f);
        this.Make("Child").transform.parent = prefabObject.transform;
        Probe prefab = prefabObject.AddComponent<Probe>();

        // The clone is reset to the parent's origin with unit scale and put on layer 5, down to
        // its cloned child. The prefab's position of one, scale of two and layer 1 are dropped.
        Probe reset = new ParentPrefabPool<Probe>(parent, prefab, true, true).GetObject();
        Assert.Same(parent.transform, reset.transform.parent);
        Assert.Equal(Vector3.zero, reset.transform.localPosition);
        Assert.Equal(Vector3.one, reset.transform.localScale);
        Assert.Equal(5, reset.gameObject.layer);
        Assert.Equal(5, reset.transform.children[0].gameObject.layer);

        // With both flags off, only the parent changes; the scale of two and layer 1 carry over
        // from the prefab.
        Probe kept = new ParentPrefabPool<Probe>(parent, prefab, false, false).GetObject();
        Assert.Same(parent.transform, kept.transform.parent);
        Assert.Equal(new Vector3(2f, 2f, 2f), kept.transform.localScale);
        Assert.Equal(1, kept.gameObject.layer);
    }

    [Fact]
    public void SingletonIsSharedUntilDisposed()
    {
        Shared first = Singleton<Shared>.instance;
        Assert.Same(first, Singleton<Shared>.instance);
        first.Dispose();
        Assert.NotSame(first, Singleton<Shared>.instance);
    }

    [Fact]
    public void AreaSplitTilesTheAreaWithOnePiecePerRectangle()
    {
        Rect area = new Rect(0f, 0f, 40f, 20f);
        // The 40 by 20 area is 800. The pieces must cover it without overlapping, though touching
        // edges are allowed, and each must contain its own rectangle.
        List<AreaSplit.AreaPiece> pieces = AreaSplit.Split(area, new List<Rect>() { new Rect(1f, 1f, 8f, 8f), new Rect(20f, 2f, 10f, 5f), new Rect(5f, 14f, 30f, 4f) }, false);
        Assert.Equal(3, pieces.Count);
        float sum = 0f;
        foreach (AreaSplit.AreaPiece piece in pieces)
        {
            Assert.True(RectHelper.Contains(piece.borders, piece.includedRect));
            sum += RectHelper.GetArea(piece.borders);
            foreach (AreaSplit.AreaPiece other in pieces)
            {
                Assert.True(piece == other || !RectHelper.Intersect(piece.borders, other.borders));
            }
        }
        Assert.Equal(RectHelper.GetArea(area), sum);
        Assert.Equal(2, AreaSplit.Split(area, new List<Rect>() { new Rect(1f, 1f, 8f, 8f), new Rect(5f, 5f, 8f, 8f) }, false).Count);
    }

    [Fact]
    public void AreaSplitJoinsARectangleGrownIntoAnother()
    {
        Rect area = new Rect(0f, 0f, 40f, 20f);
        // The third rectangle spans x 5 to 25 and meets both others, so all three join. Their
        // union runs from x 0 to 30 and y 0 to 10.
        List<AreaSplit.AreaPiece> pieces = AreaSplit.Split(area, new List<Rect>() { new Rect(0f, 0f, 10f, 10f), new Rect(20f, 0f, 10f, 10f), new Rect(5f, 4f, 20f, 2f) }, true);
        Assert.Equal(area, Assert.Single(pieces).borders);
        Assert.Equal(new Rect(0f, 0f, 30f, 10f), pieces[0].includedRect);
    }

    [Fact]
    public void DiapasonSortsItsEnds()
    {
        // The ends given in reverse are sorted to min -1 and max 5, for a length of 6 and a centre
        // of 2. Contains includes the ends and ContainsStrict excludes them, and InverseSign turns
        // the range into -5 to 1.
        Diapason diapason = new Diapason(5f, -1f);
        Assert.Equal(6f, diapason.length);
        Assert.Equal(-1f, diapason.min);
        Assert.Equal(5f, diapason.max);
        Assert.Equal(2f, diapason.center);
        Assert.True(diapason.Contains(5f));
        Assert.False(diapason.ContainsStrict(5f));
        Assert.True(diapason.ContainsStrict(0f));
        Assert.False(diapason.Contains(5.5f));
        diapason.InverseSign();
        Assert.Equal(-5f, diapason.min);
        Assert.Equal(1f, diapason.max);
    }

    [Fact]
    public void BoundsHelperCreatesScalesAndResetsTheCallersBounds()
    {
        // The corners (2,0,0) and (0,4,0) give centre (1,2,0) and size (2,4,0). Scaling by 1.5 and
        // then by (2,0.5,1) makes the size (3,6,0) and then (6,3,0), with the centre kept.
        Bounds bounds = BoundsHelper.Create(new Vector3(2f, 0f, 0f), new Vector3(0f, 4f, 0f));
        Assert.Equal(new Vector3(1f, 2f, 0f), bounds.center);
        Assert.Equal(new Vector3(2f, 4f, 0f), bounds.size);
        Assert.Equal(new Rect(0f, 0f, 2f, 4f), bounds.ToRect2D());
        BoundsHelper.Scale(ref bounds, 1.5f);
        Assert.Equal(new Vector3(3f, 6f, 0f), bounds.size);
        BoundsHelper.Scale(ref bounds, new Vector3(2f, 0.5f, 1f));
        Assert.Equal(new Vector3(6f, 3f, 0f), bounds.size);
        Assert.Equal(new Vector3(1f, 2f, 0f), bounds.center);
        Bounds expected = bounds;
        // Here the size becomes float.MinValue - float.MaxValue, which overflows to negative
        // infinity, and so does the centre; these are the values ResetMinMax must match.
        expected.SetMinMax(new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), new Vector3(float.MinValue, float.MinValue, float.MinValue));
        bounds.ResetMinMax();
        Assert.Equal(expected, bounds);
    }

    [Fact]
    public void FloatHelperComparesWithinRounding()
    {
        Color color = new Color(0.51f, 0.51f, 0.51f, 0.51f);
        Assert.True((color / 0.99f * 0.99f).EqualColor(color));
        // Scaling 0.51 by 0.95 gives about 0.4845, well outside rounding, while dividing and then
        // multiplying by 0.99 moves only the last bits.
        Assert.False((color * 0.95f).EqualColor(color));
        Vector3 vector = new Vector3(0.99f, 0.99f, 0.99f);
        Assert.True((vector * (1f / 3f) * 3f).EqualVector3(vector));
        Assert.False((vector * 0.95f).EqualVector3(vector));
        TextWriter previous = Console.Out;
        StringWriter log = new StringWriter();
        // Everything written to Console.Out during RunTest goes into log, and the previous writer
        // is restored afterwards.
        Console.SetOut(log);
        FloatHelper.RunTest();
        Console.SetOut(previous);
        Assert.Equal("[FloatHelper] run test\n[FloatHelper] test completed\n", log.ToString());
    }

    [Fact]
    public void MathUtilsWorkPerAxis()
    {
        Assert.Equal(new Vector3(2f, 3f, 4f), new Vector3(1f, 2f, 3f).Add(1f));
        Assert.Equal(new Vector3(0f, 0.5f, 1f), new Vector3(-1f, 0.5f, 2f).Clamp01());
        Assert.Equal(new Vector3(3f, 3f, 3f), MathUtils.FromFloat(3f));
        // With t = 2 the result is not clamped: on x, 0 + (2 - 0) * 2 gives 4.
        Assert.Equal(new Vector3(4f, 0f, 0f), MathUtils.Lerp(Vector3.zero, new Vector3(2f, 0f, 0f), 2f));
    }
}
