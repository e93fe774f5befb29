/*
 * Length and count constants for the web message classes. Every value is a const, so it is
 * compiled into the code that reads it: after a change here, every assembly that uses a value must
 * be rebuilt to see the new number. The class has no instance members, and the NonSerialized
 * attributes are the only metadata on each field.
 */
using System;

[Serializable]
public class WebMsgParam
{	
	/// <summary>
	/// These values are plain counts; whether a length counts bytes or characters is decided by the
	/// message code that uses it.
	/// </summary>
	[NonSerialized]
    public const int MAX_USER_NAME_LEN = 34;

    [NonSerialized]
    public const int MAX_TOP_LIST_CNT = 30;

    [NonSerialized]
    public const int MAX_CAR_COUNT = 9;
    [NonSerialized]
    public const int MAX_IMEI_CODE_LENGTH = 32;
    [NonSerialized]
    public const int PACKAGE_SIGNATURE_LENGTH = 16;
    [NonSerialized]
    public const int MAX_EMPTY_LENGTH = 4;
	[NonSerialized]
	public const int MAX_DEVICE_NAME_LENGTH = 66;
    [NonSerialized]
    public const int MAX_ITEM_COUNT = 4;
    [NonSerialized]
    public const int MAX_AWARD_DES_LEN = 32;
    [NonSerialized]
    public const int MAX_LC_INFO_LEN = 256;
    [NonSerialized]
    public const int MAX_RANK_INFO = 256;
    [NonSerialized]
    public const int MAX_MD5_LEN = 16;
    [NonSerialized]
    public const int MAX_VERSION_LENGTH = 4;

    [NonSerialized]
    public const int MAX_IP_LENGTH = 4;

    [NonSerialized]
    public const int MAX_FIRST_GAME_COUNT = 4;

    [NonSerialized]
    public const int MAX_WEB_SITE_LENGTH = 512;

    [NonSerialized]
    public const int MAX_ACTION_EMPTY = 30;

    [NonSerialized]
    public const int SWITCH_COUNT = 50;

    /// <summary>
    /// Chest number and chest key are separate constants with the same value, 52, so changing one
    /// leaves the other as it is.
    /// </summary>
    [NonSerialized]
    public const int CHEST_NUMBER_LENGTH = 52;
    [NonSerialized]
    public const int CHEST_KEY_LENGTH = 52;

    [NonSerialized]
    public const int CLIENT_SWITCH_RESERVE_LEN = 296;

	[NonSerialized]
    public const int PROMOTE_TITLE_LEN = 50;
	
	[NonSerialized]
	public const int PROMOTE_MSG_LEN = 4096;
	
	[NonSerialized]
	public const int PROMOTE_LINK_LEN = 512;

    [NonSerialized]
    public const int UPLOAD_IAP_EMPTY = 43;

    /// <summary>
    /// MAX_WINNER_LIST_CNT and MAX_TOP_LIST_CNT are both 30 but are separate constants, so the two
    /// lists' limits can change independently.
    /// </summary>
    [NonSerialized]
    public const int MAX_WINNER_LIST_CNT = 30;

    [NonSerialized]
    public const int MAX_RANK_DESC_LEN = 256;

    [NonSerialized]
    public const int MAX_MOBILE_NUM_LEN = 30;

    [NonSerialized]
    public const int RANK_WINNER_MSG_LEN = 256;

    [NonSerialized]
    public const int RANK_WINNER_LINK_LEN = 512;

    [NonSerialized]
    public const int MAX_CDKEY_LEN = 62;

    [NonSerialized]
    public const int MAX_CDKEY_AWARD_ITEM_CNT = 30;

    [NonSerialized]
    public const int MAX_CDKEY_GIFT_NAME_LEN = 52;

    [NonSerialized]
    public const int MAX_CUSTOM_SERVICE_CONTENT = 202;

    [NonSerialized]
    public const int SEND_CUSTOM_SERVICE_RESERVE_LEN = 100;

    [NonSerialized]
    public const int MAX_BATTLE_CNT = 4;

    [NonSerialized]
    public const int MAX_GAME_CAR_COUNT = 20;

    [NonSerialized]
    public const int MAX_GATHER_EMPTY_LENGTH = 50;
    [NonSerialized]
    public const int MAX_ACTIVITY_AWARD_ITEM_LEN = 10;

    [NonSerialized]
    public const int MAX_ACTIVITY_TITLE_FONT = 62;

    /// <summary>
    /// At 3002, this is the largest value in the class. Any buffer sized from it is larger than one
    /// sized from PROMOTE_MSG_LEN's 4096 only if the message code scales the count.
    /// </summary>
    [NonSerialized]
    public const int MAX_ACTIVITY_CONTENT_FONT = 3002;

    [NonSerialized]
    public const int MAX_ACTIVITY_CNT = 20;

    [NonSerialized]
    public const int MAX_CHARACTER_CNT = 50;

    [NonSerialized]
    public const int MAX_PET_CNT = 50;
}
