/*
 * Converts a family of small request and reply messages, each a ProtoBase, to and from bytes.
 * Every class follows one shape. construct reports success without changing fields. The byte-array
 * pack and unpack wrap the caller's buffer in DrWriteBuf or DrReadBuf and delegate to the
 * buffer-object overloads. Those overloads write or read the fields in a fixed order and stop at
 * the first result other than DR_NO_ERROR. cutVer is normalized first and then passed unchanged to
 * nested BMPoint and BMCityBase calls. Unpack reads values back in the sequence pack writes them,
 * so the two lists in each class must stay in step.
 */
using System;

namespace SkyWarProto
{
    #region mcs.bigmap.getcityinfo

    /// <summary>
    /// Request whose only payload is the Int32 iNull, written by pack and read back by unpack.
    /// </summary>
    [Serializable]
    public class CSBMGetCityInfoReq : ProtoBase
    {
        /// <summary>
        /// Serialized exactly as held; nothing in this class sets or checks its value.
        /// </summary>
        public int iNull;

        public CSBMGetCityInfoReq() { }

        public DrError.ErrorType construct()
        {
            DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;
            return iRet;
        }

        /// <summary>
        /// Limits writing to the first size bytes of buffer. usedSize receives the byte count
        /// reported by the DrWriteBuf whether or not packing succeeded.
        /// </summary>
        public DrError.ErrorType pack(
            byte[] buffer
            , int size /*  dstBuf.Length is must >= size ,inButrelyBuf can less than size  */
            , ref int usedSize
            , uint cutVer = 0
        )
        {
            DrWriteBuf dstBuf = new DrWriteBuf(buffer, size);
            DrError.ErrorType iRet = this.pack(dstBuf, cutVer);
            usedSize = dstBuf.GetUsedSize();
            return iRet;
        }

        public DrError.ErrorType pack(
            DrWriteBuf dstBuf
            , uint cutVer = 0
        )
        {
            DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;

            // Any cutVer of 0, or one above CURRVERSION, becomes CURRVERSION. With CURRVERSION at
            // 1, inputs 0, 1 and 9 all leave this block as 1.
            if (cutVer == 0 || cutVer > (uint)VERSION.CURRVERSION) // all add
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }

            //+1
            iRet = dstBuf.WriteInt32(this.iNull);
            // Returning the write's error code unchanged lets callers tell which layer failed.
            // Without this check, a later write would run on a failed buffer.
            if (iRet != DrError.ErrorType.DR_NO_ERROR)
            {
                return iRet;
            }
            return iRet;
        }

        /// <summary>
        /// Reads from the first size bytes of buffer. usedSize is filled from the DrReadBuf
        /// afterwards, so it shows how far reading got even on failure.
        /// </summary>
        public DrError.ErrorType unpack(
            byte[] buffer
            , int size
            , ref int usedSize
            , uint cutVer = 0
        )
        {
            DrReadBuf srcBuf = new DrReadBuf(buffer, size);
            DrError.ErrorType iRet = this.unpack(srcBuf, cutVer);
            usedSize = srcBuf.GetUsedSize();
            return iRet;
        }

        public DrError.ErrorType unpack(
            DrReadBuf srcBuf
            , uint cutVer = 0
        )
        {
            DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;

            if (cutVer == 0 || cutVer > (uint)VERSION.CURRVERSION) // all add
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }

