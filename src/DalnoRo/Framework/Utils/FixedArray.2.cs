using System;

namespace DalnoRo.Framework.Utils
{
	public partial class FixedArray<T>
	{
		/// <summary>
		/// Allocates TotalSizeInBytes on the path that FreeMemory frees: an alignment of zero takes
		/// the 16-byte aligned block, any other value the plain one.
		/// </summary>
		private unsafe void AllocateMemory(bool _bZeroMemory)
		{
			uint nSize = (uint)TotalSizeInBytes;
			void* pMemory;
			if(_nAlignement==0)
			{
				pMemory = Memory.AlignedAlloc(nSize,16);
			}
			else
			{
				pMemory = Memory.Alloc(nSize);
			}
			if(_bZeroMemory)
			{
				ZeroMemory(pMemory,nSize);
			}
			_pArray = new IntPtr(pMemory);
		}
		private static unsafe void ZeroMemory(void* _pMemory, uint _nSize)
		{
			Memory.Set(_pMemory,0,_nSize);
		}
	}
}
