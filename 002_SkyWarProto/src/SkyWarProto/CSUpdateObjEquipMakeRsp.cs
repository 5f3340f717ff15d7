/*
 * Reads and writes iUidRole and a list of ProEquipMake entries through DrWriteBuf and DrReadBuf.
 * Each byte-array overload builds its own buffer over the array, runs the matching buffer overload
 * and copies the buffer's used size into usedSize. Pack writes two Int32 values, iUidRole then
 * iEquipMakesRef, and follows them with that many nested entries. Unpack reads them back in the
 * same order.
 */
using System;
using System.Collections.Generic; 

namespace SkyWarProto
{
	 [Serializable]
	public class CSUpdateObjEquipMakeRsp : ProtoBase
	{
	    private enum VERSION {
	        BASEVERSION = 1,
	        CURRVERSION = 1, 
	    }

	    public CSUpdateObjEquipMakeRsp()
	    {
	    }

	    public int iUidRole;
	    /// <summary>
	    /// Drives both loops: pack emits this many entries from astEquipMakes, and unpack builds up
	    /// to this many from the stream.
	    /// </summary>
	    public int iEquipMakesRef;
	    public List<ProEquipMake> astEquipMakes = new List<ProEquipMake>(0);

	    public DrError.ErrorType construct()
		{
			DrError.ErrorType retCode = DrError.ErrorType.DR_NO_ERROR;
			return retCode;
		}

		public DrError.ErrorType pack(byte[] buffer, int size, ref int usedSize, uint cutVer = 0)
		{
			DrWriteBuf dstBuf = new DrWriteBuf(buffer, size);
			DrError.ErrorType retCode = pack(dstBuf, cutVer);
			// usedSize is assigned whatever retCode holds, so a failed pack still reports the
			// buffer's used size.
			usedSize = dstBuf.GetUsedSize();
			return retCode;
		}

		public DrError.ErrorType pack(DrWriteBuf dstBuf, uint cutVer = 0)
		{
			DrError.ErrorType retCode = DrError.ErrorType.DR_NO_ERROR;
			if(cutVer == 0|| cutVer > (uint)VERSION.CURRVERSION)
			{
				cutVer = (uint)VERSION.CURRVERSION;
			}

		    retCode = dstBuf.WriteInt32(iUidRole);
		    if(retCode != DrError.ErrorType.DR_NO_ERROR)
		    {
		        return retCode;
		    }
		    retCode = dstBuf.WriteInt32(iEquipMakesRef);
		    if(retCode != DrError.ErrorType.DR_NO_ERROR)
		    {
		        return retCode;
		    }

			// A zero or negative count writes no entries.
			for(int i = 0;i<iEquipMakesRef;i++)
			{
		        retCode = astEquipMakes[i].pack(dstBuf, cutVer);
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
		    retCode = srcBuf.ReadInt32(ref iEquipMakesRef);
		    if(retCode != DrError.ErrorType.DR_NO_ERROR)
		    {
		        return retCode;
		    }

		    // Clearing before the loop keeps entries from an earlier unpack out of the result.
		    astEquipMakes.Clear ();
		    for(int i = 0;i<iEquipMakesRef;i++)
		    {
		        astEquipMakes.Add(new ProEquipMake());
		        retCode = astEquipMakes[i].unpack(srcBuf, cutVer);
		        if(retCode != DrError.ErrorType.DR_NO_ERROR)
		        {
		            return retCode;
		        }
		    }
		    return retCode;
		}
	}
}
