/*
 * Moves iUidRole and a list of ProHeroInfo records between objects and a byte stream. Packing
 * writes iUidRole, then iHeroListRef, then calls pack on the first iHeroListRef list entries.
 * Unpacking reads the two integers, empties astHeroList and appends a new ProHeroInfo for every
 * entry it reads. The byte-array overloads wrap a raw array and return the consumed length, and
 * any error stops work at once and is passed back unchanged.
 */
using System;
using System.Collections.Generic; 

namespace SkyWarProto
{
	 [Serializable]
	public class CSUpdateObjHeroInfoRsp : ProtoBase
	{
	    private enum VERSION {
	        BASEVERSION = 1,
	        CURRVERSION = 1, 
	    }

	    public CSUpdateObjHeroInfoRsp()
	    {
	    }

	    public int iUidRole;
	    /// <summary>
	    /// Must not exceed astHeroList.Count when packing, because the loop indexes the list
	    /// directly.
	    /// </summary>
	    public int iHeroListRef;
	    public List<ProHeroInfo> astHeroList = new List<ProHeroInfo>(0);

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
			// Any cutVer other than 1 is forced to CURRVERSION, which is also 1.
			if(cutVer == 0|| cutVer > (uint)VERSION.CURRVERSION)
			{
				cutVer = (uint)VERSION.CURRVERSION;
			}

		    retCode = dstBuf.WriteInt32(iUidRole);
		    if(retCode != DrError.ErrorType.DR_NO_ERROR)
		    {
		        return retCode;
		    }
		    retCode = dstBuf.WriteInt32(iHeroListRef);
		    if(retCode != DrError.ErrorType.DR_NO_ERROR)
		    {
		        return retCode;
		    }

			for(int i = 0;i<iHeroListRef;i++)
			{
		        retCode = astHeroList[i].pack(dstBuf, cutVer);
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
		    retCode = srcBuf.ReadInt32(ref iHeroListRef);
		    if(retCode != DrError.ErrorType.DR_NO_ERROR)
		    {
		        return retCode;
		    }

		    astHeroList.Clear ();
		    for(int i = 0;i<iHeroListRef;i++)
		    {
		        // The new element is added before its unpack call so that index i exists for that
		        // call.
		        astHeroList.Add(new ProHeroInfo());
		        retCode = astHeroList[i].unpack(srcBuf, cutVer);
		        if(retCode != DrError.ErrorType.DR_NO_ERROR)
		        {
		            return retCode;
		        }
		    }
		    return retCode;
		}
	}
}
