/*
 * Converts iUidRole and a counted list of ProEquipMakeInfo records to and from a binary buffer.
 * The byte-array overloads wrap the array in a DrWriteBuf or DrReadBuf, call the buffer overloads
 * and report the bytes used through usedSize. The layout is iUidRole, then the count, then the
 * packed form of each listed element. Unpack reads in that same order, and both directions stop at
 * the first error code.
 */
using System;
using System.Collections.Generic; 

namespace SkyWarProto
{
	 [Serializable]
	public class CSUpdateObjEquipMakeInfoRsp : ProtoBase
	{
	    /// <summary>
	    /// CURRVERSION is the highest version these methods accept; a cutVer of 0 or above it is
	    /// replaced by it.
	    /// </summary>
	    private enum VERSION {
	        BASEVERSION = 1,
	        CURRVERSION = 1, 
	    }

	    public CSUpdateObjEquipMakeInfoRsp()
	    {
	    }

	    public int iUidRole;
	    /// <summary>
	    /// Count of entries written from astEquipMakeInfos, so pack needs the list to hold at least
	    /// this many.
	    /// </summary>
	    public int iEquipMakeInfosRef;
	    public List<ProEquipMakeInfo> astEquipMakeInfos = new List<ProEquipMakeInfo>(0);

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
			// With CURRVERSION at 1, a cutVer of 0 and a cutVer of 7 both become 1, and that value
			// is handed on to every element.
			if(cutVer == 0|| cutVer > (uint)VERSION.CURRVERSION)
			{
				cutVer = (uint)VERSION.CURRVERSION;
			}

		    retCode = dstBuf.WriteInt32(iUidRole);
		    if(retCode != DrError.ErrorType.DR_NO_ERROR)
		    {
		        return retCode;
		    }
		    retCode = dstBuf.WriteInt32(iEquipMakeInfosRef);
		    if(retCode != DrError.ErrorType.DR_NO_ERROR)
		    {
		        return retCode;
		    }

			for(int i = 0;i<iEquipMakeInfosRef;i++)
			{
		        retCode = astEquipMakeInfos[i].pack(dstBuf, cutVer);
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
		    retCode = srcBuf.ReadInt32(ref iEquipMakeInfosRef);
		    if(retCode != DrError.ErrorType.DR_NO_ERROR)
		    {
		        return retCode;
		    }

		    // On a mid-list error the list keeps the entries read so far plus the one that failed.
		    astEquipMakeInfos.Clear ();
		    for(int i = 0;i<iEquipMakeInfosRef;i++)
		    {
		        astEquipMakeInfos.Add(new ProEquipMakeInfo());
		        retCode = astEquipMakeInfos[i].unpack(srcBuf, cutVer);
		        if(retCode != DrError.ErrorType.DR_NO_ERROR)
		        {
		            return retCode;
		        }
		    }
		    return retCode;
		}
	}
}
