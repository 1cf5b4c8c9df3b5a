using System.Runtime.InteropServices;

namespace DalnoRo.Framework
{
	/// <summary>
	/// Unmanaged memory. A block from Alloc goes back through Free, one from AlignedAlloc through
	/// AlignedFree.
	/// </summary>
	public static unsafe class Memory
	{
		public static void* Alloc(uint p_size)
		{
			return NativeMemory.Alloc(p_size);
		}

		public static void* AlignedAlloc(uint p_size, uint p_alignment)
		{
			return NativeMemory.AlignedAlloc(p_size, p_alignment);
		}

		public static void Free(void* p_memory)
		{
			NativeMemory.Free(p_memory);
		}

		public static void AlignedFree(void* p_memory)
		{
			NativeMemory.AlignedFree(p_memory);
		}

		public static void Set(void* p_memory, int p_value, uint p_size)
		{
			NativeMemory.Fill(p_memory, p_size, (byte)p_value);
		}
	}
}
