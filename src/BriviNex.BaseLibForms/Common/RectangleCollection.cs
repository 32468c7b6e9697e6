using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Collection of <see cref="Rectangle"/> objects.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ComVisible(false)]
    public class RectangleCollection : INonNullEnumerable<Rectangle>
    {
        /// <summary>
        /// The rectangles.
        /// </summary>
        [NotNull]
        private readonly List<Rectangle> _rectangles = new();

        /// <summary>
        /// Constructor.
        /// </summary>
        public RectangleCollection()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="rectangle">The rectangle.</param>
        public RectangleCollection(Rectangle rectangle)
            : this()
        {
            _rectangles.Add(rectangle);
        }

        /// <summary>
        /// Specifies whether there are any rectangles in this collection.
        /// </summary>
        /// <value>True when the collection is empty.</value>
        public bool IsEmpty => !(_rectangles.Any());

        /// <summary>
        /// The union of all the rectangles in the collection.
        /// </summary>
        public Rectangle Union => GetUnion(_rectangles);

        /// <summary>
        /// Adds a rectangle.
        /// </summary>
        /// <param name="rectangle">The rectangle.</param>
        public void Add(Rectangle rectangle)
        {
            // Rectangle.IsEmpty is true only when X, Y, Width and Height are all zero. A
            // zero-width or negative-size rectangle away from the origin is still stored.
            if (!rectangle.IsEmpty)
            {
                _rectangles.Add(rectangle);
            }
        }

        /// <summary>
        /// Tests whether any rectangle of the collection contains the point.
        /// </summary>
        /// <param name="point">The point.</param>
        /// <returns></returns>
        public bool Contains(Point point)
        {
            foreach (var rectangle in _rectangles)
            {
                // Rectangle.Contains includes the left and top edges but not the right and bottom
                // ones. So (0,0,10,10) holds point (0,0) but not (10,10).
                if (rectangle.Contains(point))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns a <see cref="RectangleCollection"/> that contains parts of the rectangles in this collection
        /// that intersect with the <see cref="Rectangle"/>.
        /// </summary>
        /// <param name="rectangle">The rectangle.</param>
        /// <returns></returns>
        /// <remarks>
        /// When a rectangle from this collection does not have an intersection with the <paramref name="rectangle"/>,
        /// it will not appear in the return collection.
        /// </remarks>
        [NotNull]
        public RectangleCollection Intersect(Rectangle rectangle)
        {
            var collection = new RectangleCollection();
            foreach (var tempRectangle in _rectangles)
            {
                // Rectangle.Intersect returns Rectangle.Empty when there is no overlap, and Add
                // drops it, so such rectangles leave no entry. Rectangles that only share an edge
                // give a zero-width or zero-height part, and that part is kept unless it lies at
                // the origin.
                var intersectingPart = Rectangle.Intersect(rectangle, tempRectangle);
                collection.Add(intersectingPart);
            }
            return collection;
        }

        /// <summary>
        /// Determines whether any rectangle from this collection and any rectangle from collection <paramref name="rectangles"/>
        /// have an intersection.
        /// </summary>
        /// <returns></returns>
        public bool IntersectsWith([NotNull] RectangleCollection rectangles)
        {
            Always.RequiresNotNull(rectangles, nameof(rectangles));

            foreach (var r in _rectangles)
            {
                // Rectangle.IntersectsWith needs a real overlap; sharing only an edge does not
                // count. Every pair is tested, so the cost grows with the product of both counts.
                var anyIntersects = rectangles.Any(r2 => r.IntersectsWith(r2));
                if (anyIntersects)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns a <see cref="RectangleCollection"/> that contains rectangles of the rectangle collection
        /// that intersect with the <see cref="Rectangle"/>.
        /// </summary>
        /// <param name="rectangle">The rectangle.</param>
        /// <returns></returns>
        /// <remarks>
        /// When a rectangle from this collection does not have an intersection with the <paramref name="rectangle"/>,
        /// it will not appear in the return collection.
        /// </remarks>
        [NotNull]
        public RectangleCollection IntersectPart(Rectangle rectangle)
        {
            var collection = new RectangleCollection();
            foreach (var tempRectangle in _rectangles)
            {
                var intersectingPart = Rectangle.Intersect(rectangle, tempRectangle);
                // The whole original rectangle is added here, not the clipped part. Because a
                // shared edge gives a zero-size part that is not IsEmpty away from the origin,
                // touching rectangles are included.
                if (!intersectingPart.IsEmpty)
                {
                    collection.Add(tempRectangle);
                }
            }
            return collection;
        }

        /// <summary>
        /// Returns the union rectangle of all rectangles of this collection intersecting with the <see cref="Rectangle"/> supplied.
        /// </summary>
        /// <param name="rectangle">The rectangle.</param>
        /// <returns></returns>
        public Rectangle IntersectUnion(Rectangle rectangle)
        {
            // This is the union of the clipped parts, so the result lies inside the given
            // rectangle. It is Rectangle.Empty when nothing overlaps.
            return GetUnion(Intersect(rectangle));
        }

        /// <summary>
        /// Returns the union rectangle of the rectangles in a sequence.
        /// </summary>
        /// <param name="rectangles">The sequence of rectangles.</param>
        /// <returns></returns>
        private static Rectangle GetUnion([NotNull] IEnumerable<Rectangle> rectangles)
        {
            // An empty sequence returns Rectangle.Empty.
            var resultRectangle = Rectangle.Empty;
            var firstItem = true;
            foreach (var aRect in rectangles)
            {
                // The fold is seeded from the first element rather than from Rectangle.Empty so
                // the origin stays out. For example, Union of Empty and (10,10,5,5) would give
                // (0,0,15,15).
                if (firstItem)
                {
                    resultRectangle = aRect;
                    firstItem = false;
                }
                else
                {
                    resultRectangle = Rectangle.Union(resultRectangle, aRect);
                }
            }
            return resultRectangle;
        }

        /// <summary>
        /// Converts rectangles in a collection using a converter function.
        /// </summary>
        /// <param name="rectangles">The rectangle collection.</param>
        /// <param name="rectangleConverter">The rectangle converter function.</param>
        /// <returns></returns>
        [NotNull]
        public static RectangleCollection Convert(
            [NotNull] RectangleCollection rectangles,
            [NotNull] Func<Rectangle, Rectangle> rectangleConverter)
        {
            Always.RequiresNotNull(rectangles, nameof(rectangles));
            Always.RequiresNotNull(rectangleConverter, nameof(rectangleConverter));

            var resultCollection = new RectangleCollection();
            foreach (var rectangle in rectangles)
            {
                // Results pass through Add, so a converter that returns Rectangle.Empty leaves
                // that rectangle out of the result.
                resultCollection.Add(rectangleConverter.Invoke(rectangle));
            }
            return resultCollection;
        }

        /// <summary>
        /// Inflates rectangles in a collection.
        /// </summary>
        /// <param name="rectangles">The rectangle collection.</param>
        /// <param name="left">The number of pixels by which to inflate the left edge of the rectangle.</param>
        /// <param name="top">The number of pixels by which to inflate the top edge of the rectangle.</param>
        /// <param name="right">The number of pixels by which to inflate the right edge of the rectangle.</param>
        /// <param name="bottom">The number of pixels by which to inflate the bottom edge of the rectangle.</param>
        /// <returns></returns>
        [NotNull]
        public static RectangleCollection Inflate(
            [NotNull] RectangleCollection rectangles,
            int left, int top, int right, int bottom)
        {
            Always.RequiresNotNull(rectangles, nameof(rectangles));

            var resultCollection = new RectangleCollection();
            foreach (var rectangle in rectangles)
            {
                // Each edge moves outward by its own amount: (10,10,20,20) with left 1, top 2,
                // right 3, bottom 4 gives (9,8,24,26). Negative amounts shrink the rectangle. The
                // result is kept even with a negative size, unless all four values end at zero.
                resultCollection.Add(new Rectangle(
                    rectangle.X - left,
                    rectangle.Y - top,
                    rectangle.Width + left + right,
                    rectangle.Height + top + bottom));
            }
            return resultCollection;
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #region IEnumerable

        /// <summary>
        /// Returns an enumerator that can iterate through a collection of <see cref="Rectangle"/> objects.
        /// </summary>
        /// <returns>An <see cref="IEnumerator{T}" /> that can be used to iterate through a collection of <see cref="Rectangle"/>. objects</returns>
        public IEnumerator<Rectangle> GetEnumerator()
        {
            return _rectangles.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _rectangles.GetEnumerator();
        }

        #endregion
    }
}
