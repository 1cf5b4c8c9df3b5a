// Stand-in for DirectInput, which exists only on Windows. It plays this machine's one keyboard and
// one mouse: a caller takes the user's part (PressKey, ReleaseKey, MoveMouse, PressMouseButton,
// ReleaseMouseButton), and each device created here reads what the user did since its own last
// read: the keyboard the key events in order, as DirectInput's buffered data, one event a read;
// the mouse the motion summed since then and the four buttons, as its mouse state.
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace DalnoRo.Framework.Input.DirectInput
{
	/// <summary>
	/// A device created by the stand-in; Id finds what the user did that it has not read yet.
	/// </summary>
	public struct InputDeviceHandle
	{
		public int Id;
	}

	/// <summary>
	/// A device's raw data, written by a read. The keyboard's is one key event: the scan code and
	/// whether the key went down. The mouse's is its state: X, Y and the wheel Z moved since the
	/// last read, and the four buttons, 0x80 where held.
	/// </summary>
	public unsafe struct InputStateHandle
	{
		public int Code;
		public bool Down;
		public int X;
		public int Y;
		public int Z;
		public fixed byte Buttons[4];
	}

	public static unsafe class CDirectInput
	{
		private class CUnread
		{
			public Queue<KeyValuePair<int, bool>> Keys = new Queue<KeyValuePair<int, bool>>();
			public int X;
			public int Y;
			public int Z;
		}

		private static readonly object _lock = new object();
		private static readonly Dictionary<int, CUnread> _keyboards = new Dictionary<int, CUnread>();
		private static readonly Dictionary<int, CUnread> _mice = new Dictionary<int, CUnread>();
		private static readonly byte[] _buttons = new byte[4];
		private static int _lastId;

		public static InputDeviceHandle* CreateKeyboard()
		{
			return Create(_keyboards);
		}
		public static InputDeviceHandle* CreateMouse()
		{
			return Create(_mice);
		}
		private static InputDeviceHandle* Create(Dictionary<int, CUnread> p_devices)
		{
			InputDeviceHandle* device = (InputDeviceHandle*)NativeMemory.Alloc((nuint)sizeof(InputDeviceHandle));
			lock (_lock)
			{
				device->Id = ++_lastId;
				p_devices.Add(device->Id, new CUnread());
			}
			return device;
		}
		public static InputStateHandle* CreateRawData()
		{
			return (InputStateHandle*)NativeMemory.AllocZeroed((nuint)sizeof(InputStateHandle));
		}
		public static void Release(InputDeviceHandle* p_device)
		{
			lock (_lock)
			{
				_keyboards.Remove(p_device->Id);
				_mice.Remove(p_device->Id);
			}
			NativeMemory.Free(p_device);
		}
		public static void Release(InputStateHandle* p_rawData)
		{
			NativeMemory.Free(p_rawData);
		}

		public static void PressKey(int p_scanCode)
		{
			AddKeyEvent(p_scanCode, true);
		}
		public static void ReleaseKey(int p_scanCode)
		{
			AddKeyEvent(p_scanCode, false);
		}
		private static void AddKeyEvent(int p_scanCode, bool p_down)
		{
			lock (_lock)
			{
				foreach (CUnread keyboard in _keyboards.Values)
					keyboard.Keys.Enqueue(new KeyValuePair<int, bool>(p_scanCode, p_down));
			}
		}
		public static void MoveMouse(int p_dx, int p_dy, int p_wheel)
		{
			lock (_lock)
			{
				foreach (CUnread mouse in _mice.Values)
				{
					mouse.X += p_dx;
					mouse.Y += p_dy;
					mouse.Z += p_wheel;
				}
			}
		}
		/// <summary>
		/// p_button is the button's index in the mouse state, 0 to 3.
		/// </summary>
		public static void PressMouseButton(int p_button)
		{
			lock (_lock)
			{
				_buttons[p_button] = 0x80;
			}
		}
		public static void ReleaseMouseButton(int p_button)
		{
			lock (_lock)
			{
				_buttons[p_button] = 0;
			}
		}

		/// <summary>
		/// Writes the oldest key event that the keyboard has not read yet; false when there is none.
		/// </summary>
		public static bool ReadKeyboard(InputDeviceHandle* p_keyboard, InputStateHandle* p_rawData)
		{
			lock (_lock)
			{
				Queue<KeyValuePair<int, bool>> keys = _keyboards[p_keyboard->Id].Keys;
				if (keys.Count == 0)
					return false;
				KeyValuePair<int, bool> key = keys.Dequeue();
				p_rawData->Code = key.Key;
				p_rawData->Down = key.Value;
				return true;
			}
		}
		/// <summary>
		/// Writes the motion summed since the mouse's last read, and the buttons held now.
		/// </summary>
		public static void ReadMouse(InputDeviceHandle* p_mouse, InputStateHandle* p_rawData)
		{
			lock (_lock)
			{
				CUnread mouse = _mice[p_mouse->Id];
				p_rawData->X = mouse.X;
				p_rawData->Y = mouse.Y;
				p_rawData->Z = mouse.Z;
				mouse.X = 0;
				mouse.Y = 0;
				mouse.Z = 0;
				for (int i = 0; i < 4; i++)
					p_rawData->Buttons[i] = _buttons[i];
			}
		}
	}
}
