/*
 * Serializes iUidRole, the count iMapBuildingsRef and that many ProMapBuilding entries into a
 * DrWriteBuf, and rebuilds them from a DrReadBuf in the same order. Nested entries serialize
 * themselves and receive the normalized cutVer. The byte-array overloads create the buffer over
 * the caller's array and size and report its used size afterwards. Every write or read is checked,
 * and the first non-success code is returned with the remaining fields left untouched.
 */
using System;
using System.Collections.Generic; 

namespace SkyWarProto
{
	 [Serializable]
	public class CSUpdateObjMapBuildingRsp : ProtoBase
	{
	    private enum VERSION {
	        BASEVERSION = 1,
	        CURRVERSION = 1, 
	    }

	    public CSUpdateObjMapBuildingRsp()
	    {
	    }

	    public int iUidRole;
	    /// <summary>
	    /// Written before the entries so a reader knows how many ProMapBuilding records follow.
	    /// </summary>
	    public int iMapBuildingsRef;
	    public List<ProMapBuilding> astMapBuildings = new List<ProMapBuilding>(0);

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
			// A cutVer of 0 means the current version, and so does any value above CURRVERSION.
			if(cutVer == 0|| cutVer > (uint)VERSION.CURRVERSION)
			{
				cutVer = (uint)VERSION.CURRVERSION;
			}

		    retCode = dstBuf.WriteInt32(iUidRole);
		    if(retCode != DrError.ErrorType.DR_NO_ERROR)
		    {
		        return retCode;
		    }
		    retCode = dstBuf.WriteInt32(iMapBuildingsRef);
		    if(retCode != DrError.ErrorType.DR_NO_ERROR)
		    {
		        return retCode;
		    }

			for(int i = 0;i<iMapBuildingsRef;i++)
			{
		        retCode = astMapBuildings[i].pack(dstBuf, cutVer);
		        // An error from one entry ends the loop, so later entries are not written.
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
		    retCode = srcBuf.ReadInt32(ref iMapBuildingsRef);
		    if(retCode != DrError.ErrorType.DR_NO_ERROR)
		    {
		        return retCode;
		    }

		    // A count read as 0 leaves the list empty.
		    astMapBuildings.Clear ();
		    for(int i = 0;i<iMapBuildingsRef;i++)
		    {
		        astMapBuildings.Add(new ProMapBuilding());
		        retCode = astMapBuildings[i].unpack(srcBuf, cutVer);
		        if(retCode != DrError.ErrorType.DR_NO_ERROR)
		        {
		            return retCode;
		        }
		    }
		    return retCode;
		}
	}
}
