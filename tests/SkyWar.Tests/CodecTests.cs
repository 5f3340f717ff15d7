/*
 * Checks that SkyWarProto messages survive a round trip through pack and unpack, and that each
 * failure gives the expected DrError code. Every codec test builds the same mail-detail response
 * with MailDetail and writes it into a fixed byte buffer with Pack. Pack returns the number of
 * bytes written, and later steps use that number as the readable length. The string test edits
 * those packed bytes to plant a longer title than the field allows. The last test checks that
 * Clone copies nested objects rather than sharing them.
 */
using SkyWarProto;
using Xunit;

// The wire codec of SkyWarProto, driven through the envelope CSMsg as the connection uses it.
public class CodecTests
{
    private static CSMsg MailDetail(string title)
    {
        CSMsg msg = new CSMsg();
        msg.stHead.unMsgID = 429;
        msg.stHead.uiUid = 123456;
        msg.stHead.bFlag = 200;
        // construct chooses the body member from the message ID, so the ID must be set first; with
        // 429 the next lines can fill stMailDetailRsp, and after unpacking the test expects the
        // other members, such as stMailListRsp, to stay null.
        msg.stBody.construct(msg.stHead.unMsgID);
        CSMailInfo mail = msg.stBody.stMailDetailRsp.stmail;
        mail.uimail_id = 7;
        mail.sztitle = title;
        // Non-ASCII text checks that characters needing more than one byte come back unchanged.
        mail.szcontent = "Größe";
        // Each ...Ref value is set to the number of items added to its list just below (1, 1 and
        // 2).
        mail.iparamsRef = 1;
        mail.astparams.Add(new CSMailParam { szparam = "p" });
        mail.irewarditemsRef = 1;
        mail.astrewarditems.Add(new GoodInfo { iUidGood = -5, iCfgID = 10001, iCount = 3 });
        mail.idataRef = 2;
        mail.acdata.AddRange(new sbyte[] { -1, 2 });
        return msg;
    }

    private static int Pack(CSMsg msg, byte[] buffer, out DrError.ErrorType err)
    {
        int used = 0;
        // pack writes at most buffer.Length bytes and advances used by the number written, which
        // Pack hands back to the caller.
        err = msg.pack(buffer, buffer.Length, ref used);
        return used;
    }

    [Fact]
    public void MessagePacksAndUnpacksToEqualValues()
    {
        byte[] buffer = new byte[1024];
        int used = Pack(MailDetail("Report"), buffer, out DrError.ErrorType err);
        Assert.Equal(DrError.ErrorType.DR_NO_ERROR, err);

        CSMsg back = new CSMsg();
        int read = 0;
        Assert.Equal(DrError.ErrorType.DR_NO_ERROR, back.unpack(buffer, used, ref read));
        // unpack must consume exactly the bytes pack wrote, with nothing left over and no
        // over-read.
        Assert.Equal(used, read);
        Assert.Equal(429, back.stHead.unMsgID);
        Assert.Equal(123456u, back.stHead.uiUid);
        Assert.Equal(200, back.stHead.bFlag);
        Assert.Null(back.stBody.stMailListRsp);
        CSMailInfo mail = back.stBody.stMailDetailRsp.stmail;
        Assert.Equal(7u, mail.uimail_id);
        Assert.Equal("Report", mail.sztitle);
        Assert.Equal("Größe", mail.szcontent);
        Assert.Equal("p", Assert.Single(mail.astparams).szparam);
        GoodInfo good = Assert.Single(mail.astrewarditems);
        Assert.Equal(new[] { -5, 10001, 3 }, new[] { good.iUidGood, good.iCfgID, good.iCount });
        Assert.Equal(new sbyte[] { -1, 2 }, mail.acdata);
    }

    [Fact]
    public void TruncatedBufferGivesReadError()
    {
        byte[] buffer = new byte[1024];
        int used = Pack(MailDetail("Report"), buffer, out DrError.ErrorType err);

        int read = 0;
        // One byte short of the packed length must stop the reader before the message is complete.
        DrError.ErrorType result = new CSMsg().unpack(buffer, used - 1, ref read);
        Assert.Equal(DrError.ErrorType.DR_ERROR_NO_DATA_FOR_READ, result);
    }

    [Fact]
    public void TooSmallBufferGivesWriteError()
    {
        // Twenty bytes cannot hold even the head and the fixed mail fields, so pack reports that
        // it ran out of room.
        Pack(MailDetail("Report"), new byte[20], out DrError.ErrorType err);
        Assert.Equal(DrError.ErrorType.DR_ERROR_NO_SPACE_FOR_WRITE, err);
    }

    [Fact]
    public void OverLongStringIsRefusedWhenPackedAndWhenRead()
    {
        // sztitle holds at most 12 bytes with its closing NUL.
        Pack(MailDetail("Twelve chars"), new byte[1024], out DrError.ErrorType err);
        Assert.Equal(DrError.ErrorType.DR_ERROR_STRING_TOO_LONG, err);

        // A longer title on the wire, as a server with a wider field would send it.
        byte[] buffer = new byte[1024];
        // "Eleven char" is 11 bytes, which with its closing NUL exactly fills the 12-byte field,
        // so this pack succeeds.
        int used = Pack(MailDetail("Eleven char"), buffer, out err);
        // One extra byte holds the inserted '!'.
        byte[] wide = new byte[used + 1];
        int at = 11 + 4 * 4;                          // head 11 bytes, then mail id, from, to, type
        // With at = 27, bytes 0 to 29 are copied: everything up to the low byte of the title's
        // count.
        System.Array.Copy(buffer, wide, at + 3);
        wide[at + 3] = 13;                            // big-endian count 12 -> 13
        wide[at + 4] = (byte)'!';
        // The title bytes and all that follows them move up one place, so the wire now carries
        // "!Eleven char" with its NUL, 13 bytes under a count of 13.
        System.Array.Copy(buffer, at + 4, wide, at + 5, used - at - 4);
        int read = 0;
        Assert.Equal(DrError.ErrorType.DR_ERROR_STRING_TOO_LONG, new CSMsg().unpack(wide, wide.Length, ref read));
    }

    [Fact]
    public void CloneMakesADeepCopy()
    {
        MessageInfo info = new MessageInfo { szContent = "hi" };
        info.stSenderInfo.szName = "Ann";
        // Renaming the original's sender after the clone must leave the copy's "Ann" untouched,
        // which holds only if stSenderInfo was copied rather than shared.
        MessageInfo copy = (MessageInfo)info.Clone();
        info.stSenderInfo.szName = "Bob";
        Assert.Equal("hi", copy.szContent);
        Assert.Equal("Ann", copy.stSenderInfo.szName);
    }
}
