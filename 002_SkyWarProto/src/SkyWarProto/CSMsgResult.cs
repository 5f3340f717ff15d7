/// <summary>
/// Outcome handed to a message callback with the reply. Success is spelt many ways by the callers;
/// every spelling is the same value, 0. Global, because most callers do not import SkyWarProto.
/// </summary>
public enum CSMsgResult
{
    Success = 0,
    SUCCESS = Success,
    SUCC = Success,
    Succeed = Success,
    kSucceed = Success,
    ECR_OK = Success,
    RESULT_OK = Success,
    MSG_RESULT_SUCCESS = Success,
    Ok = Success,
    ECode_Success = Success
}
