/*
 * Converts values to and from a byte buffer at explicit offsets, and serves as a base class whose
 * GetBytes, SetBytes and GetSize overrides define a message's layout. Writers copy BitConverter
 * output, in machine byte order, into the caller's buffer and return the count written;
 * Raw_GetSize gives the matching width so a buffer can be sized first. Readers come in two forms:
 * one takes a start offset and reports the bytes it consumed through an RtVal, leaving the caller
 * to advance; the other takes a SetBytesParam cursor and moves it forward itself through
 * EndSetBytes. Array readers fill an array the caller has already sized, so its Length decides how
 * many elements are read.
 */
using System;
using UnityEngine;

[System.Serializable]
public class RawNetData
{
	public RawNetData()
	{
	}
	
	/// <summary>
	/// Subclasses override this to write their fields at start and return the byte count; the base
	/// only logs an error and returns 0, writing nothing.
	/// </summary>
	public virtual int GetBytes(byte[] data, int start)
	{
		DebugLog.Error("Must Be Override!!!!");
		return 0;
	}

	/// <summary>
	/// Allocates exactly GetSize() bytes and writes from offset 0, so an override of GetSize must
	/// match what the GetBytes override writes.
	/// </summary>
	public virtual byte[] GetBytes()
	{
		byte[] data = new byte[GetSize()];
		GetBytes(data, 0);

		return data;
	}

	/// <summary>
	/// Overrides read fields starting at start and return the number of bytes consumed; the base
	/// logs an error and returns 0.
	/// </summary>
	public virtual int SetBytes(byte[] data, int start)
	{
		DebugLog.Error("Must Be Override!!!!");
		return 0;
	}

	/// <summary>
	/// Lets a nested RawNetData be read through a shared cursor: the count returned by SetBytes
	/// goes into mRtVal.mSize, and EndSetBytes moves mStart past it so the next field is read right
	/// after this object.
	/// </summary>
	public virtual void Raw_SetBytes(byte[] data, SetBytesParam param)
	{
		param.mRtVal.mSize = SetBytes(data, param.mStart);
		param.EndSetBytes();
	}

	/// <summary>
	/// The base returns 0, so a subclass without this override makes GetBytes() allocate an empty
	/// array.
	/// </summary>
	public virtual int GetSize()
	{
		DebugLog.Error("Must Be Override!!!!");
		return 0;
	}

    /// <summary>
    /// Carries the byte count of the last read out of the start-based readers, which set mSize but
    /// never move any offset.
    /// </summary>
    [System.Serializable]
	public class RtVal
	{
		public int mSize;

		public RtVal()
		{
		}

		public virtual int GetSize()
		{
			return mSize;
		}
	}

    /// <summary>
    /// A read cursor: mOldStart keeps the first offset, mStart moves forward after each read, and
    /// mRtVal is the slot the readers fill with their width.
    /// </summary>
    [System.Serializable]
	public class SetBytesParam
	{
		public int mOldStart;
		public int mStart;
		public RtVal mRtVal;

		public SetBytesParam(int start)
		{
			mRtVal = new RtVal();
			mStart = start;
			mOldStart = start;
		}

		/// <summary>
		/// Adds the last read's width to mStart and then zeros it, so a second call with no new
		/// read in between leaves the cursor where it is.
		/// </summary>
		public virtual void EndSetBytes()
		{
			mStart += mRtVal.mSize;
			mRtVal.mSize = 0;
		}

		/// <summary>
		/// Bytes consumed since construction; for example, a cursor created at 10 is at 16 after an
		/// int and a short, which gives 6.
		/// </summary>
		public virtual int GetTotalSize()
		{
			return mStart - mOldStart;
		}

	}

	/// <summary>
	/// Fixed widths match what BitConverter produces for each type; array overloads multiply by
	/// Length, so an empty array gives 0.
	/// </summary>
	public static int Raw_GetSize(byte val)
	{
		return 1;
	}

	public static int Raw_GetSize(byte[] val)
	{
		return 1 * val.Length;
	}

