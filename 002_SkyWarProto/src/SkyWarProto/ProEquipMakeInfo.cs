/*
 * Serializes iUidEquipMakeInfo and the nested stProList through DrWriteBuf and DrReadBuf, writing
 * the integer first and the list second. CSUpdateObjEquipMakeInfoRsp packs and unpacks a list of
 * these. The byte-array overloads wrap the array, call the buffer overloads and hand back the used
 * size, and the first error code ends the call.
 */
using System;


namespace SkyWarProto
{
	 [Serializable]
	public class ProEquipMakeInfo : ProtoBase
	{
	    private enum VERSION {
	        BASEVERSION = 1,
	        CURRVERSION = 1, 
	    }

	    public ProEquipMakeInfo()
	    {
	    }

	    /// <summary>
	    /// Written as a plain Int32 ahead of stProList.
	    /// </summary>
	    public int iUidEquipMakeInfo;
	    public ProList stProList = new ProList();

	    public DrError.ErrorType construct()
		{
			DrError.ErrorType retCode = DrError.ErrorType.DR_NO_ERROR;
			return retCode;
		}

		public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrWriteBuf dstBuf = new DrWriteBuf(buffer, size);
			DrError.ErrorType retCode = pack(dstBuf, cutVer);
			usedSize = dstBuf.GetUsedSize();
			return retCode;
		}

		public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
		{
			DrError.ErrorType retCode = DrError.ErrorType.DR_NO_ERROR;
			// Values of 0 or above CURRVERSION become CURRVERSION; with it at 1, a cutVer of 3
			// becomes 1.
			if(cutVer == 0|| cutVer > (uint)VERSION.CURRVERSION)
			{
				cutVer = (uint)VERSION.CURRVERSION;
			}

		    retCode = dstBuf.WriteInt32(iUidEquipMakeInfo);
		    if(retCode != DrError.ErrorType.DR_NO_ERROR)
		    {
		        return retCode;
		    }
		    retCode = stProList.pack(dstBuf, cutVer);
		    if(retCode != DrError.ErrorType.DR_NO_ERROR)
		    {
		        return retCode;
		    }
		    return retCode;
		}

		public DrError.ErrorType unpack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrReadBuf srcBuf = new DrReadBuf(buffer,size);
			DrError.ErrorType retCode = unpack(srcBuf, cutVer);
			usedSize = srcBuf.GetUsedSize();
			return retCode;
		}

	    public DrError.ErrorType unpack(DrReadBuf srcBuf, uint cutVer = 0)
		{
			DrError.ErrorType retCode = DrError.ErrorType.DR_NO_ERROR;
			if(cutVer == 0|| cutVer > (uint)VERSION.CURRVERSION)
			{
				cutVer = (uint)VERSION.CURRVERSION;
			}

		    retCode = srcBuf.ReadInt32(ref iUidEquipMakeInfo);
		    if(retCode != DrError.ErrorType.DR_NO_ERROR)
		    {
		        return retCode;
		    }
		    // Unpack must read the list at the same point pack wrote it, right after the integer.
		    retCode = stProList.unpack(srcBuf, cutVer);
		    if(retCode != DrError.ErrorType.DR_NO_ERROR)
		    {
		        return retCode;
		    }
		    return retCode;
		}
	}
}
