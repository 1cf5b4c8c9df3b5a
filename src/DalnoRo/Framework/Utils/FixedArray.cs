/*
 * Holds a fixed number of struct values in unmanaged memory and reads or writes them one element
 * at a time by marshalling at byte offset index × element size. Each constructor fixes the length
 * and alignment before calling AllocateMemory, and copies are made element by element. FreeMemory
 * zeroes the block before releasing it, and Dispose calls it.
 */
using System;
using System.Runtime.InteropServices;
namespace DalnoRo.Framework.Utils
{
	public partial class FixedArray<T> 
		: IDisposable
		where T:struct
	{
		private int _nLength;
		private int _nAlignement;
		private IntPtr _pArray;

		public int Length
		{
			get{return _nLength;}
		}
		public IntPtr Pointer
		{
			get{return _pArray;}
		}
		public int ElementSizeInBytes
		{
			get{return Marshal.SizeOf(typeof(T));}
		}
		public int TotalSizeInBytes
		{
			get{return Marshal.SizeOf(typeof(T))*_nLength;}
		}
		/// <summary>
		/// Each access marshals one element at offset index × Marshal.SizeOf(T); for example,
		/// 8-byte elements at index 3 start 24 bytes in. The getter returns a copy, so changing its
		/// fields leaves the buffer unchanged.
		/// </summary>
		public unsafe T this[int _index]
		{
			get
			{
				Diag.Assert(_index >= 0 && _index < _nLength);
				
				int nElementSize = Marshal.SizeOf(typeof(T));
				IntPtr pOffsetedArray = IntPtr.Add(_pArray,nElementSize*_index);
				return (T)Marshal.PtrToStructure(pOffsetedArray,typeof(T));
			}
			set
			{
				Diag.Assert(_index >= 0 && _index < _nLength);
				
				int nElementSize = Marshal.SizeOf(typeof(T));
				IntPtr pOffsetedArray = IntPtr.Add(_pArray,nElementSize*_index);
				Marshal.StructureToPtr(value,pOffsetedArray,false);
			}
		}
		/// <summary>
		/// Alignment 0 is stored when no alignment is given, and the length must be positive.
		/// </summary>
		public FixedArray(int _nLen)
		{
			Diag.Assert(_nLen > 0);
			_nLength = _nLen;
			_nAlignement = 0;
			AllocateMemory(false);
		}
		public FixedArray(int _nLen, int _nAlign)
		{
			Diag.Assert(_nLen > 0);
			_nLength = _nLen;
			_nAlignement = _nAlign;
			AllocateMemory(false);
		}
		/// <summary>
		/// Takes the source's length and alignment, then copies every element through both
		/// indexers.
		/// </summary>
		public FixedArray(FixedArray<T> _other)
		{
			_nLength = _other._nLength;
			_nAlignement = _other._nAlignement;
			AllocateMemory(false);
			for(int i=0;i<_nLength;i++)
			{
				this[i] = _other[i];
			}
		}
		public FixedArray(T[] _other)
		{
			_nLength = _other.Length;
			_nAlignement = 0;
			AllocateMemory(false);
			for(int i=0;i<_nLength;i++)
			{
				this[i] = _other[i];
			}
		}
		public FixedArray(T[] _other,int _align)
		{
			_nLength = _other.Length;
			_nAlignement = _align;
			AllocateMemory(false);
			for(int i=0;i<_nLength;i++)
			{
				this[i] = _other[i];
			}
		}
		private void SafeDestroy()
		{
			this.FreeMemory();
		}
		/// <summary>
		/// Zeroes the whole block, releases it and clears the pointer, so a second call without a
		/// new allocation trips the pointer assert.
		/// </summary>
		public unsafe void FreeMemory()
		{
			Diag.Assert(_nLength != 0);
			Diag.Assert(_pArray != IntPtr.Zero);
			if(_nAlignement==0)
			{
				ZeroMemory(_pArray.ToPointer(),(uint)TotalSizeInBytes);
				Memory.AlignedFree(_pArray.ToPointer());
			}
			else
			{
				ZeroMemory(_pArray.ToPointer(),(uint)TotalSizeInBytes);
				Memory.Free(_pArray.ToPointer());
			}
			_pArray = IntPtr.Zero;
		}
		public  FixedArray<T> Clone()
		{
			return new FixedArray<T>(this);
		}
		public T[] ToArray()
		{
			int len = this.Length;
			T[] ret = new T[len];
			for(int i=0;i<len;i++)
			{
				ret[i] = this[i];
			}
			return ret;
		}
		/// <summary>
		/// Zeroes the contents but keeps the memory and the length.
		/// </summary>
		public unsafe void Clear()
		{
			Memory.Set(_pArray.ToPointer(),0,(uint)(Marshal.SizeOf(typeof(T))*_nLength));
		}
#region IDisposable Members
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool _bDisposing)
		{
			if(_bDisposing)
			{
				FreeMemory();
			}
		}
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
#endregion
	}
}