	public static int Raw_GetSize(int val)
	{
		return 4;
	}

	public static int Raw_GetSize(int[] val)
	{
		return 4 * val.Length;
	}

	public static int Raw_GetSize(uint val)
	{
		return 4;
	}

	public static int Raw_GetSize(uint[] val)
	{
		return 4 * val.Length;
	}

	public static int Raw_GetSize(short val)
	{
		return 2;
	}

	public static int Raw_GetSize(short[] val)
	{
		return 2 * val.Length;
	}

	public static int Raw_GetSize(ushort val)
	{
		return 2;
	}

	public static int Raw_GetSize(ushort[] val)
	{
		return 2 * val.Length;
	}

	public static int Raw_GetSize(float val)
	{
		return 4;
	}

	public static int Raw_GetSize(float[] val)
	{
		return 4 * val.Length;
	}

	public static int Raw_GetSize(double val)
	{
		return 8;
	}

	public static int Raw_GetSize(double[] val)
	{
		return 8 * val.Length;
	}

	public static int Raw_GetSize(long val)
	{
		return 8;
	}

	public static int Raw_GetSize(long[] val)
	{
		return 8 * val.Length;
	}

	public static int Raw_GetSize(ulong val)
	{
		return 8;
	}

	public static int Raw_GetSize(ulong[] val)
	{
		return 8 * val.Length;
	}

	/// <summary>
	/// Each writer copies into data at start and returns the count written, but it does not move
	/// the caller's offset, so the caller must add the result itself; Buffer.BlockCopy throws if
	/// data has fewer bytes left than needed.
	/// </summary>
	public static int Raw_GetBytes(byte[] data, int start, byte val)
	{
		byte[] args = new byte[1];
		args[0] = val;
		Buffer.BlockCopy(args, 0, data, start, args.Length);
		return args.Length;
	}

	/// <summary>
	/// Copies one byte per pass through a one-byte scratch array; the result, 1 * Length, matches
	/// Raw_GetSize for byte arrays.
	/// </summary>
	public static int Raw_GetBytes(byte[] data, int start, byte[] val)
	{
		byte[] args = new byte[1];

		for (int i = 0; i < val.Length; ++i)
		{
			args[0] = val[i];
			Buffer.BlockCopy(args, 0, data, start, args.Length);
			start += args.Length;
		}

		return args.Length * val.Length;
	}

	/// <summary>
	/// BitConverter writes in the machine's byte order, so writer and reader must share it; on a
	/// little-endian host 1 becomes 01 00 00 00.
	/// </summary>
	public static int Raw_GetBytes(byte[] data, int start, int val)
	{
		byte[] bytes = BitConverter.GetBytes(val);
		Buffer.BlockCopy(bytes, 0, data, start, bytes.Length);
		return bytes.Length;
	}

	/// <summary>
	/// Returns the element size times Length, so an empty array writes nothing and returns 0. The
	/// other numeric array writers follow the same pattern.
	/// </summary>
	public static int Raw_GetBytes(byte[] data, int start, int[] val)
	{
		byte[] bytes = null;

		for (int i = 0; i < val.Length; ++i)
		{
			bytes = BitConverter.GetBytes(val[i]);
			Buffer.BlockCopy(bytes, 0, data, start, bytes.Length);
			start += bytes.Length;
		}

		return Raw_GetSize(val);
	}

	public static int Raw_GetBytes(byte[] data, int start, uint val)
	{
		byte[] bytes = BitConverter.GetBytes(val);
		Buffer.BlockCopy(bytes, 0, data, start, bytes.Length);
		return bytes.Length;
	}

	public static int Raw_GetBytes(byte[] data, int start, uint[] val)
	{
		byte[] bytes = null;

		for (int i = 0; i < val.Length; ++i)
		{
			bytes = BitConverter.GetBytes(val[i]);
			Buffer.BlockCopy(bytes, 0, data, start, bytes.Length);
			start += bytes.Length;
		}

		return Raw_GetSize(val);
	}

