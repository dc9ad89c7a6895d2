/// <summary>
/// Result codes: CSERR_SUCCEED is 0 and CSERR_FAIL is 1.
/// </summary>
public enum CS_ERROR_DEF
{
    CSERR_SUCCEED = 0,
    CSERR_FAIL = 1,
}
