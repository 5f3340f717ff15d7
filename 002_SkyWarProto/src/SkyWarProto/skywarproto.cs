/*
 * Three message types convert themselves to and from byte buffers through DrWriteBuf and
 * DrReadBuf. Each has a byte-array pack and unpack that wraps the array in a buffer, calls the
 * buffer overload, and reports how many bytes were used. A requested version of 0, or one above
 * the current version, is clamped to the current version. The two request types have no fields, so
 * packing them writes nothing and unpacking reads nothing. The heartbeat response carries a single
 * 32-bit value.
 */
using System;

namespace SkyWarProto {
[System.Serializable]
public class CSBusStart : ProtoBase {	/* CSBusStart  */

	/// <summary>
	/// BASEVERSION and CURRVERSION are both 1, so 1 is the only version this type knows.
	/// </summary>
	private enum VERSION {
		BASEVERSION = 1,
		CURRVERSION = 1,
	}
	/// <summary>
	/// Nothing needs setting up, so this just returns DR_NO_ERROR.
	/// </summary>
	public DrError.ErrorType construct() {
		DrError.ErrorType result = DrError.ErrorType.DR_NO_ERROR;
		return result;
	}

	/// <summary>
	/// usedSize is taken from the buffer even when packing fails, so it shows how far writing got.
	/// </summary>
	public DrError.ErrorType pack(Byte[] buffer, int size, ref int usedSize, UInt32 cutVer = 0) {
		DrWriteBuf dstBuf = new DrWriteBuf(buffer, size);
		DrError.ErrorType result = pack(dstBuf, cutVer);
		usedSize = dstBuf.GetUsedSize();
		return result;
	}

	public DrError.ErrorType pack(DrWriteBuf dstBuf, UInt32 cutVer = 0) {



		DrError.ErrorType result = DrError.ErrorType.DR_NO_ERROR;

		// For example, a cutVer of 0 or 5 becomes 1, while a cutVer of 1 stays 1. With no fields,
		// the clamped value is not read again.
		if (cutVer == 0 || cutVer > (UInt32)VERSION.CURRVERSION) {
			cutVer = (UInt32)VERSION.CURRVERSION;
		}


		return result;
	}


	/// <summary>
	/// usedSize here is the number of bytes consumed, and it is also set when unpacking fails.
	/// </summary>
	public DrError.ErrorType unpack(Byte[] buffer, int size, ref int usedSize, UInt32 cutVer = 0) {
		DrReadBuf srcBuf = new DrReadBuf(buffer, size);
		DrError.ErrorType result = unpack(srcBuf, cutVer);
		usedSize = srcBuf.GetUsedSize();
		return result;
	}

	public DrError.ErrorType unpack(DrReadBuf srcBuf, UInt32 cutVer = 0) {

		DrError.ErrorType result = DrError.ErrorType.DR_NO_ERROR;

		if (cutVer == 0 || cutVer > (UInt32)VERSION.CURRVERSION) {
			cutVer = (UInt32)VERSION.CURRVERSION;
		}


		return result;
	}
}

[System.Serializable]
public class CSHeartBeatReq : ProtoBase {	/* CSHeartBeatReq  */

	/// <summary>
	/// This type has the same version pair, so clamping in pack and unpack always ends at 1.
	/// </summary>
	private enum VERSION {
		BASEVERSION = 1,
		CURRVERSION = 1,
	}
	public DrError.ErrorType construct() {
		DrError.ErrorType result = DrError.ErrorType.DR_NO_ERROR;
		return result;
	}

	public DrError.ErrorType pack(Byte[] buffer, int size, ref int usedSize, UInt32 cutVer = 0) {
		DrWriteBuf dstBuf = new DrWriteBuf(buffer, size);
		DrError.ErrorType result = pack(dstBuf, cutVer);
		usedSize = dstBuf.GetUsedSize();
		return result;
	}

	public DrError.ErrorType pack(DrWriteBuf dstBuf, UInt32 cutVer = 0) {



		DrError.ErrorType result = DrError.ErrorType.DR_NO_ERROR;

		if (cutVer == 0 || cutVer > (UInt32)VERSION.CURRVERSION) {
			cutVer = (UInt32)VERSION.CURRVERSION;
		}


		return result;
	}


	public DrError.ErrorType unpack(Byte[] buffer, int size, ref int usedSize, UInt32 cutVer = 0) {
		DrReadBuf srcBuf = new DrReadBuf(buffer, size);
		DrError.ErrorType result = unpack(srcBuf, cutVer);
		usedSize = srcBuf.GetUsedSize();
		return result;
	}

	public DrError.ErrorType unpack(DrReadBuf srcBuf, UInt32 cutVer = 0) {

		DrError.ErrorType result = DrError.ErrorType.DR_NO_ERROR;

		if (cutVer == 0 || cutVer > (UInt32)VERSION.CURRVERSION) {
			cutVer = (UInt32)VERSION.CURRVERSION;
		}


		return result;
	}
}

[System.Serializable]
public class CSHeartBeatRsp : ProtoBase {	/* CSHeartBeatRsp  */

	/// <summary>
	/// The response has version 1 as well, and uitime is serialized for that version.
	/// </summary>
	private enum VERSION {
		BASEVERSION = 1,
		CURRVERSION = 1,
	}
	// 服务器时间
	public uint uitime;
	public DrError.ErrorType construct() {
		DrError.ErrorType result = DrError.ErrorType.DR_NO_ERROR;
		return result;
	}

	public DrError.ErrorType pack(Byte[] buffer, int size, ref int usedSize, UInt32 cutVer = 0) {
		DrWriteBuf dstBuf = new DrWriteBuf(buffer, size);
		DrError.ErrorType result = pack(dstBuf, cutVer);
		usedSize = dstBuf.GetUsedSize();
		return result;
	}

	public DrError.ErrorType pack(DrWriteBuf dstBuf, UInt32 cutVer = 0) {



		DrError.ErrorType result = DrError.ErrorType.DR_NO_ERROR;

		if (cutVer == 0 || cutVer > (UInt32)VERSION.CURRVERSION) {
			cutVer = (UInt32)VERSION.CURRVERSION;
		}

		// uitime is written as an unsigned 32-bit value. Its width and position must match the
		// ReadUInt32 call in unpack.
		result = dstBuf.WriteUInt32(uitime);
		if (result != DrError.ErrorType.DR_NO_ERROR) {
			return result;
		}
		return result;
	}


	public DrError.ErrorType unpack(Byte[] buffer, int size, ref int usedSize, UInt32 cutVer = 0) {
		DrReadBuf srcBuf = new DrReadBuf(buffer, size);
		DrError.ErrorType result = unpack(srcBuf, cutVer);
		usedSize = srcBuf.GetUsedSize();
		return result;
	}

	public DrError.ErrorType unpack(DrReadBuf srcBuf, UInt32 cutVer = 0) {

		DrError.ErrorType result = DrError.ErrorType.DR_NO_ERROR;

		if (cutVer == 0 || cutVer > (UInt32)VERSION.CURRVERSION) {
			cutVer = (UInt32)VERSION.CURRVERSION;
		}

		// If reading fails, the error is returned to the caller, and uitime may not hold a
		// complete value.
		result = srcBuf.ReadUInt32(ref uitime);
		if (result != DrError.ErrorType.DR_NO_ERROR) {
			return result;
		}
		return result;
	}
}
  // namespace
}
