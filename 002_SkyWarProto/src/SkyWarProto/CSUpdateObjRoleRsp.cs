/*
 * Converts a list of ProRole entries to and from a binary buffer, preceded by its count iRolesRef
 * and with no other header field. The byte-array overloads wrap the array in a DrWriteBuf or
 * DrReadBuf, defer to the buffer overloads and report the size used. The first failing write or
 * read ends the call with its error code.
 */
using System;
using System.Collections.Generic; 

namespace SkyWarProto
{
	 [Serializable]
	public class CSUpdateObjRoleRsp : ProtoBase
	{
	    private enum VERSION {
	        BASEVERSION = 1,
	        CURRVERSION = 1, 
	    }

	    public CSUpdateObjRoleRsp()
	    {
	    }

	    /// <summary>
	    /// Pack writes this value, not astRoles.Count, and packs that many entries.
	    /// </summary>
	    public int iRolesRef;
	    public List<ProRole> astRoles = new List<ProRole>(0);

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
			// The clamp turns every cutVer into 1 here, since CURRVERSION is 1.
			if(cutVer == 0|| cutVer > (uint)VERSION.CURRVERSION)
			{
				cutVer = (uint)VERSION.CURRVERSION;
			}

		    retCode = dstBuf.WriteInt32(iRolesRef);
		    if(retCode != DrError.ErrorType.DR_NO_ERROR)
		    {
		        return retCode;
		    }

			for(int i = 0;i<iRolesRef;i++)
			{
		        retCode = astRoles[i].pack(dstBuf, cutVer);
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

		    retCode = srcBuf.ReadInt32(ref iRolesRef);
		    if(retCode != DrError.ErrorType.DR_NO_ERROR)
		    {
		        return retCode;
		    }

		    // Example: reading a count of 3 clears the list and appends three ProRole objects,
		    // which are unpacked one after another.
		    astRoles.Clear ();
		    for(int i = 0;i<iRolesRef;i++)
		    {
		        astRoles.Add(new ProRole());
		        retCode = astRoles[i].unpack(srcBuf, cutVer);
		        if(retCode != DrError.ErrorType.DR_NO_ERROR)
		        {
		            return retCode;
		        }
		    }
		    return retCode;
		}
	}
}