	public static int Raw_GetBytes(byte[] data, int start, short val)
	{
		byte[] bytes = BitConverter.GetBytes(val);
		Buffer.BlockCopy(bytes, 0, data, start, bytes.Length);
		return bytes.Length;
	}

	public static int Raw_GetBytes(byte[] data, int start, short[] val)
	{
		byte[] bytes = null;

		for (int i = 0; i < val.Length; ++i)
		{
			bytes = BitConverter.GetBytes(val[i]);
			Buffer.BlockCopy(bytes, 0, data, start, bytes.Length);
			start += bytes.Length;
		}

		return Raw_GetSize(val);
	}

	public static int Raw_GetBytes(byte[] data, int start, ushort val)
	{
		byte[] bytes = BitConverter.GetBytes(val);
		Buffer.BlockCopy(bytes, 0, data, start, bytes.Length);
		return bytes.Length;
	}

	public static int Raw_GetBytes(byte[] data, int start, ushort[] val)
	{
		byte[] bytes = null;

		for (int i = 0; i < val.Length; ++i)
		{
			bytes = BitConverter.GetBytes(val[i]);
			Buffer.BlockCopy(bytes, 0, data, start, bytes.Length);
			start += bytes.Length;
		}

		return Raw_GetSize(val);
	}

	public static int Raw_GetBytes(byte[] data, int start, float val)
	{
		byte[] bytes = BitConverter.GetBytes(val);
		Buffer.BlockCopy(bytes, 0, data, start, bytes.Length);
		return bytes.Length;
	}

	public static int Raw_GetBytes(byte[] data, int start, float[] val)
	{
		byte[] bytes = null;

		for (int i = 0; i < val.Length; ++i)
		{
			bytes = BitConverter.GetBytes(val[i]);
			Buffer.BlockCopy(bytes, 0, data, start, bytes.Length);
			start += bytes.Length;
		}

		return Raw_GetSize(val);
	}

	public static int Raw_GetBytes(byte[] data, int start, double val)
	{
		byte[] bytes = BitConverter.GetBytes(val);
		Buffer.BlockCopy(bytes, 0, data, start, bytes.Length);
		return bytes.Length;
	}

	public static int Raw_GetBytes(byte[] data, int start, double[] val)
	{
		byte[] bytes = null;

		for (int i = 0; i < val.Length; ++i)
		{
			bytes = BitConverter.GetBytes(val[i]);
			Buffer.BlockCopy(bytes, 0, data, start, bytes.Length);
			start += bytes.Length;
		}

		return Raw_GetSize(val);
	}

	/// <summary>
	/// A char takes 2 bytes, its UTF-16 code unit.
	/// </summary>
	public static int Raw_GetBytes(byte[] data, int start, char val)
	{
		byte[] bytes = BitConverter.GetBytes(val);
		Buffer.BlockCopy(bytes, 0, data, start, bytes.Length);
		return bytes.Length;
	}

	public static int Raw_GetBytes(byte[] data, int start, char[] val)
	{
		byte[] bytes = null;

		for (int i = 0; i < val.Length; ++i)
		{
			// Casting to short keeps the 16 bits of each char, so each element gets the same 2
			// bytes the single-char writer produces, and ToChar reads them back.
			bytes = BitConverter.GetBytes((short)val[i]);
			Buffer.BlockCopy(bytes, 0, data, start, bytes.Length);
			start += bytes.Length;
		}

		return 2 * val.Length;
	}

	public static int Raw_GetBytes(byte[] data, int start, long val)
	{
		byte[] bytes = BitConverter.GetBytes(val);
		Buffer.BlockCopy(bytes, 0, data, start, bytes.Length);
		return bytes.Length;
	}

	public static int Raw_GetBytes(byte[] data, int start, long[] val)
	{
		byte[] bytes = null;

		for (int i = 0; i < val.Length; ++i)
		{
			bytes = BitConverter.GetBytes(val[i]);
			Buffer.BlockCopy(bytes, 0, data, start, bytes.Length);
			start += bytes.Length;
		}

		return Raw_GetSize(val);
	}

