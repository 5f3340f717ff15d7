/*
 * Packs and unpacks iUidRole plus a counted list of ProTroopsInfo records. The buffer-based
 * overloads do the work, writing or reading iUidRole, then iTroopsListRef, then the first
 * iTroopsListRef records in list order. The byte-array overloads put a DrWriteBuf or DrReadBuf
 * around the array and copy its used size into usedSize. Records receive the normalized cutVer,
 * and any non-success code from a write, a read or a record is returned at once.
 */
using System;
using System.Collections.Generic; 

namespace SkyWarProto
{
	 [Serializable]
	public class CSUpdateObjTroopsInfoRsp : ProtoBase
	{
	    private enum VERSION {
	        BASEVERSION = 1,
	        CURRVERSION = 1, 
	    }

	    public CSUpdateObjTroopsInfoRsp()
	    {
	    }

	    public int iUidRole;
	    /// <summary>
	    /// Both directions depend on this count; pack reads astTroopsList[0] through
	    /// astTroopsList[iTroopsListRef - 1].
	    /// </summary>
	    public int iTroopsListRef;
	    public List<ProTroopsInfo> astTroopsList = new List<ProTroopsInfo>(0);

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
			// Whether cutVer arrives as 0 or as 2, it is lowered to CURRVERSION, which is 1.
			if(cutVer == 0|| cutVer > (uint)VERSION.CURRVERSION)
			{
				cutVer = (uint)VERSION.CURRVERSION;
			}

		    retCode = dstBuf.WriteInt32(iUidRole);
		    if(retCode != DrError.ErrorType.DR_NO_ERROR)
		    {
		        return retCode;
		    }
		    retCode = dstBuf.WriteInt32(iTroopsListRef);
		    if(retCode != DrError.ErrorType.DR_NO_ERROR)
		    {
		        return retCode;
		    }

			for(int i = 0;i<iTroopsListRef;i++)
			{
		        retCode = astTroopsList[i].pack(dstBuf, cutVer);
		        if (retCode != DrError.ErrorType.DR_NO_ERROR)
		        {
		            return retCode;
		        }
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

		    retCode = srcBuf.ReadInt32(ref iUidRole);
		    if(retCode != DrError.ErrorType.DR_NO_ERROR)
		    {
		        return retCode;
		    }
		    retCode = srcBuf.ReadInt32(ref iTroopsListRef);
		    if(retCode != DrError.ErrorType.DR_NO_ERROR)
		    {
		        return retCode;
		    }

		    // After a failure at index 2 of a count of 4, the list holds three entries, and the
		    // last one is the entry whose unpack failed.
		    astTroopsList.Clear ();
		    for(int i = 0;i<iTroopsListRef;i++)
		    {
		        astTroopsList.Add(new ProTroopsInfo());
		        retCode = astTroopsList[i].unpack(srcBuf, cutVer);
		        if(retCode != DrError.ErrorType.DR_NO_ERROR)
		        {
		            return retCode;
		        }
		    }
		    return retCode;
		}
	}
}
