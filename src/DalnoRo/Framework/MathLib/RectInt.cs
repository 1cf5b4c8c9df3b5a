/*
 * Holds an axis-aligned rectangle as an integer origin plus width and height. The four fields are
 * laid out in order with no padding. The constructors copy or truncate location and size values
 * into those fields. Location, Size and the edge properties are computed from the fields on each
 * read. Equality compares all four fields exactly, and Union combines two rectangles into their
 * bounding box from their edges.
 */
using System;
using System.Runtime.InteropServices;

namespace DalnoRo.Framework.MathLib
{
    /// <summary>
    /// Structure that represents a Rectangle with int coordinates
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct RectInt : IEquatable<RectInt>
    {
        /// <summary>
        /// Data members
        /// </summary>
        public int X;
        public int Y;
        public int Width;
        public int Height;

        /// <summary>
        /// Returns a Rectangle of zero value
        /// </summary>
        public static RectInt Empty
        {
            get
            {
                // Each field is assigned before the return because a local struct can only be
                // returned once every field is assigned; the result matches default(RectInt).
                RectInt emptyRectInt;

                emptyRectInt.X = 0;
                emptyRectInt.Y = 0;
                emptyRectInt.Width = 0;
                emptyRectInt.Height = 0;
                return emptyRectInt;
            }
        }

        /// <summary>
        /// Builds the smallest rectangle covering both inputs from their minimum left and top edges
        /// and their maximum right and bottom edges; e.g. (0,0,10,10) with (5,5,10,10) gives
        /// (0,0,15,15), and Empty is not skipped, so Empty with (5,5,10,10) also gives (0,0,15,15).
        /// </summary>
        public static RectInt Union(RectInt p_Rect1, RectInt p_Rect2)
        {
            int minX, minY, maxX, maxY;
            RectInt outputRect;

            // The locals hold the second rectangle's edges: p_Rect2Right is its X, p_Rect2Top its
            // Y, p_Rect2Bottom its right edge and p_Rect2Width its bottom edge.
            int p_Rect2Right = p_Rect2.X;
            minX = Math.Min(p_Rect1.X, p_Rect2Right);
            int p_Rect2Top = p_Rect2.Y;
            minY = Math.Min(p_Rect1.Y, p_Rect2Top);
            int p_Rect2Bottom = (p_Rect2.Width + p_Rect2.X);
            maxX = Math.Max((p_Rect1.Width + p_Rect1.X), p_Rect2Bottom);
            int p_Rect2Width = p_Rect2.Height + p_Rect2.Y;
            maxY = (p_Rect1.Height + p_Rect1.Y);
            outputRect.X = minX;
            outputRect.Y = minY;
            outputRect.Width = (maxX - minX);
            // Up to here maxY holds only the first rectangle's bottom; the second rectangle's
            // bottom is taken into account by this Max.
            outputRect.Height = (Math.Max(maxY, p_Rect2Width) - minY);
            return outputRect;
        }

        /// <summary>
        /// Compares two instances of Rectangle
        /// </summary>
        /// <param name="p_Left"></param>
        /// <param name="p_Right"></param>
        /// <returns></returns>
        public static bool operator ==(RectInt p_Left, RectInt p_Right)
        {
            // Exact integer match of X, Y, Width and Height; once one pair differs, the later
            // comparisons short-circuit and the result stays false.
            var areEqual = (p_Left.X == p_Right.X);
            areEqual = areEqual && p_Left.Y == p_Right.Y;
            areEqual = areEqual && p_Left.Width == p_Right.Width;
            areEqual = areEqual && p_Left.Height == p_Right.Height;
            return areEqual;
        }

        public static bool operator !=(RectInt p_Left, RectInt p_Right)
        {
            return !(p_Left == p_Right);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="p_Location"></param>
        /// <param name="p_Size"></param>
        public RectInt(Vector2 p_Location, SizeInt p_Size)
        {
            // If the vector components are floating-point, the cast truncates toward zero, so 2.7
            // becomes 2 and -2.7 becomes -2.
            X = (int)p_Location.X;
            Y = (int)p_Location.Y;
            Width = p_Size.Width;
            Height = p_Size.Height;
        }

        /// <summary>
        /// Location and size are both truncated, so location (1.9, 1.9) with size (3.5, 3.5) gives
        /// (1, 1, 3, 3).
        /// </summary>
        public RectInt(Vector2 p_Location, Vector2 p_Size)
        {
            X = (int)p_Location.X;
            Y = (int)p_Location.Y;
            Width = (int)p_Size.X;
            Height = (int)p_Size.Y;
        }

        public RectInt(PointInt p_Location, SizeInt p_Size)
        {
            X = p_Location.X;
            Y = p_Location.Y;
            Width = p_Size.Width;
            Height = p_Size.Height;
        }

        public RectInt(int p_X, int p_Y, int p_Width, int p_Height)
        {
            X = p_X;
            Y = p_Y;
            Width = p_Width;
            Height = p_Height;
        }

        /// <summary>
        /// Tests whether all numeric properties of this RectInt have values of zero
        /// </summary>
        /// <returns></returns>
        public bool IsEmpty()
        {
            // The OR is zero only when every field is zero, so (0, 0, 0, -1) is not empty even
            // though its area is zero.
            bool isEmpty = ((Height | Width | Y | X) == 0);
            return isEmpty;
        }

        /// <summary>
        /// Tests Whether e is a Rectangle with the same location and size of this Rectangle
        /// </summary>
        /// <param name="p_Other"></param>
        /// <returns></returns>
        public bool Equals(RectInt p_Other)
        {
            // Relies on the == operator, so Equals and == always agree.
            return (this == p_Other);
        }

        /// <summary>
        /// Location of Rectangle
        /// </summary>
        public PointInt Location
        {
            get
            {
                PointInt pointInt = new PointInt(X, Y);
                return pointInt;
            }
        }

        /// <summary>
        /// Size of rectangle
        /// </summary>
        public SizeInt Size
        {
            get
            {
                SizeInt s = new SizeInt(Width, Height);
                return s;
            }
        }

        public int Left
        {
            get { return this.X; }
        }

        public int Top
        {
            get { return this.Y; }
        }

        public int Right
        {
            // Right is one past the last covered column: X = 3 with Width = 4 gives 7, and a
            // negative Width gives a Right to the left of X.
            get { return (this.Width + this.X); }
        }

        public int Bottom
        {
            get { return (this.Height + this.Y); }
        }
    }
}
