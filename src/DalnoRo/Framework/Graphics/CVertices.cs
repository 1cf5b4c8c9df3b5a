/*
 * Defines fixed byte layouts for vertex data. SVertex holds a position, a normal and a texture
 * coordinate. SSegment and STriangle place two or three SVertex values back to back, and
 * SRenderVertex is a wider padded form that also carries a tangent. Every struct uses sequential
 * layout with Pack = 1 and a fixed Size. Because of this, the offset and size properties, which
 * are read through Marshal at run time, describe where each member sits in a buffer. STriangle can
 * be built from SRenderVertex values, and it derives a face normal from its three positions.
 */
using System;
using System.Runtime.InteropServices;

namespace DalnoRo.Framework.Graphics
{
    [StructLayout(LayoutKind.Sequential, Size = 32, Pack = 1)]
    [Serializable]
    public partial struct SVertex
    {
        /// <summary>
        /// With Pack = 1 no implicit padding is inserted, so each field's offset is the sum of the
        /// sizes of the fields declared before it; reordering these fields changes what
        /// PositionOffset, NormalOffset and TextureCoordinatesOffset report.
        /// </summary>
        public DalnoRo.Framework.MathLib.Vector3 Position;
        public DalnoRo.Framework.MathLib.Vector3 Normal;
        public DalnoRo.Framework.MathLib.Vector2 TextureCoordinates;

        public static int PositionOffset
        {
            get
            {
                return Marshal.OffsetOf(typeof(SVertex), "Position").ToInt32();
            }
        }
        public static int NormalOffset
        {
            get
            {
                return Marshal.OffsetOf(typeof(SVertex), "Normal").ToInt32();
            }
        }
        public static int TextureCoordinatesOffset
        {
            get
            {
                return Marshal.OffsetOf(typeof(SVertex), "TextureCoordinates").ToInt32();
            }
        }

        public static int SizeInBytes
        {
            get
            { 
                // Marshal.SizeOf reports the marshalled size, which the StructLayout attribute
                // declares as 32 bytes.
                return Marshal.SizeOf(typeof(SVertex)); 
            }
        }

        public SVertex(DalnoRo.Framework.MathLib.Vector3 p_Position, DalnoRo.Framework.MathLib.Vector3 p_Normal, DalnoRo.Framework.MathLib.Vector2 p_TextureCoordinates)
        {
            this.Position = p_Position;
            this.Normal = p_Normal;
            this.TextureCoordinates = p_TextureCoordinates;
        }

        public bool Equals(SVertex p_Other)
        {
            // Each member is compared with its == operator and no tolerance is applied here, so
            // only component-for-component equal vertices match.
            return (this.Position == p_Other.Position) &&
                   (this.Normal == p_Other.Normal) &&
                   (this.TextureCoordinates == p_Other.TextureCoordinates);
        }
    }
    /// <summary>
    /// Size = 64 holds exactly two 32-byte SVertex values, so Vertex1 starts at byte 32.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 64, Pack = 1)]
    [Serializable]
    public struct SSegment
    {
        public SVertex Vertex0;
        public SVertex Vertex1;

        public SSegment(SVertex p_Vertex0, SVertex p_Vertex1)
        {
            this.Vertex0 = p_Vertex0;
            this.Vertex1 = p_Vertex1;
        }
    }
    /// <summary>
    /// Three SVertex values at offsets 0, 32 and 64 fill the declared 96 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 96, Pack = 1)]
    [Serializable]
    public struct STriangle
    {
        public SVertex Vertex0;
        public SVertex Vertex1;
        public SVertex Vertex2;

        public STriangle(SRenderVertex p_Vertex0, SRenderVertex p_Vertex1, SRenderVertex p_Vertex2)
        {
            this.Vertex0 = new SVertex(p_Vertex0);
            this.Vertex1 = new SVertex(p_Vertex1);
            this.Vertex2 = new SVertex(p_Vertex2);
        }
        public STriangle(SVertex p_Vertex0, SVertex p_Vertex1, SVertex p_Vertex2)
        {
            this.Vertex0 = p_Vertex0;
            this.Vertex1 = p_Vertex1;
            this.Vertex2 = p_Vertex2;
        }

        public DalnoRo.Framework.MathLib.Vector3 ComputeNormal()
        {
            // The face normal is the normalized cross product of the edges Vertex0→Vertex1 and
            // Vertex0→Vertex2; adding the negated Vertex0 position subtracts it. Swapping Vertex1
            // and Vertex2 flips the result, so the normal's direction follows the vertex winding.
            DalnoRo.Framework.MathLib.Vector3 normal = DalnoRo.Framework.MathLib.Vector3.Cross((this.Vertex1.Position) + (-this.Vertex0.Position), (this.Vertex2.Position) + (-this.Vertex0.Position));
            normal.Normalize();
            return normal;
        }
    }
    [StructLayout(LayoutKind.Sequential, Size = 64, Pack = 1)]
    [Serializable]
    public struct SRenderVertex
    {
        public DalnoRo.Framework.MathLib.Vector3 Position;
        /// <summary>
        /// Pad0, Pad1 and Pad2 carry no data of their own and only shift the members after them;
        /// since Pack = 1 adds no padding, removing one moves every later offset reported below.
        /// </summary>
        public Single Pad0;
        public DalnoRo.Framework.MathLib.Vector2 TextureCoordinates;
        public DalnoRo.Framework.MathLib.Vector2 Pad1;
        public DalnoRo.Framework.MathLib.Vector3 Normal;
        public Single Pad2;
        public DalnoRo.Framework.MathLib.Vector4 Tangent;

        public static int PositionOffset
        {
            get
            {
                return Marshal.OffsetOf(typeof(SRenderVertex), "Position").ToInt32();
            }
        }
        public static int NormalOffset
        {
            get
            {
                return Marshal.OffsetOf(typeof(SRenderVertex), "Normal").ToInt32();
            }
        }
        public static int TangentOffset
        {
            get
            {
                return Marshal.OffsetOf(typeof(SRenderVertex), "Tangent").ToInt32();
            }
        }
        public static int TextureCoordinatesOffset
        {
            get
            {
                return Marshal.OffsetOf(typeof(SRenderVertex), "TextureCoordinates").ToInt32();
            }
        }

        public static int SizeInBytes
        {
            get
            { 
                return Marshal.SizeOf(typeof(SRenderVertex)); 
            }
        }

        public SRenderVertex(DalnoRo.Framework.MathLib.Vector3 p_Position, DalnoRo.Framework.MathLib.Vector3 p_Normal, DalnoRo.Framework.MathLib.Vector2 p_TextureCoordinates)
        {
            this.Position = p_Position;
            this.Normal = p_Normal;
            this.TextureCoordinates = p_TextureCoordinates;
        }

        public bool Equals(SRenderVertex p_Other)
        {
            // Tangent and the Pad fields take no part in the comparison, so two vertices that
            // differ only in tangent count as equal.
            return (this.Position == p_Other.Position) &&
                   (this.Normal == p_Other.Normal) &&
                   (this.TextureCoordinates == p_Other.TextureCoordinates);
        }
    }
}
