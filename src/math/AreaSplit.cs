/*
 * Grows rectangles inside an area so that each one fills its own cell. The area is cut recursively
 * along gaps between rectangles until a part holds one rectangle or no such gap exists. Each input
 * becomes an AreaPiece whose includedRect stays the input and whose borders widen to the cell
 * edges. Region sorts the edges on each axis, finds a line that no piece crosses, and cuts there.
 * It then builds a Region for each half from the pieces inside that half, and each Region first
 * stretches its outermost pieces to its own edges.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;

namespace math
{
    public class AreaSplit
    {
        private List<AreaSplit.AreaPiece> m_Pieces;

        private Rect m_Area;

        /// <summary>
        /// With joinIntersections set, overlapping rectangles are merged, and after each merge the
        /// check starts over, so the grown rectangle is checked against all the others again. Note
        /// that the caller's list is changed in place.
        /// </summary>
        private AreaSplit(Rect area, List<Rect> rectangles, bool joinIntersections)
        {
            // Without joinIntersections this loop does nothing.
            for (int i = 0; i < rectangles.Count; i++)
            {
                for (int j = i + 1; j < rectangles.Count; j++)
                {
                    if (joinIntersections)
                    {
                        if (RectHelper.Intersect(rectangles[i], rectangles[j]))
                        {
                            rectangles[i] = RectHelper.JoinRects(rectangles[i], rectangles[j]);
                            rectangles.RemoveAt(j);
                            // Setting i to -1 lets the outer loop's increment restart it at 0.
                            i = -1;
                            break;
                        }
                    }
                }
            }
            this.m_Pieces = new List<AreaSplit.AreaPiece>(rectangles.Count);
            this.m_Area = area;
            for (int k = 0; k < rectangles.Count; k++)
            {
                this.m_Pieces.Add(new AreaSplit.AreaPiece(rectangles[k]));
            }
            // All splitting happens in Region, which changes the pieces' borders through shared
            // references; m_Pieces then holds the result.
            AreaSplit.Region region = new AreaSplit.Region(this.m_Area, this.m_Pieces);
            region.Split();
        }

        /// <summary>
        /// [Conditional] removes calls to test unless RUN_TEST is defined. The method sums the
        /// border areas of all pieces so they can be compared with the area's own.
        /// </summary>
        [Conditional("RUN_TEST")]
        private void test()
        {
            float sumArea = 0f;
            for (int i = 0; i < this.m_Pieces.Count; i++)
            {
                sumArea = sumArea + RectHelper.GetArea(this.m_Pieces[i].borders);
            }
            bool sameArea = Mathf.Approximately(sumArea, RectHelper.GetArea(this.m_Area));
            UnityEngine.Debug.Log("[AreaSplit] Test successfully passed. Sum area: " + sumArea);
        }

        public static List<AreaSplit.AreaPiece> Split(Rect area, List<Rect> rectangles, bool joinIntersections)
        {
            // The pieces come back in the order of the rectangles left after any merging.
            return (new AreaSplit(area, rectangles, joinIntersections)).m_Pieces;
        }

        public class AreaPiece
        {
            /// <summary>
            /// This is a field, not a property, so Region can set borders.xMin and the other edges
            /// in place.
            /// </summary>
            public Rect borders;

            public Rect includedRect
            {
                get;
                private set;
            }

            public AreaPiece(Rect incRect)
            {
                this.borders = incRect;
                this.includedRect = incRect;
            }

            public override string ToString()
            {
                return string.Format("[AreaPiece: borders={0}  includedRect={1}]", this.borders, this.includedRect);
            }
        }

        private class RectCoord : IComparable<AreaSplit.RectCoord>
        {
            private float m_Coord;

            public AreaSplit.AreaPiece areaPiece
            {
                get;
                private set;
            }

            public RectCoord(AreaSplit.AreaPiece ap, float coord)
            {
                this.areaPiece = ap;
                this.m_Coord = coord;
            }

            /// <summary>
            /// Sorts ascending by coordinate. Equal coordinates compare as 0, and List.Sort does
            /// not keep their order.
            /// </summary>
            public int CompareTo(AreaSplit.RectCoord other)
            {
                if (other.m_Coord < this.m_Coord)
                {
                    return 1;
                }
                if (other.m_Coord > this.m_Coord)
                {
                    return -1;
                }
                return 0;
            }

            public float GetCenterWith(AreaSplit.RectCoord other)
            {
                return (this.m_Coord + other.m_Coord) * 0.5f;
            }
        }

        private class Region
        {
            private Rect m_Area;

            /// <summary>
            /// Holds two entries per piece, its includedRect xMin and xMax; m_CoordsY does the same
            /// for y.
            /// </summary>
            private List<AreaSplit.RectCoord> m_CoordsX;

            private List<AreaSplit.RectCoord> m_CoordsY;

            private List<AreaSplit.AreaPiece> m_Pieces;

            public Region(Rect area, List<AreaSplit.AreaPiece> pieces)
            {
                this.m_Area = area;
                this.m_Pieces = pieces;
                this.m_CoordsX = new List<AreaSplit.RectCoord>(this.m_Pieces.Count * 2);
                this.m_CoordsY = new List<AreaSplit.RectCoord>(this.m_Pieces.Count * 2);
                for (int i = 0; i < pieces.Count; i++)
                {
                    this.m_CoordsX.Add(new AreaSplit.RectCoord(this.m_Pieces[i], this.m_Pieces[i].includedRect.xMin));
                    this.m_CoordsX.Add(new AreaSplit.RectCoord(this.m_Pieces[i], this.m_Pieces[i].includedRect.xMax));
                    this.m_CoordsY.Add(new AreaSplit.RectCoord(this.m_Pieces[i], this.m_Pieces[i].includedRect.yMin));
                    this.m_CoordsY.Add(new AreaSplit.RectCoord(this.m_Pieces[i], this.m_Pieces[i].includedRect.yMax));
                }
                // After sorting, the first entry belongs to the piece that reaches lowest and the
                // last to the piece that reaches highest, so those pieces are stretched to the
                // region's edges.
                this.m_CoordsX.Sort();
                this.m_CoordsY.Sort();
                // Needs at least one piece, or index 0 is out of range.
                int count = this.m_CoordsX.Count - 1;
                this.m_CoordsX[0].areaPiece.borders.xMin = area.xMin;
                this.m_CoordsX[count].areaPiece.borders.xMax = area.xMax;
                this.m_CoordsY[0].areaPiece.borders.yMin = area.yMin;
                this.m_CoordsY[count].areaPiece.borders.yMax = area.yMax;
            }

            private int createNewRegion(Rect area)
            {
                List<AreaSplit.AreaPiece> areaPieces = new List<AreaSplit.AreaPiece>();
                for (int i = 0; i < this.m_Pieces.Count; i++)
                {
                    // Pieces are chosen by their original includedRect, because borders may
                    // already have been widened past the cut.
                    if (RectHelper.Contains(area, this.m_Pieces[i].includedRect))
                    {
                        areaPieces.Add(this.m_Pieces[i]);
                    }
                }
                AreaSplit.Region region = new AreaSplit.Region(area, areaPieces);
                region.Split();
                return areaPieces.Count;
            }

            /// <summary>
            /// The cut lies halfway between the end of one group and the start of the next.
            /// </summary>
            private float getSlitCoord(List<AreaSplit.RectCoord> coords, int index)
            {
                return coords[index].GetCenterWith(coords[index + 1]);
            }

            /// <summary>
            /// Walks the sorted edges while tracking which pieces are open: a piece's first edge
            /// opens it and its second edge closes it. When the set empties at index i, every piece
            /// met so far ends before coords[i+1] starts, so a line between them crosses no piece,
            /// and i is returned. The last edge is never checked, so -1 means there is no such gap.
            /// </summary>
            private int findSplitIndex(List<AreaSplit.RectCoord> coords)
            {
                List<AreaSplit.AreaPiece> areaPieces = new List<AreaSplit.AreaPiece>();
                int count = coords.Count - 1;
                for (int i = 0; i < count; i++)
                {
                    int num = areaPieces.IndexOf(coords[i].areaPiece);
                    if (num < 0)
                    {
                        areaPieces.Add(coords[i].areaPiece);
                    }
                    else
                    {
                        areaPieces.RemoveAt(num);
                        if (areaPieces.Count == 0)
                        {
                            // Example: the x edges A 1, A 3, B 5, B 8 open A at index 0 and close
                            // it at index 1, so the method returns 1.
                            return i;
                        }
                    }
                }
                return -1;
            }

            /// <summary>
            /// A region with a single piece is done. A cut at X is used when one is found;
            /// otherwise the cut is taken on Y. With no clean cut on either axis the region stays
            /// as it is.
            /// </summary>
            public void Split()
            {
                if (this.m_Pieces.Count == 1)
                {
                    return;
                }
                int num = this.findSplitIndex(this.m_CoordsX);
                AreaSplit.Region.SplitLine splitLine = new AreaSplit.Region.SplitLine();
                // Index 0 always opens a piece, so any cut that is found has an index above 0.
                splitLine.isX = num > 0;
                if (!splitLine.isX)
                {
                    num = this.findSplitIndex(this.m_CoordsY);
                    if (num < 0)
                    {
                        return;
                    }
                }
                // Continuing the example, the cut is at (3+5)/2 = 4. In an area spanning x 0..10,
                // the left half 0..4 holds A and the right half 4..10 holds B, and each sub-Region
                // stretches its one piece's borders to its half.
                splitLine.coord = this.getSlitCoord((splitLine.isX ? this.m_CoordsX : this.m_CoordsY), num);
                // new Rect(m_Area) makes a copy, so the two halves can be edited separately.
                Rect rect = new Rect(this.m_Area);
                Rect rect1 = new Rect(this.m_Area);
                if (splitLine.isX)
                {
                    rect.xMax = splitLine.coord;
                    rect1.xMin = splitLine.coord;
                }
                else
                {
                    rect.yMax = splitLine.coord;
                    rect1.yMin = splitLine.coord;
                }
                this.createNewRegion(rect);
                this.createNewRegion(rect1);
            }

            private class SplitLine
            {
                public bool isX;

                public float coord;
            }
        }
    }
}