	public static int Raw_GetBytes(byte[] data, int start, ulong val)
	{
		byte[] bytes = BitConverter.GetBytes(val);
		Buffer.BlockCopy(bytes, 0, data, start, bytes.Length);
		return bytes.Length;
	}

	public static int Raw_GetBytes(byte[] data, int start, ulong[] val)
	{
		byte[] bytes = null;

		for (int i = 0; i < val.Length; ++i)
		{
			bytes = BitConverter.GetBytes(val[i]);
			Buffer.BlockCopy(bytes, 0, data, start, bytes.Length);
			start += bytes.Length;
		}

		return Raw_GetSize(val);
	}

	/// <summary>
	/// Start-based readers set size.mSize to the width and return the value but leave start alone;
	/// the caller moves forward by size.mSize.
	/// </summary>
	public static byte Raw_SetBytes_Byte(byte[] data, int start, RtVal size)
	{
		size.mSize = 1;
		return (data[start]);
	}

	/// <summary>
	/// Cursor form: reads at param.mStart into param.mRtVal, then EndSetBytes moves the cursor
	/// forward by 1.
	/// </summary>
	public static byte Raw_SetBytes_Byte(byte[] data, SetBytesParam param)
	{
		byte ret = Raw_SetBytes_Byte(data, param.mStart, param.mRtVal);
		param.EndSetBytes();

		return ret;
	}

	/// <summary>
	/// Reads val.Length bytes from start into the given array, which must be sized before the call;
	/// size.mSize reports the total.
	/// </summary>
	public static void Raw_SetBytes(byte[] data, int start, RtVal size, byte[] val)
	{
		for (int i = 0; i < val.Length; ++i)
		{
			val[i] = data[start];
			start += 1;
		}

		size.mSize = 1 * val.Length;
	}

	/// <summary>
	/// Reads element by element through the cursor, and each call advances mStart by one; mRtVal is
	/// back at 0 after the last EndSetBytes.
	/// </summary>
	public static void Raw_SetBytes(byte[] data, SetBytesParam param, byte[] val)
	{
		for (int i = 0; i < val.Length; ++i)
			val[i] = Raw_SetBytes_Byte(data, param);
	}

	/// <summary>
	/// For example, bytes 2A 00 00 00 at start on a little-endian host give 42, with size set to 4.
	/// </summary>
	public static int Raw_SetBytes_Int(byte[] data, int start, RtVal size)
	{
		size.mSize = 4;
		return (BitConverter.ToInt32(data, start));
	}

	public static int Raw_SetBytes_Int(byte[] data, SetBytesParam param)
	{
		int ret = Raw_SetBytes_Int(data, param.mStart, param.mRtVal);
		param.EndSetBytes();

		return ret;
	}

	public static void Raw_SetBytes(byte[] data, int start, RtVal size, int[] val)
	{
		for (int i = 0; i < val.Length; ++i)
		{
			val[i] = BitConverter.ToInt32(data, start);
			start += 4;
		}

		size.mSize = 4 * val.Length;
	}

	/// <summary>
	/// Each element goes through the cursor form, so mStart moves by 4 per element rather than once
	/// for the block.
	/// </summary>
	public static void Raw_SetBytes(byte[] data, SetBytesParam param, int[] val)
	{
		for (int i = 0; i < val.Length; ++i)
			val[i] = Raw_SetBytes_Int(data, param);
	}

	public static uint Raw_SetBytes_UInt(byte[] data, int start, RtVal size)
	{
		size.mSize = 4;
		return (BitConverter.ToUInt32(data, start));
	}

	public static uint Raw_SetBytes_UInt(byte[] data, SetBytesParam param)
	{
		uint ret = Raw_SetBytes_UInt(data, param.mStart, param.mRtVal);
		param.EndSetBytes();

		return ret;
	}

