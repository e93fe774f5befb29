/// <summary>
/// Game server reply codes (the header's code) of the customer service and lottery chest
/// requests.
/// </summary>
public enum EGEC : uint
{
	EGEC_Success = 1,
	EGEC_Lottery_Success = 1015,
	EGEC_Lottery_NeedWrite = 1016,
	EGEC_Lottery_Fail = 1017,
	EGEC_Fail_End = 1018,
}