            // Overwrites iNull in place from the buffer at the position where pack put it.
            iRet = srcBuf.ReadInt32(ref this.iNull);
            if (iRet != DrError.ErrorType.DR_NO_ERROR)
            {
                return iRet;
            }
            return iRet;
        }

        /// <summary>
        /// Both members are 1, so the cutVer clamp in this class always yields 1.
        /// </summary>
        private enum VERSION
        {
            BASEVERSION = 1,
            CURRVERSION = 1,
        }

    } // end class CSBMGetCityInfoReq

    /// <summary>
    /// Reply carrying one BMCityBase. Both pack and unpack pass the same buffer and the normalized
    /// cutVer straight to that object.
    /// </summary>
    [Serializable]
    public class CSBMGetCityInfoRsp : ProtoBase
    {
        /// <summary>
        /// Created with the message, so pack and unpack can call into it without a null check.
        /// Unpack fills this same instance rather than replacing it.
        /// </summary>
        public BMCityBase stCityBase = new BMCityBase();

        public CSBMGetCityInfoRsp() { }

        public DrError.ErrorType construct()
        {
            DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;
            return iRet;
        }

        public DrError.ErrorType pack(
            byte[] buffer
            , int size /*  dstBuf.Length is must >= size ,inButrelyBuf can less than size  */
            , ref int usedSize
            , uint cutVer = 0
        )
        {
            // Same wrapper pattern. usedSize covers every byte BMCityBase wrote into dstBuf, since
            // the nested pack shares this buffer.
            DrWriteBuf dstBuf = new DrWriteBuf(buffer, size);
            DrError.ErrorType iRet = this.pack(dstBuf, cutVer);
            usedSize = dstBuf.GetUsedSize();
            return iRet;
        }

        public DrError.ErrorType pack(
            DrWriteBuf dstBuf
            , uint cutVer = 0
        )
        {
            DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;

            if (cutVer == 0 || cutVer > (uint)VERSION.CURRVERSION) // all add
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }

            //+1
            iRet = this.stCityBase.pack(dstBuf, cutVer);
            // An error from inside BMCityBase comes back unchanged, so the caller sees the nested
            // code rather than a generic one.
            if (iRet != DrError.ErrorType.DR_NO_ERROR)
            {
                return iRet;
            }
            return iRet;
        }

        public DrError.ErrorType unpack(
            byte[] buffer
            , int size
            , ref int usedSize
            , uint cutVer = 0
        )
        {
            DrReadBuf srcBuf = new DrReadBuf(buffer, size);
            DrError.ErrorType iRet = this.unpack(srcBuf, cutVer);
            usedSize = srcBuf.GetUsedSize();
            return iRet;
        }

        public DrError.ErrorType unpack(
            DrReadBuf srcBuf
            , uint cutVer = 0
        )
        {
            DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;

            if (cutVer == 0 || cutVer > (uint)VERSION.CURRVERSION) // all add
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }

            // Fills the existing stCityBase from srcBuf with the same cutVer that pack would use.
            // If this fails, the object may be partly overwritten.
            iRet = this.stCityBase.unpack(srcBuf, cutVer);
            if (iRet != DrError.ErrorType.DR_NO_ERROR)
            {
                return iRet;
            }
            return iRet;
        }

        private enum VERSION
        {
            BASEVERSION = 1,
            CURRVERSION = 1,
        }

    } // end class CSBMGetCityInfoRsp
    #endregion

    #region mcs.bigmap.getsnapshot

    /// <summary>
    /// Message made of two Int32 identifiers, a BMPoint and two UInt32 time values. The field order
    /// on the wire is set by pack and unpack, not by declaration order.
    /// </summary>
    [Serializable]
    public class CSGetCitySnapshotNS2C : ProtoBase
    {
        //保证唯一性
        public int iBMUidCity;
        //玩家在大地图所在的服，防止uid重了
        public int iBMServerID;
        //开始时间，已经与服务器同步
        public uint uiBMSnapShotABStartTime;
        //生命期
        public uint uiBMSnapShotABTime;
        /// <summary>
        /// Declared last, but serialized third, between iBMServerID and uiBMSnapShotABStartTime.
        /// Moving it in either pack or unpack alone would shift every later value.
        /// </summary>
        public BMPoint stBMSnapShotCityPoint = new BMPoint();

        public CSGetCitySnapshotNS2C() { }

        public DrError.ErrorType construct()
        {
            DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;
            return iRet;
        }

        /// <summary>
        /// Packs into the first size bytes of buffer. usedSize then includes the bytes taken by the
        /// nested point as well as the four scalar fields.
        /// </summary>
        public DrError.ErrorType pack(
            byte[] buffer
            , int size /*  dstBuf.Length is must >= size ,inButrelyBuf can less than size  */
            , ref int usedSize
            , uint cutVer = 0
        )
        {
            DrWriteBuf dstBuf = new DrWriteBuf(buffer, size);
            DrError.ErrorType iRet = this.pack(dstBuf, cutVer);
            usedSize = dstBuf.GetUsedSize();
            return iRet;
        }

        /// <summary>
        /// Writes iBMUidCity, iBMServerID, the point, the start time and then the lifetime, in that
        /// order. On the first failure it returns at once, and fields already written stay in the
        /// buffer.
        /// </summary>
        public DrError.ErrorType pack(
            DrWriteBuf dstBuf
            , uint cutVer = 0
        )
        {
            DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;

            // Clamped so stBMSnapShotCityPoint.pack receives a cutVer no higher than this class's
            // CURRVERSION. An input of 0 becomes 1.
            if (cutVer == 0 || cutVer > (uint)VERSION.CURRVERSION) // all add
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }

            //+1
            iRet = dstBuf.WriteInt32(this.iBMUidCity);
            if (iRet != DrError.ErrorType.DR_NO_ERROR)
            {
                return iRet;
            }
            //+1
            iRet = dstBuf.WriteInt32(this.iBMServerID);
            if (iRet != DrError.ErrorType.DR_NO_ERROR)
            {
                return iRet;
            }
            //+5
            iRet = this.stBMSnapShotCityPoint.pack(dstBuf, cutVer);
            // A failure inside BMPoint.pack stops before either time value is written.
            if (iRet != DrError.ErrorType.DR_NO_ERROR)
            {
                return iRet;
            }
            //+1
            iRet = dstBuf.WriteUInt32(this.uiBMSnapShotABStartTime);
            if (iRet != DrError.ErrorType.DR_NO_ERROR)
            {
                return iRet;
            }
            //+1
            iRet = dstBuf.WriteUInt32(this.uiBMSnapShotABTime);
            if (iRet != DrError.ErrorType.DR_NO_ERROR)
            {
                return iRet;
            }
            return iRet;
        }

        public DrError.ErrorType unpack(
            byte[] buffer
            , int size
            , ref int usedSize
            , uint cutVer = 0
        )
        {
            DrReadBuf srcBuf = new DrReadBuf(buffer, size);
            DrError.ErrorType iRet = this.unpack(srcBuf, cutVer);
            usedSize = srcBuf.GetUsedSize();
            return iRet;
        }

        /// <summary>
        /// Reads the fields in the same sequence pack wrote them. If one read fails, the fields
        /// after it keep the values they held before the call.
        /// </summary>
        public DrError.ErrorType unpack(
            DrReadBuf srcBuf
            , uint cutVer = 0
        )
        {
            DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;

            if (cutVer == 0 || cutVer > (uint)VERSION.CURRVERSION) // all add
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }

            iRet = srcBuf.ReadInt32(ref this.iBMUidCity);
            if (iRet != DrError.ErrorType.DR_NO_ERROR)
            {
                return iRet;
            }
            iRet = srcBuf.ReadInt32(ref this.iBMServerID);
            if (iRet != DrError.ErrorType.DR_NO_ERROR)
            {
                return iRet;
            }
            // The point is read between the server id and the start time, matching pack. Reading
            // it later would take time bytes as coordinates.
            iRet = this.stBMSnapShotCityPoint.unpack(srcBuf, cutVer);
            if (iRet != DrError.ErrorType.DR_NO_ERROR)
            {
                return iRet;
            }
            // Both time values are read as unsigned, matching WriteUInt32 in pack. Reading them as
            // Int32 would turn values of 2147483648 and above negative.
            iRet = srcBuf.ReadUInt32(ref this.uiBMSnapShotABStartTime);
            if (iRet != DrError.ErrorType.DR_NO_ERROR)
            {
                return iRet;
            }
            iRet = srcBuf.ReadUInt32(ref this.uiBMSnapShotABTime);
            if (iRet != DrError.ErrorType.DR_NO_ERROR)
            {
                return iRet;
            }
            return iRet;
        }

        private enum VERSION
        {
            BASEVERSION = 1,
            CURRVERSION = 1,
        }

    } // end class CSGetCitySnapshotNS2C
    #endregion
 
    #region mcs.bigmap.enter

    /// <summary>
    /// Client-to-server message with an Int32 flag followed by a BMPoint.
    /// </summary>
    [Serializable]
    public class CSEnterBigMapNC2S : ProtoBase
    {
        /// <summary>
        /// Written as a plain Int32; nothing here limits it to particular values.
        /// </summary>
        public int iBEnter;
        /// <summary>
        /// Constructed with the message, so pack and unpack can use it directly. Unpack fills this
        /// instance in place.
        /// </summary>
        public BMPoint stPoint = new BMPoint();

        public CSEnterBigMapNC2S() { }

        public DrError.ErrorType construct()
        {
            DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;
            return iRet;
        }

        public DrError.ErrorType pack(
            byte[] buffer
            , int size /*  dstBuf.Length is must >= size ,inButrelyBuf can less than size  */
            , ref int usedSize
            , uint cutVer = 0
        )
        {
            DrWriteBuf dstBuf = new DrWriteBuf(buffer, size);
            DrError.ErrorType iRet = this.pack(dstBuf, cutVer);
            usedSize = dstBuf.GetUsedSize();
            return iRet;
        }

        /// <summary>
        /// Writes iBEnter first and then the point. The point's pack receives the clamped cutVer so
        /// nested data follows the same version.
        /// </summary>
        public DrError.ErrorType pack(
            DrWriteBuf dstBuf
            , uint cutVer = 0
        )
        {
            DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;

            if (cutVer == 0 || cutVer > (uint)VERSION.CURRVERSION) // all add
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }

            //+1
            iRet = dstBuf.WriteInt32(this.iBEnter);
            if (iRet != DrError.ErrorType.DR_NO_ERROR)
            {
                return iRet;
            }
            //+5
            iRet = this.stPoint.pack(dstBuf, cutVer);
            if (iRet != DrError.ErrorType.DR_NO_ERROR)
            {
                return iRet;
            }
            return iRet;
        }

        public DrError.ErrorType unpack(
            byte[] buffer
            , int size
            , ref int usedSize
            , uint cutVer = 0
        )
        {
            DrReadBuf srcBuf = new DrReadBuf(buffer, size);
            DrError.ErrorType iRet = this.unpack(srcBuf, cutVer);
            usedSize = srcBuf.GetUsedSize();
            return iRet;
        }

        public DrError.ErrorType unpack(
            DrReadBuf srcBuf
            , uint cutVer = 0
        )
        {
            DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;

            if (cutVer == 0 || cutVer > (uint)VERSION.CURRVERSION) // all add
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }

            // iBEnter is read before the point, matching pack. Swapping the two would misread
            // both.
            iRet = srcBuf.ReadInt32(ref this.iBEnter);
            if (iRet != DrError.ErrorType.DR_NO_ERROR)
            {
                return iRet;
            }
            iRet = this.stPoint.unpack(srcBuf, cutVer);
            if (iRet != DrError.ErrorType.DR_NO_ERROR)
            {
                return iRet;
            }
            return iRet;
        }

        private enum VERSION
        {
            BASEVERSION = 1,
            CURRVERSION = 1,
        }

    } // end class CSEnterBigMapNC2S
    #endregion

    #region mcs.bigmap.changeheadid

    /// <summary>
    /// Client-to-server message whose only payload is the signed Int32 iHeadID.
    /// </summary>
    [Serializable]
    public class CSBMChangeHeadIdNC2S : ProtoBase
    {
        //0默认头像，int的最高位为1表示是用户上传图片的头像，用户自己维护的图片地址映射表，低31位表示地址
        public int iHeadID;

        /// <summary>
        /// A new instance starts with iHeadID at 0, and construct leaves it there.
        /// </summary>
        public CSBMChangeHeadIdNC2S() { }

        public DrError.ErrorType construct()
        {
            DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;
            return iRet;
        }

        public DrError.ErrorType pack(
            byte[] buffer
            , int size /*  dstBuf.Length is must >= size ,inButrelyBuf can less than size  */
            , ref int usedSize
            , uint cutVer = 0
        )
        {
            DrWriteBuf dstBuf = new DrWriteBuf(buffer, size);
            DrError.ErrorType iRet = this.pack(dstBuf, cutVer);
            usedSize = dstBuf.GetUsedSize();
            return iRet;
        }

        /// <summary>
        /// Writes iHeadID as one signed Int32. A value with the top bit set and low bits 5 is
        /// stored here as -2147483643, and goes out as is.
        /// </summary>
        public DrError.ErrorType pack(
            DrWriteBuf dstBuf
            , uint cutVer = 0
        )
        {
            DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;

            if (cutVer == 0 || cutVer > (uint)VERSION.CURRVERSION) // all add
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }

            //+1
            iRet = dstBuf.WriteInt32(this.iHeadID);
            if (iRet != DrError.ErrorType.DR_NO_ERROR)
            {
                return iRet;
            }
            return iRet;
        }

        public DrError.ErrorType unpack(
            byte[] buffer
            , int size
            , ref int usedSize
            , uint cutVer = 0
        )
        {
            DrReadBuf srcBuf = new DrReadBuf(buffer, size);
            DrError.ErrorType iRet = this.unpack(srcBuf, cutVer);
            usedSize = srcBuf.GetUsedSize();
            return iRet;
        }

        public DrError.ErrorType unpack(
            DrReadBuf srcBuf
            , uint cutVer = 0
        )
        {
            DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;

            if (cutVer == 0 || cutVer > (uint)VERSION.CURRVERSION) // all add
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }

            // Reads iHeadID back as signed, so a value with the top bit set arrives negative. To
            // get the low 31 bits, mask them off rather than compare the number.
            iRet = srcBuf.ReadInt32(ref this.iHeadID);
            if (iRet != DrError.ErrorType.DR_NO_ERROR)
            {
                return iRet;
            }
            return iRet;
        }

        private enum VERSION
        {
            BASEVERSION = 1,
            CURRVERSION = 1,
        }

    } // end class CSBMChangeHeadIdNC2S
    #endregion

    #region mcs.bigmap.movecity

    /// <summary>
    /// Client-to-server message whose only payload is one BMPoint.
    /// </summary>
    [Serializable]
    public class CSBMMoveCityNC2S : ProtoBase
    {
        /// <summary>
        /// All of this message's bytes come from BMPoint.pack; this class writes nothing of its
        /// own.
        /// </summary>
        public BMPoint stPoint = new BMPoint();

        public CSBMMoveCityNC2S() { }

        public DrError.ErrorType construct()
        {
            DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;
            return iRet;
        }

        public DrError.ErrorType pack(
            byte[] buffer
            , int size /*  dstBuf.Length is must >= size ,inButrelyBuf can less than size  */
            , ref int usedSize
            , uint cutVer = 0
        )
        {
            // usedSize after this call equals the bytes BMPoint.pack consumed, because no other
            // field is written.
            DrWriteBuf dstBuf = new DrWriteBuf(buffer, size);
            DrError.ErrorType iRet = this.pack(dstBuf, cutVer);
            usedSize = dstBuf.GetUsedSize();
            return iRet;
        }

        public DrError.ErrorType pack(
            DrWriteBuf dstBuf
            , uint cutVer = 0
        )
        {
            DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;

            if (cutVer == 0 || cutVer > (uint)VERSION.CURRVERSION) // all add
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }

            //+5
            iRet = this.stPoint.pack(dstBuf, cutVer);
            if (iRet != DrError.ErrorType.DR_NO_ERROR)
            {
                return iRet;
            }
            return iRet;
        }

        public DrError.ErrorType unpack(
            byte[] buffer
            , int size
            , ref int usedSize
            , uint cutVer = 0
        )
        {
            DrReadBuf srcBuf = new DrReadBuf(buffer, size);
            DrError.ErrorType iRet = this.unpack(srcBuf, cutVer);
            usedSize = srcBuf.GetUsedSize();
            return iRet;
        }

        public DrError.ErrorType unpack(
            DrReadBuf srcBuf
            , uint cutVer = 0
        )
        {
            DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;

            if (cutVer == 0 || cutVer > (uint)VERSION.CURRVERSION) // all add
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }

            // Fills stPoint in place. On failure the error from BMPoint.unpack is returned
            // unchanged.
            iRet = this.stPoint.unpack(srcBuf, cutVer);
            if (iRet != DrError.ErrorType.DR_NO_ERROR)
            {
                return iRet;
            }
            return iRet;
        }

        private enum VERSION
        {
            BASEVERSION = 1,
            CURRVERSION = 1,
        }

    } // end class CSBMMoveCityNC2S

    /// <summary>
    /// Server-to-client reply holding an Int32 cause, a BMPoint, a UInt32 time and an Int32 count,
    /// serialized in that order.
    /// </summary>
    [Serializable]
    public class CSBMMoveCityNS2C : ProtoBase
    {
        /// <summary>
        /// Serialized first as a plain Int32. Nothing in this class checks which values are
        /// allowed.
        /// </summary>
        public int iEMoveCityCause;
        public BMPoint stPoint = new BMPoint();
        /// <summary>
        /// Unsigned on the wire, so values of 2147483648 and above survive the trip unchanged.
        /// </summary>
        public uint uiTimeLastMoveCity;
        public int iMoveCityCount;

        public CSBMMoveCityNS2C() { }

        public DrError.ErrorType construct()
        {
            DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;
            return iRet;
        }

        public DrError.ErrorType pack(
            byte[] buffer
            , int size /*  dstBuf.Length is must >= size ,inButrelyBuf can less than size  */
            , ref int usedSize
            , uint cutVer = 0
        )
        {
            DrWriteBuf dstBuf = new DrWriteBuf(buffer, size);
            DrError.ErrorType iRet = this.pack(dstBuf, cutVer);
            usedSize = dstBuf.GetUsedSize();
            return iRet;
        }

        /// <summary>
        /// Writes iEMoveCityCause, stPoint, uiTimeLastMoveCity and then iMoveCityCount. It stops at
        /// the first error, so a short buffer can leave only the leading fields written.
        /// </summary>
        public DrError.ErrorType pack(
            DrWriteBuf dstBuf
            , uint cutVer = 0
        )
        {
            DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;

            // As elsewhere, a cutVer of 0 or above 1 becomes 1 before it reaches stPoint.pack.
            if (cutVer == 0 || cutVer > (uint)VERSION.CURRVERSION) // all add
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }

            //+1
            iRet = dstBuf.WriteInt32(this.iEMoveCityCause);
            if (iRet != DrError.ErrorType.DR_NO_ERROR)
            {
                return iRet;
            }
            //+5
            iRet = this.stPoint.pack(dstBuf, cutVer);
            if (iRet != DrError.ErrorType.DR_NO_ERROR)
            {
                return iRet;
            }
            //+1
            iRet = dstBuf.WriteUInt32(this.uiTimeLastMoveCity);
            if (iRet != DrError.ErrorType.DR_NO_ERROR)
            {
                return iRet;
            }
            //+1
            iRet = dstBuf.WriteInt32(this.iMoveCityCount);
            if (iRet != DrError.ErrorType.DR_NO_ERROR)
            {
                return iRet;
            }
            return iRet;
        }

        public DrError.ErrorType unpack(
            byte[] buffer
            , int size
            , ref int usedSize
            , uint cutVer = 0
        )
        {
            DrReadBuf srcBuf = new DrReadBuf(buffer, size);
            DrError.ErrorType iRet = this.unpack(srcBuf, cutVer);
            usedSize = srcBuf.GetUsedSize();
            return iRet;
        }

        /// <summary>
        /// Reads in the order pack wrote. A read error leaves the remaining fields with their
        /// earlier values.
        /// </summary>
        public DrError.ErrorType unpack(
            DrReadBuf srcBuf
            , uint cutVer = 0
        )
        {
            DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;

            if (cutVer == 0 || cutVer > (uint)VERSION.CURRVERSION) // all add
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }

            iRet = srcBuf.ReadInt32(ref this.iEMoveCityCause);
            if (iRet != DrError.ErrorType.DR_NO_ERROR)
            {
                return iRet;
            }
            iRet = this.stPoint.unpack(srcBuf, cutVer);
            if (iRet != DrError.ErrorType.DR_NO_ERROR)
            {
                return iRet;
            }
            // The time is read as UInt32 after the point and before the count, matching the writes
            // in pack.
            iRet = srcBuf.ReadUInt32(ref this.uiTimeLastMoveCity);
            if (iRet != DrError.ErrorType.DR_NO_ERROR)
            {
                return iRet;
            }
            iRet = srcBuf.ReadInt32(ref this.iMoveCityCount);
            if (iRet != DrError.ErrorType.DR_NO_ERROR)
            {
                return iRet;
            }
            return iRet;
        }

        private enum VERSION
        {
            BASEVERSION = 1,
            CURRVERSION = 1,
        }

    } // end class CSBMMoveCityNS2C
    #endregion

    #region mcs.bigmap.look

    /// <summary>
    /// Client-to-server message made of two BMPoint values, stPointLB then stPointRT.
    /// </summary>
    [Serializable]
    public class CSBMLookNC2S : ProtoBase
    {
        /// <summary>
        /// Always packed and unpacked before stPointRT. pack writes both points as given, without
        /// comparing them.
        /// </summary>
        public BMPoint stPointLB = new BMPoint();
        public BMPoint stPointRT = new BMPoint();

        public CSBMLookNC2S() { }

        public DrError.ErrorType construct()
        {
            DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;
            return iRet;
        }

        public DrError.ErrorType pack(
            byte[] buffer
            , int size /*  dstBuf.Length is must >= size ,inButrelyBuf can less than size  */
            , ref int usedSize
            , uint cutVer = 0
        )
        {
            DrWriteBuf dstBuf = new DrWriteBuf(buffer, size);
            DrError.ErrorType iRet = this.pack(dstBuf, cutVer);
            usedSize = dstBuf.GetUsedSize();
            return iRet;
        }

        /// <summary>
        /// Writes stPointLB and then stPointRT, each through BMPoint.pack with the same buffer and
        /// clamped cutVer. If the first fails, the second is never written.
        /// </summary>
        public DrError.ErrorType pack(
            DrWriteBuf dstBuf
            , uint cutVer = 0
        )
        {
            DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;

            if (cutVer == 0 || cutVer > (uint)VERSION.CURRVERSION) // all add
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }

            //+5
            iRet = this.stPointLB.pack(dstBuf, cutVer);
            if (iRet != DrError.ErrorType.DR_NO_ERROR)
            {
                return iRet;
            }
            //+5
            iRet = this.stPointRT.pack(dstBuf, cutVer);
            if (iRet != DrError.ErrorType.DR_NO_ERROR)
            {
                return iRet;
            }
            return iRet;
        }

        public DrError.ErrorType unpack(
            byte[] buffer
            , int size
            , ref int usedSize
            , uint cutVer = 0
        )
        {
            DrReadBuf srcBuf = new DrReadBuf(buffer, size);
            DrError.ErrorType iRet = this.unpack(srcBuf, cutVer);
            usedSize = srcBuf.GetUsedSize();
            return iRet;
        }

        public DrError.ErrorType unpack(
            DrReadBuf srcBuf
            , uint cutVer = 0
        )
        {
            DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;

            if (cutVer == 0 || cutVer > (uint)VERSION.CURRVERSION) // all add
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }

            // The first point read goes into stPointLB, matching the order in pack. Swapping the
            // two reads would swap the corners.
            iRet = this.stPointLB.unpack(srcBuf, cutVer);
            if (iRet != DrError.ErrorType.DR_NO_ERROR)
            {
                return iRet;
            }
            iRet = this.stPointRT.unpack(srcBuf, cutVer);
            if (iRet != DrError.ErrorType.DR_NO_ERROR)
            {
                return iRet;
            }
            return iRet;
        }

        private enum VERSION
        {
            BASEVERSION = 1,
            CURRVERSION = 1,
        }

    } // end class CSBMLookNC2S

    /// <summary>
    /// Server-to-client message whose only payload is the Int32 iNull.
    /// </summary>
    [Serializable]
    public class CSBMLookNS2C : ProtoBase
    {
        public int iNull;

        public CSBMLookNS2C() { }

        public DrError.ErrorType construct()
        {
            DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;
            return iRet;
        }

        public DrError.ErrorType pack(
            byte[] buffer
            , int size /*  dstBuf.Length is must >= size ,inButrelyBuf can less than size  */
            , ref int usedSize
            , uint cutVer = 0
        )
        {
            // Same wrapper pattern as the other classes: the buffer is limited to size bytes and
            // usedSize is set even on failure.
            DrWriteBuf dstBuf = new DrWriteBuf(buffer, size);
            DrError.ErrorType iRet = this.pack(dstBuf, cutVer);
            usedSize = dstBuf.GetUsedSize();
            return iRet;
        }

        public DrError.ErrorType pack(
            DrWriteBuf dstBuf
            , uint cutVer = 0
        )
        {
            DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;

            if (cutVer == 0 || cutVer > (uint)VERSION.CURRVERSION) // all add
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }

            //+1
            iRet = dstBuf.WriteInt32(this.iNull);
            if (iRet != DrError.ErrorType.DR_NO_ERROR)
            {
                return iRet;
            }
            return iRet;
        }

        public DrError.ErrorType unpack(
            byte[] buffer
            , int size
            , ref int usedSize
            , uint cutVer = 0
        )
        {
            DrReadBuf srcBuf = new DrReadBuf(buffer, size);
            DrError.ErrorType iRet = this.unpack(srcBuf, cutVer);
            usedSize = srcBuf.GetUsedSize();
            return iRet;
        }

        public DrError.ErrorType unpack(
            DrReadBuf srcBuf
            , uint cutVer = 0
        )
        {
            DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;

            if (cutVer == 0 || cutVer > (uint)VERSION.CURRVERSION) // all add
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }

            // Reads iNull in place. Its value is not checked after the read.
            iRet = srcBuf.ReadInt32(ref this.iNull);
            if (iRet != DrError.ErrorType.DR_NO_ERROR)
            {
                return iRet;
            }
            return iRet;
        }

        private enum VERSION
        {
            BASEVERSION = 1,
            CURRVERSION = 1,
        }

    } // end class CSBMLookNS2C
    #endregion

    #region mcs.bigmap.spyon

    /// <summary>
    /// Client-to-server message with two Int32 values, iUidCity then ieUnitType.
    /// </summary>
    [Serializable]
    public class CSBMSpyOnNC2S : ProtoBase
    {
        public int iUidCity;
        /// <summary>
        /// Sent as a plain Int32; nothing here checks it against a set of unit types.
        /// </summary>
        public int ieUnitType;

        public CSBMSpyOnNC2S() { }

        public DrError.ErrorType construct()
        {
            DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;
            return iRet;
        }

        public DrError.ErrorType pack(
            byte[] buffer
            , int size /*  dstBuf.Length is must >= size ,inButrelyBuf can less than size  */
            , ref int usedSize
            , uint cutVer = 0
        )
        {
            DrWriteBuf dstBuf = new DrWriteBuf(buffer, size);
            DrError.ErrorType iRet = this.pack(dstBuf, cutVer);
            usedSize = dstBuf.GetUsedSize();
            return iRet;
        }

        /// <summary>
        /// Writes iUidCity before ieUnitType, and stops at the first error.
        /// </summary>
        public DrError.ErrorType pack(
            DrWriteBuf dstBuf
            , uint cutVer = 0
        )
        {
            DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;

            if (cutVer == 0 || cutVer > (uint)VERSION.CURRVERSION) // all add
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }

            //+1
            iRet = dstBuf.WriteInt32(this.iUidCity);
            if (iRet != DrError.ErrorType.DR_NO_ERROR)
            {
                return iRet;
            }
            //+1
            iRet = dstBuf.WriteInt32(this.ieUnitType);
            if (iRet != DrError.ErrorType.DR_NO_ERROR)
            {
                return iRet;
            }
            return iRet;
        }

        public DrError.ErrorType unpack(
            byte[] buffer
            , int size
            , ref int usedSize
            , uint cutVer = 0
        )
        {
            DrReadBuf srcBuf = new DrReadBuf(buffer, size);
            DrError.ErrorType iRet = this.unpack(srcBuf, cutVer);
            usedSize = srcBuf.GetUsedSize();
            return iRet;
        }

        public DrError.ErrorType unpack(
            DrReadBuf srcBuf
            , uint cutVer = 0
        )
        {
            DrError.ErrorType iRet = DrError.ErrorType.DR_NO_ERROR;

            if (cutVer == 0 || cutVer > (uint)VERSION.CURRVERSION) // all add
            {
                cutVer = (uint)VERSION.CURRVERSION;
            }

            // Reads iUidCity first, matching pack. If this read fails, ieUnitType keeps its
            // previous value.
            iRet = srcBuf.ReadInt32(ref this.iUidCity);
            if (iRet != DrError.ErrorType.DR_NO_ERROR)
            {
                return iRet;
            }
            iRet = srcBuf.ReadInt32(ref this.ieUnitType);
            if (iRet != DrError.ErrorType.DR_NO_ERROR)
            {
                return iRet;
            }
            return iRet;
        }

        /// <summary>
        /// Both members are 1, so this class's cutVer clamp always gives 1.
        /// </summary>
        private enum VERSION
        {
            BASEVERSION = 1,
            CURRVERSION = 1,
        }

    } // end class CSBMSpyOnNC2S
    #endregion

}; // end of namespace SkyWarProto