	public static void Raw_SetBytes(byte[] data, int start, RtVal size, uint[] val)
	{
		for (int i = 0; i < val.Length; ++i)
		{
			// Reads an Int32 and casts it, which in the default unchecked context keeps the same
			// 32 bits; for example, FF FF FF FF gives 4294967295.
			val[i] = (uint)BitConverter.ToInt32(data, start);
			start += 4;
		}

		size.mSize = 4 * val.Length;
	}

	public static void Raw_SetBytes(byte[] data, SetBytesParam param, uint[] val)
	{
		for (int i = 0; i < val.Length; ++i)
			val[i] = Raw_SetBytes_UInt(data, param);
	}

	public static short Raw_SetBytes_Short(byte[] data, int start, RtVal size)
	{
		size.mSize = 2;
		return (BitConverter.ToInt16(data, start));
	}

	public static short Raw_SetBytes_Short(byte[] data, SetBytesParam param)
	{
		short ret = Raw_SetBytes_Short(data, param.mStart, param.mRtVal);
		param.EndSetBytes();

		return ret;
	}

	public static void Raw_SetBytes(byte[] data, int start, RtVal size, short[] val)
	{
		for (int i = 0; i < val.Length; ++i)
		{
			val[i] = BitConverter.ToInt16(data, start);
			start += 2;
		}

		size.mSize = 2 * val.Length;
	}

	public static void Raw_SetBytes(byte[] data, SetBytesParam param, short[] val)
	{
		for (int i = 0; i < val.Length; ++i)
			val[i] = Raw_SetBytes_Short(data, param);
	}

	public static ushort Raw_SetBytes_UShort(byte[] data, int start, RtVal size)
	{
		size.mSize = 2;
		return (BitConverter.ToUInt16(data, start));
	}

	public static ushort Raw_SetBytes_UShort(byte[] data, SetBytesParam param)
	{
		ushort ret = Raw_SetBytes_UShort(data, param.mStart, param.mRtVal);
		param.EndSetBytes();

		return ret;
	}

	/// <summary>
	/// Two-byte reads step start by 2, so a three-element array sets mSize to 6.
	/// </summary>
	public static void Raw_SetBytes(byte[] data, int start, RtVal size, ushort[] val)
	{
		for (int i = 0; i < val.Length; ++i)
		{
			val[i] = BitConverter.ToUInt16(data, start);
			start += 2;
		}

		size.mSize = 2 * val.Length;
	}

	public static void Raw_SetBytes(byte[] data, SetBytesParam param, ushort[] val)
	{
		for (int i = 0; i < val.Length; ++i)
			val[i] = Raw_SetBytes_UShort(data, param);
	}

	public static float Raw_SetBytes_Float(byte[] data, int start, RtVal size)
	{
		size.mSize = 4;
		return (BitConverter.ToSingle(data, start));
	}

	public static float Raw_SetBytes_Float(byte[] data, SetBytesParam param)
	{
		float ret = Raw_SetBytes_Float(data, param.mStart, param.mRtVal);
		param.EndSetBytes();

		return ret;
	}

	public static void Raw_SetBytes(byte[] data, int start, RtVal size, float[] val)
	{
		for (int i = 0; i < val.Length; ++i)
		{
			val[i] = BitConverter.ToSingle(data, start);
			start += 4;
		}

		size.mSize = 4 * val.Length;
	}

	public static void Raw_SetBytes(byte[] data, SetBytesParam param, float[] val)
	{
		for (int i = 0; i < val.Length; ++i)
			val[i] = Raw_SetBytes_Float(data, param);
	}

	public static double Raw_SetBytes_Double(byte[] data, int start, RtVal size)
	{
		size.mSize = 8;
		return (BitConverter.ToDouble(data, start));
	}

	public static double Raw_SetBytes_Double(byte[] data, SetBytesParam param)
	{
		double ret = Raw_SetBytes_Double(data, param.mStart, param.mRtVal);
		param.EndSetBytes();

		return ret;
	}

	public static void Raw_SetBytes(byte[] data, int start, RtVal size, double[] val)
	{
		for (int i = 0; i < val.Length; ++i)
		{
			val[i] = BitConverter.ToDouble(data, start);
			start += 8;
		}

		size.mSize = 8 * val.Length;
	}

	public static void Raw_SetBytes(byte[] data, SetBytesParam param, double[] val)
	{
		for (int i = 0; i < val.Length; ++i)
			val[i] = Raw_SetBytes_Double(data, param);
	}

	/// <summary>
	/// Reads back the 2 bytes written by the char writers as a char.
	/// </summary>
	public static char Raw_SetBytes_Char(byte[] data, int start, RtVal size)
	{
		size.mSize = 2;
		return (BitConverter.ToChar(data, start));
	}

	public static char Raw_SetBytes_Char(byte[] data, SetBytesParam param)
	{
		char ret = Raw_SetBytes_Char(data, param.mStart, param.mRtVal);
		param.EndSetBytes();

		return ret;
	}

	public static void Raw_SetBytes(byte[] data, int start, RtVal size, char[] val)
	{
		for (int i = 0; i < val.Length; ++i)
		{
			val[i] = BitConverter.ToChar(data, start);
			start += 2;
		}

		size.mSize = 2 * val.Length;
	}

	public static void Raw_SetBytes(byte[] data, SetBytesParam param, char[] val)
	{
		for (int i = 0; i < val.Length; ++i)
			val[i] = Raw_SetBytes_Char(data, param);
	}

	/// <summary>
	/// The long is widened to double, so magnitudes above 2^53 are rounded; the long array
	/// overloads keep exact values.
	/// </summary>
	public static double Raw_SetBytes_Int64(byte[] data, int start, RtVal size)
	{
		size.mSize = 8;
		return (BitConverter.ToInt64(data, start));
	}

	public static double Raw_SetBytes_Int64(byte[] data, SetBytesParam param)
	{
		double ret = Raw_SetBytes_Int64(data, param.mStart, param.mRtVal);
		param.EndSetBytes();

		return ret;
	}

	public static void Raw_SetBytes(byte[] data, int start, RtVal size, long[] val)
	{
		for (int i = 0; i < val.Length; ++i)
		{
			val[i] = BitConverter.ToInt64(data, start);
			start += 8;
		}

		size.mSize = 8 * val.Length;
	}

	/// <summary>
	/// Unlike the per-element cursor readers, this reads the whole block through the start-based
	/// overload, which sets mRtVal.mSize to 8 * Length, and a single EndSetBytes then moves the
	/// cursor; for example, 3 longs move mStart by 24.
	/// </summary>
	public static void Raw_SetBytes(byte[] data, SetBytesParam param, long[] val)
	{
		Raw_SetBytes(data, param.mStart, param.mRtVal, val);
		param.EndSetBytes();
	}

	/// <summary>
	/// The value is converted to double, so values above 2^53 lose precision. The ulong array
	/// overload that takes start reads exactly.
	/// </summary>
	public static double Raw_SetBytes_UInt64(byte[] data, int start, RtVal size)
	{
		size.mSize = 8;
		return (BitConverter.ToUInt64(data, start));
	}

	public static double Raw_SetBytes_UInt64(byte[] data, SetBytesParam param)
	{
		double ret = Raw_SetBytes_UInt64(data, param.mStart, param.mRtVal);
		param.EndSetBytes();

		return ret;
	}

	public static void Raw_SetBytes(byte[] data, int start, RtVal size, ulong[] val)
	{
		for (int i = 0; i < val.Length; ++i)
		{
			val[i] = BitConverter.ToUInt64(data, start);
			start += 8;
		}

		size.mSize = 8 * val.Length;
	}

	/// <summary>
	/// Moves the cursor by the whole block in one step, as the long overload does: mStart advances
	/// by 8 * Length.
	/// </summary>
	public static void Raw_SetBytes(byte[] data, SetBytesParam param, ulong[] val)
	{
		Raw_SetBytes(data, param.mStart, param.mRtVal, val);
		param.EndSetBytes();
	}
}
